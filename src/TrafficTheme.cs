/*
 * Traffic-light stop check. Its trigger is enabled only once the emulator is running. When the
 * robot enters, a random wait in [minWaitTime, maxWaitTime] is drawn and the wait timer starts.
 * While the robot is inside and has stood still past that wait, the light turns green, the shared
 * TrafficLightObstacle.cleared flag is set and the lag timer starts. Failing to move within
 * maxLagtime fails the challenge once. After green, FixedUpdate keeps starting waitToLift
 * coroutines, which gradually rotate the green light.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TrafficTheme : RobotCollisionBehaviour
{
    public List<Transform> positions = new List<Transform>();

    public Transform redLigt;

    public Transform greenLight;

    public int maxWaitTime = 7;

    public int minWaitTime = 3;

    public float maxLagtime = 2f;

    private Transform robot;

    private float targetWaitTime;

    private int count;

    private bool once;

    private bool start;

    private Timer waitTime;

    private Timer lagTime;

    private bool rotate;

    private void Awake()
    {
        // The trigger stays off until FixedUpdate sees the emulator running, so nothing counts
        // before the run starts.
        this.GetComponent<BoxCollider>().enabled = false;
        this.redLigt.active = true;
        this.greenLight.active = false;
        ChallengeManager challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        if (challengemanager != null)
        {
            challengemanager.RobotLoaded += this.OnRobotLoad;
        }
        Random.seed = System.Environment.TickCount;
        waitTime = new Timer();
        lagTime = new Timer();
        targetWaitTime = 0;
        once = false;
        count = 0;
        rotate = false;
    }

    private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }

    private void FixedUpdate()
    {
        if(!this.start && BinderData.EmulatorState == TEmulatorState.esRunning)
        {
            this.GetComponent<BoxCollider>().enabled = true;
            this.start = true;

        }
        if (this.robot != null)
        {
            // Movement zeroes the wait timer, so the robot must stand still for the whole wait,
            // and stops the lag timer, which ends the lag check after green.
            if (Mathf.Abs(this.robot.rigidbody.velocity.magnitude) > 0.01)
            {
                this.lagTime.Stop();
                this.lagTime.Reset();
                this.waitTime.Reset();
            }
        }
        if (this.HasRobotCollision() && this.waitTime > this.targetWaitTime)
        {
            this.changeBlockProperties();
            // A zero target lets the next robot entry draw a fresh random wait.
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

        if (this.rotate)
        {
            // rotate is never cleared, so a new coroutine starts on every physics step after
            // green. Each coroutine applies one Slerp step 0.25 s later, and together these turn
            // the light gradually.
            StartCoroutine(this.waitToLift());
        }
    }

    private void OnGUI()
    {
    }

    private void OnTriggerEnter(Collider c)
    {
        if (this.CollisionEnterIsBeginRobot(c))
        {
            TrafficLightObstacle.cleared = false;
            if (this.targetWaitTime == 0)
            {
                // The +1 makes maxWaitTime reachable, because Random.Range over ints excludes its
                // upper bound.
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
        this.redLigt.active = false;
        this.greenLight.active = true;
        // Sets the shared flag that robot entry cleared in OnTriggerEnter.
        TrafficLightObstacle.cleared = true;

        this.rotate = true;
    }

    public IEnumerator waitToLift()
    {
        yield return new WaitForSeconds(0.25f);
        // Each call moves the rotation a fraction 3·deltaTime of the way toward z = 270 degrees,
        // for example 0.06 of the remaining angle at deltaTime 0.02.
        this.greenLight.localRotation = Quaternion.Slerp(greenLight.localRotation, Quaternion.Euler(0, 0, 270), 3 * Time.deltaTime);
    }
}
