using UnityEngine;

public class ObstacalDetection : RobotCollisionBehaviour
{
    #region Public members

    // Challenge slug attribute.
    public string slug;

    // The maximum time for the obstacle to be removed.
    public int maxWaitTime = 7;

    // The minimum time for the obstacle to be removed.
    public int minWaitTime = 3;

    // The maximum time to wait for challenge failure detection.
    public float maxLagtime = 2.0f;

    // The obstacle game object.
    public GameObject obstacle;

    public bool winAfterDestroy;

    #endregion

    #region Private members

    // The target wait time for the obstacle removal.
    private float targetWaitTime;

    /// <summary>
    /// Time the robot has stayed stopped inside the trigger.
    /// </summary>
    private Timer waitTime;
    /// <summary>
    /// Time since the obstacle was removed. Passing maxLagtime while the robot is still stopped
    /// fails the challenge.
    /// </summary>
    private Timer lagTime;

    // Whether it has happened once.
    private bool once;

    // Whether the challenge has been awarded.
    private bool award;
   
    // The robot transform.
    private Transform robot;
   
    #endregion

    // Called when the script is loaded.
    void Awake()
    {
        // Subscribe to the robot loaded event.
        ChallengeManager cm = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        if (cm != null)
        {
            cm.RobotLoaded += OnRobotLoad;
        }

        // Seeded from the clock, so each run draws other waits.
        Random.seed = System.Environment.TickCount;
        waitTime = new Timer();
        lagTime = new Timer();
        targetWaitTime = 0;
    }

    #region RobotLoaded event subscriber

    // Event subscriber for the robot loaded event.
    void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }
    #endregion

    // Called every fixed-framerate time point.
    void FixedUpdate()
    {
        if (robot != null)
        {
            // Check if the robot is moving.
            if (Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.01f)
            {
                lagTime.Stop();
                lagTime.Reset();
                waitTime.Reset();
            }
        }

        // Check if we need to destroy the obstacle.
        if (HasRobotCollision() && waitTime > targetWaitTime)
        {
            // The flag makes sure completion is reported only once.
            if (winAfterDestroy && !award)
            {
                award = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(slug);
            }
            Destroy(obstacle);
            
            targetWaitTime = 0;
            waitTime.Stop();
            waitTime.Reset();
            lagTime.Reset();
            lagTime.Start();
        }

        // Reports the failure only once.
        if (!once && (lagTime > maxLagtime))
        {
            once = true;
            (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).FailedChallenge("You waited too long!");
        }
    }

    #region OnTriggerEnter

    // Called when a collision is detected.
    void OnTriggerEnter(Collider c)
    {
        if (CollisionEnterIsBeginRobot(c))
        {
            if (targetWaitTime == 0)
            {
                // The int overload excludes the upper bound: the defaults give 3..7 seconds
                // inclusive.
                targetWaitTime = Random.Range(minWaitTime, maxWaitTime + 1);
            }
            waitTime.Start();
        }
    }
    #endregion

}
