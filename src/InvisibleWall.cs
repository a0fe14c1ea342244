/*
 * Fails the challenge when the robot leaves this trigger before waitTime has elapsed since it
 * entered. OnTriggerEnter starts the shared timer and OnTriggerExit compares it with waitTime.
 */
using UnityEngine;

public class InvisibleWall : RobotCollisionBehaviour
{
    public float waitTime = 1f;

    public string achievement;

    private ChallengeManager challengemanager;

    private bool once;

    private Timer timeInEndzone;

    private void Start()
    {
        this.timeInEndzone = new Timer();
        this.challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
    }

    private void OnTriggerEnter(Collider c)
    {
        if (this.CollisionEnterIsBeginRobot(c))
        {
            // Timing starts only when the base-class check CollisionEnterIsBeginRobot accepts the
            // entering collider.
            this.timeInEndzone.Start();
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (this.CollisionExitIsEndRobot(c))
        {
            if (this.timeInEndzone < this.waitTime)
            {
                this.challengemanager.FailedChallenge("Your robot did not stop long enough at each line.");
            }
        }
    }
}
