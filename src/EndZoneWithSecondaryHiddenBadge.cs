/*
 * Gated by passed checkpoints like EndZone, but success calls CompletedChallenge twice. The first
 * call uses the main achievement, and the second uses hiddenAchievement while CS2N.showBadges is
 * off. If any checkpoint is unpassed, the not-finished popup appears instead.
 */
using UnityEngine;
using System.Linq;

public class EndZoneWithSecondaryHiddenBadge : RobotCollisionBehaviour
{
	public string achievement;
	public string hiddenAchievement;
	bool triggered;

	void Start ()
	{
		triggered = false;
	}

	void OnCollisionEnter(Collision c)
	{
        OnTriggerEnter(c.collider);
	}

	void OnTriggerEnter (Collider c)
	{
		if (triggered) {
			return;
		}
        if (CollisionEnterIsBeginRobot(c))
        {
            // With no Checkpoint objects, All is true, and entry completes at once.
            if (FindObjectsOfType(typeof(Checkpoint)).Cast<Checkpoint>().All(x => x.passed == true))
            {
                triggered = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(achievement);
				// if hidden achievement make sure they don't get the hidden badge earlier because the level was completed on time
				CS2N.showBadges = false;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(hiddenAchievement);
				// Restored right after the hidden send, so badges from later calls display as
				// usual.
				CS2N.showBadges = true;
            }
            else
            {
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).ShowNotFinishedPopup();
            }
        }
	}

	void OnCollisionExit(Collision c)
	{
        OnTriggerExit(c.collider);
	}

	void OnTriggerExit (Collider c)
	{
        CollisionExitIsRobot(c);
    }
}
