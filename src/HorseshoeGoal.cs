/*
 * The first time a Ball-tagged collider enters this trigger, completes the Horseshoe challenge.
 */
using UnityEngine;

public class HorseshoeGoal : MonoBehaviour 
{
	private bool once = false;
	void OnTriggerEnter(Collider c)
	{
		if(c.CompareTag("Ball") && !once)
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge("Horseshoe");
		}
	}
}
