/*
 * Completes the challenge when the robot enters, but only if every Checkpoint in the scene is
 * passed. Otherwise it shows the not-finished popup and stays armed for the next entry. Collision
 * events are passed to the trigger handlers, so solid and trigger colliders work alike.
 */
using UnityEngine;
using System.Linq;

public class EndZone : RobotCollisionBehaviour
{
	public string achievement;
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
            // All returns true for an empty set, so a level with no checkpoints completes on the
            // first entry.
            if (FindObjectsOfType(typeof(Checkpoint)).Cast<Checkpoint>().All(x => x.passed == true))
            {
                triggered = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(achievement);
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
