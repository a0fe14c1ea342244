/*
 * Fails the challenge when IsFirstRobotCollision accepts the collider entering this trigger.
 */
using UnityEngine;

public class FakeEndZone : RobotCollisionBehaviour
{
	void OnTriggerEnter(Collider c)
	{
		if(IsFirstRobotCollision(c))
		{
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not complete the challenge on the intended path.");
		}
	}
}
