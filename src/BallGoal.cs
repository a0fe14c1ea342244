/*
 * The first time a Ball-tagged collider enters this trigger, it reports the slug challenge as
 * completed.
 */
using UnityEngine;

public class BallGoal : MonoBehaviour 
{
	private bool once;
	public string slug;
	
	void OnTriggerEnter(Collider c) 
	{
		if(c.CompareTag("Ball") && !once) 
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
		}
	}
}
