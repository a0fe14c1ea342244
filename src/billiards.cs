using UnityEngine;
using System.Collections.Generic;

public class billiards : MonoBehaviour {
	public GUIStyle textStyle;
	public List<Transform> balls;
	
	private bool once;
	
	void OnGUI() {
		GUI.Label (new Rect(600,10,200,100), "Balls Remaining: " + balls.Count, textStyle);
	}
	
	void OnTriggerEnter (Collider c) {
		if (balls.Contains(c.transform)) {
			// Pocketing the cue ball fails the challenge, but it is still removed and counted
			// below.
			if (c.gameObject.name=="p_billiardBall_cue") {
				ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
				challengemanager.FailedChallenge("Cue ball pocketed");
			}
			balls.Remove(c.transform);
			Destroy(c.gameObject);
			// once keeps completion from being reported twice.
			if (balls.Count == 0 && !once) {
				once = true;
				ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
				challengemanager.CompletedChallenge(null);
			}
		}
	}
}
