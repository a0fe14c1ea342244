/*
 * The first time a Grabbable collider enters this trigger, it completes the "Mouse Bot Challenge".
 */
using UnityEngine;

public class CupToStart : MonoBehaviour 
{
	bool once;
	
	void OnTriggerEnter(Collider c) 
	{
		if(c.CompareTag("Grabbable") && !once) 
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge("Mouse Bot Challenge");
		}
	}
}
