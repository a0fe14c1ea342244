/*
 * Completes the challenge the first time anything leaves this zone, by trigger or by collision;
 * the leaving collider is not checked.
 */
using UnityEngine;

public class EndzoneAfterAnyExit : RobotCollisionBehaviour
{
	public string slug;
	bool once;
	
	void OnTriggerEnter(Collider c){
		CollisionEnterIsRobot(c);
	}
	
	void OnCollisionExit(Collision c)
	{
		OnTriggerExit(c.collider);
	}
	
	void OnTriggerExit(Collider c){
		if(!once)
			{
				once = true;
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);			
			}
		
	}
}
