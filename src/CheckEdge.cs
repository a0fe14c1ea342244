/*
 * Fails the challenge on every physics step in which the current robot is below the height this
 * object had at Awake.
 */
using UnityEngine;

public class CheckEdge : MonoBehaviour {

	private float edge;
	private ChallengeManager challengemanager;
	void Awake () {
		edge = transform.position.y;
		challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (challengemanager.currentRobot.transform.position.y < edge){
			challengemanager.FailedChallenge("You have fallen off the table");
		}
	}
}
