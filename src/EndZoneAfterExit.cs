/*
 * Completes the challenge once, when a collider accepted by CollisionExitIsEndRobot leaves this
 * zone; collision exits are routed through the same trigger path.
 */
using UnityEngine;

public class EndZoneAfterExit : RobotCollisionBehaviour
{
	public string slug;
	/// <summary>
	/// Public, so setting it true in the inspector blocks completion.
	/// </summary>
	public bool once = false;
	
	void OnTriggerEnter(Collider c){
		CollisionEnterIsRobot(c);
	}
	
	void OnCollisionExit(Collision c)
	{
		OnTriggerExit(c.collider);
	}
	
	void OnTriggerExit(Collider c){
		if(CollisionExitIsEndRobot(c))
		{
			if(!once){
				once = true;
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);			
			}
		}
	}
}
