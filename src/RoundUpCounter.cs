/*
 * Draws the elapsed challenge time on each GUI pass. The first time the manager's timer passes 60
 * seconds, it shows 60 and fails the challenge once.
 */
using UnityEngine;

public class RoundUpCounter : MonoBehaviour {
	ChallengeManager challengemanager;
	bool timedOut;
	void Start () {
		challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));	
	}
	
	void OnGUI () {
		if(challengemanager.getTimer () > 60f && !timedOut) {
			timedOut = true;
			GUI.Label(new Rect(10, 10, 200, 20), "Time : " + 60 + " secs");
			challengemanager.FailedChallenge("Time is up!");
		} else {
			GUI.Label(new Rect(10, 10, 200, 20), "Time : " + challengemanager.getTimer()  + " secs");
		}
	}
}
