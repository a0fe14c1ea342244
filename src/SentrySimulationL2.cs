using System.Collections.Generic;
using UnityEngine;

/**
 * Used for handling the sentry simulation, level 2 challenge.
 * The robot has to wait inside the trigger zone until the block is moved to another position.
 * If the robot then stays still for too long, the challenge fails.
 */
public class SentrySimulationL2 : RobotCollisionBehaviour
{
    /// <summary>
    /// Needs at least two entries, since the block always moves to a different one.
    /// </summary>
    public List<Transform> positions = new List<Transform>();

    private float targetWaitTime;
    private int currentPosition;
    private int count;
    private bool once;

    private Timer waitTime, lagTime;
    private Transform robot;

    public GameObject endZone;

    /**
     * Variables for tweaking the challenge level.
     * maxWaitTime and minWaitTime determines the interval for how long the robot will need to wait inside the trigger zone
     * maxLagTime determines how long the robot may stay still after the block was moved before the challenge is failed.
     */
    public int maxWaitTime = 7;
    public int minWaitTime = 3;
    public float maxLagtime = 2f;


    void Awake()
    {
        ChallengeManager cm = (ChallengeManager)GameObject.FindObjectOfType(typeof(ChallengeManager));
        if (cm != null)
        { 
            cm.RobotLoaded += OnRobotLoad;
        }

        // Seeds Unity's random generator from the clock at Awake.
        Random.seed = System.Environment.TickCount;

        waitTime = new Timer();
        lagTime = new Timer();
        targetWaitTime = 0f;
        once = false;
        count = 0;
    }

    private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }

    void FixedUpdate()
    {
        if (robot != null)
        {
            // Any movement above 0.01 units per second restarts both waits, so the robot must stay
            // fully still.
            if (Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.01)
            {
                lagTime.Stop();
                lagTime.Reset();
                waitTime.Reset();
            }
        }

        // Once the robot has sat still in the zone for the target time, the block moves and the
        // lag timer starts.
        if (HasRobotCollision() && waitTime > targetWaitTime)
        {
            setBlockPosition();
            // Zero means no target, so the next entry into the zone draws a new one.
            targetWaitTime = 0f;
            waitTime.Stop();
            waitTime.Reset();
            lagTime.Reset();
            lagTime.Start();
        }

        // Fails if the robot does not start moving within maxLagtime after the block moved.
        if (!once && lagTime > maxLagtime)
        {
            once = true;
            ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You waited too long after the block was removed");
        }

    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 200, 20), "CountDown : " + Mathf.RoundToInt(Mathf.Max(0, targetWaitTime - waitTime)) + " secs");
    }

    void OnTriggerEnter(Collider c)
    {
        if (CollisionEnterIsBeginRobot(c))
        {
            if (targetWaitTime == 0f)
            {
                // The int overload excludes the upper bound, so the +1 makes maxWaitTime
                // reachable: 3 to 7 seconds with the defaults.
                targetWaitTime = UnityEngine.Random.Range(minWaitTime, maxWaitTime + 1);
            }
            waitTime.Start();
        }       
    }

    void OnTriggerExit(Collider c)
    {
        if (CollisionExitIsEndRobot(c))
        { 
            waitTime.Stop();
            waitTime.Reset();
        }
    }

    private void setBlockPosition()
    {
        // Draws from all positions but one and steps past the current index, so the result is
        // never the current position: with 4 positions and current 1, 0 stays 0 and 1 or 2 become
        // 2 or 3.
        int next = Random.Range(0, positions.Count - 1);
        if (next >= currentPosition)
        {
            next++;
        }

        currentPosition = next;

        transform.parent.position = positions[next].position;
        count++;

        // The end zone appears on the fourth move.
        if (count > 3)
        {
            endZone.SetActive(true);
        }
    }
}
