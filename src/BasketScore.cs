/*
 * The first time a Ball-tagged collider enters this trigger, it completes the "Robo-Dunk"
 * challenge and logs the collider it saw.
 */
using UnityEngine;

public class BasketScore : MonoBehaviour {
		
	bool once;
	
	void OnTriggerEnter(Collider c) {
		
		Debug.Log(c);
		Debug.Log(c.CompareTag("Ball"));
		
		if(c.CompareTag("Ball") && !once) {
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge("Robo-Dunk");
		}
	}
}
