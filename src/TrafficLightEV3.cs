/*
 * Traffic-light stop check. When the robot enters the trigger, a random wait in [minWaitTime,
 * maxWaitTime] is drawn and the wait timer starts. While the robot is inside and has stayed still
 * past that wait, FixedUpdate swaps the red crate for the green one and starts the lag timer. If
 * the robot does not move within maxLagtime after green, the challenge fails once. Robot movement
 * resets both timers, and leaving the trigger resets the wait timer.
 */
using UnityEngine;

public class TrafficLightEV3 : RobotCollisionBehaviour
{
    public Transform redCrate;

    public Transform greenCrate;

    public int maxWaitTime = 7;

    public int minWaitTime = 3;

    public float maxLagtime = 2f;

    private Transform robot;

    private float targetWaitTime;

    private int currentPosition;

    private int count;

    private bool once;

    private Timer waitTime;

    private Timer lagTime;

    private void Awake()
    {

        redCrate.active = true;
        greenCrate.active = false;
        ChallengeManager challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        if (challengemanager != null)
        {
            challengemanager.RobotLoaded += this.OnRobotLoad;
        }
        // Seeds from the clock, so wait times differ from run to run.
        Random.seed = System.Environment.TickCount;
        waitTime = new Timer();
        lagTime = new Timer();
        targetWaitTime = 0;
        once = false;
        count = 0;
    }

    private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }

    private void FixedUpdate()
    {
        if(this.robot != null)
        {
            // Any movement above 0.01 zeroes the wait timer, so the robot must stand still for the
            // whole target time. It also stops the lag timer, so driving off after green ends the
            // lag check.
            if(Mathf.Abs(this.robot.rigidbody.velocity.magnitude) > 0.01)
            {
                this.lagTime.Stop();
                this.lagTime.Reset();
                this.waitTime.Reset();
            }
        }
        // The wait timer is stopped at zero once the light is green, so the change runs once per
        // wait and the lag timer is not restarted.
        if (this.HasRobotCollision() && this.waitTime > this.targetWaitTime)
        {
            this.changeBlockProperties();
            this.targetWaitTime = 0;
            this.waitTime.Stop();
            this.waitTime.Reset();
            this.lagTime.Reset();
            this.lagTime.Start();
        }

        if (!this.once && this.lagTime > this.maxLagtime)
        {
            this.once = true;
            ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You waited too long after the light changed to green!");
        }
    }

    private void OnGUI()
    {
    }

    private void OnTriggerEnter(Collider c)
    {
        if (this.CollisionEnterIsBeginRobot(c))
        {
            // TrafficLightObstacle.cleared is a shared static flag; robot entry sets it to not
            // cleared.
            TrafficLightObstacle.cleared = false;
            if(this.targetWaitTime == 0) 
            {
                // Random.Range over ints excludes the upper bound, hence the +1: with 3 and 7 the
                // wait is one of 3 to 7. A wait already drawn is kept on re-entry.
                this.targetWaitTime = Random.Range(this.minWaitTime, this.maxWaitTime + 1);
            }
            this.waitTime.Start();
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (this.CollisionExitIsEndRobot(c))
        {
            this.waitTime.Stop();
            this.waitTime.Reset();
        }
    }

    private void setBlockPosition()
    {
    }

    private void changeBlockProperties()
    {
        this.redCrate.active = false;
        this.greenCrate.active = true;
    }
}
