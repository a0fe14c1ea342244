/*
 * Completes the challenge with the configured achievement the first time a collider whose name
 * contains the can's name enters this trigger. Later entries are ignored.
 */
using UnityEngine;

public class VEXIQTouchSensorChallenge : RobotCollisionBehaviour {
	public GameObject can;
	public string achievement;

	string canName;
	bool once;

	// Use this for initialization
	void Start () {
		canName = can.name;
	}

	void OnTriggerEnter(Collider c) {
		if (c.name.Contains(canName) && once == false) {
			once = true;
			ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
			challengemanager.CompletedChallenge(achievement);
		}
	}
}
