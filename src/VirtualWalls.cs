/*
 * Fails the challenge when IsFirstRobotCollision accepts a collider entering this trigger, with a
 * message chosen by noLines. It also deactivates the object tagged EndZone if one exists.
 */
using UnityEngine;

public class VirtualWalls : RobotCollisionBehaviour
{
	public bool noLines;

	void OnTriggerEnter (Collider c)
	{
		if (IsFirstRobotCollision (c)) {
			ChallengeManager challengemanager = (ChallengeManager)FindObjectOfType (typeof(ChallengeManager));
			if (noLines) {
				challengemanager.FailedChallenge ("Your robot did not follow the intended path");
			} else {
				challengemanager.FailedChallenge ("You've touched a black line. Modify your code and start again.");
			}
			GameObject endZone = GameObject.FindGameObjectWithTag ("EndZone");
			if (endZone != null) {
				endZone.SetActive (false);
			}
		}
	}
}
