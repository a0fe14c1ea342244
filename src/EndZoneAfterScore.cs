/*
 * Completes the challenge when the robot enters after CubeScore.scored has been set. Entering
 * earlier does nothing and leaves the zone armed for a later entry.
 */
using UnityEngine;

public class EndZoneAfterScore : RobotCollisionBehaviour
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
        if (CollisionEnterIsBeginRobot(c))
        {
            if (triggered) 
            {
                return;
            }

            // cube scored earlier
            if (CubeScore.scored)
            {
                // Set only on success, so completion and its achievement happen once, while early
                // entries can be retried.
                triggered = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(achievement);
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
