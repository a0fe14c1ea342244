/*
 * Runs the traffic-light wait. When the robot enters this trigger, a random target of whole
 * seconds is drawn. Once the robot has stayed in the trigger, still, past that target, the light
 * changes: the mesh becomes greenMesh, TrafficLightObstacle.cleared is set, and the sibling
 * DestroyOnContact is enabled. A lag timer then starts, and if the robot stays still for more than
 * maxLagtime, the challenge fails once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrafficLight : RobotCollisionBehaviour
{
    public List<Transform> positions = new List<Transform>();

    public Mesh greenMesh;

    private float targetWaitTime;
    private int currentPosition;
    private int count;
    private bool once;

    private Timer waitTime, lagTime;
    private Transform robot;

    public GameObject endZone;

    public int maxWaitTime = 7;
    public int minWaitTime = 3;
    public float maxLagtime = 2f;

    void Awake()
    {
        // Kept disabled until changeBlockProperties enables it when the light turns green.
        transform.parent.gameObject.GetComponentInChildren<DestroyOnContact>().enabled = false;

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
            // Any motion zeroes lagTime and restarts waitTime from zero, so the wait only finishes
            // while the robot keeps still. lagTime runs again only after the next switch.
            if (Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.01)
            {
                lagTime.Stop();
                lagTime.Reset();
                waitTime.Reset();
            }
        }

        // Before the first entry, both values are 0, so 0 > 0 keeps this from firing.
        if (HasRobotCollision() && waitTime > targetWaitTime)
        {
            changeBlockProperties();
            // Zeroed so the next entry draws a new target. With waitTime stopped at 0, the switch
            // cannot repeat until then.
            targetWaitTime = 0f;
            waitTime.Stop();
            waitTime.Reset();
            lagTime.Reset();
            lagTime.Start();
        }

        // This is reached only after a switch has started lagTime.
        if (!once && lagTime > maxLagtime)
        {
            once = true;
            ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You waited too long after the light changed to green!");
        }

    }

    void OnGUI()
    {
    }

    void OnTriggerEnter(Collider c)
    {
        if (CollisionEnterIsBeginRobot(c))
        {
            // Each entry clears the flag again, and the switch to green sets it.
            TrafficLightObstacle.cleared = false;

            if (targetWaitTime == 0f)
            {
                // Integer overload with an exclusive maximum, hence the +1; the defaults give 3 to
                // 7 seconds.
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
    }

    private void changeBlockProperties()
    {
        // This uses the first MeshFilter found under the parent.
        transform.parent.gameObject.GetComponentInChildren<MeshFilter>().mesh = greenMesh;
        TrafficLightObstacle.cleared = true;
        transform.parent.gameObject.GetComponentInChildren<DestroyOnContact>().enabled = true;
    }
}
