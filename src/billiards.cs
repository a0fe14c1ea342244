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
		// The cue ball is checked first: pocketing it fails the challenge whether or not it is
		// listed, and it is not one of the balls to pocket.
		if (c.gameObject.name=="p_billiardBall_cue") {
			ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
			challengemanager.FailedChallenge("Cue ball pocketed");
		}
		else if (balls.Contains(c.transform)) {
			balls.Remove(c.transform);
			Destroy(c.gameObject);
			// once keeps completion from being reported twice.
			if (balls.TrueForAll(b => b.name == "p_billiardBall_cue") && !once) {
				once = true;
				ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
				challengemanager.CompletedChallenge(null);
			}
		}
	}
}
