using UnityEngine;

/// <summary>
/// Fire task: the robot must stay stopped inside the trigger for a random number of seconds before
/// the fire goes out and the checkpoint can be awarded.
/// </summary>
public class FireRoom : RobotCollisionBehaviour
{
    #region Public members

    // Challenge slug attribute.
    public string slug;

    // Boolean that specifies whether or not to play fire sequence.
    public bool theme;

    // The maximum time for the fire to be blown out.
    public int maxWaitTime = 7;

    // The minimum time for the fire to be blown out.
    public int minWaitTime = 3;

    // The maximum time to wait for challenge failure detection.
    public float maxLagtime = 2.0f;

    // The fire theme particle emission.
    public ParticleSystem[] fireEmition;

    // Whether or not the scene is a win scene.
    public bool winAfterDestroy;

    // Whether or not the challenge is a try-it challenge.
    public bool tryIt;

    // The badge shown when the checkpoint is reached.
    public GameObject activateCheckpoint;

    #endregion


    #region Private members

    // The target wait time for the fire theme sequence.
    private float targetWaitTime;

    /// <summary>
    /// Counts time spent inside the trigger while stopped. Any robot movement resets it to zero.
    /// </summary>
    private Timer waitTime;
    /// <summary>
    /// Started only after the fire is put out, and reset whenever the robot moves.
    /// </summary>
    private Timer lagTime;

    // Whether it has happened once.
    private bool once;

    // Whether or not to run the fire fading sequence count down.
    private bool countDown;

    // Whether or not to show the GUI labels.
    private bool gui;

    // Whether the checkpoint has been awarded.
    private bool award;

    // The robot transform.
    private Transform robot;

    // Fire particle max values.
    private float fireEmitMax;
    /// <summary>
    /// Starting smoke size, read in Awake so the fade-back branch can return the smoke to it.
    /// </summary>
    private float smokeEmitMin;

    #endregion

	// Called when the script is loaded.
	void Awake ()
    {
        // Disable the badge.
        if (!tryIt)
        {
            // Try-it scenes skip the badge, so activateCheckpoint can stay unassigned when tryIt
            // is set.
            activateCheckpoint.SetActive(false);
        }

        // Initializing variables.
        countDown = false;

        // Assign data based on options.
        if (theme)
        {
            // The theme code expects fireEmition[0] to be the fire and fireEmition[1] to be the
            // smoke, so the array needs at least two entries.
            fireEmitMax = fireEmition[0].startSize;
            smokeEmitMin = fireEmition[1].startSize;

            // Turn off the smoke on low quality.
            if (Options.graphicsQualityLevel <= 1)
            {
                // Only emission is turned off, so the size and colour lerps below still run on
                // this system.
                fireEmition[1].enableEmission = false;
            }
        }

        // Subscribe to the robot loaded event.
        ChallengeManager cm = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        if (cm != null)
        {
            cm.RobotLoaded += OnRobotLoad;
        }

        // Seeds from the clock, so each run draws other waits.
        Random.seed = System.Environment.TickCount;
        waitTime = new Timer();
        lagTime = new Timer();
        // Zero means no wait has been drawn yet. OnTriggerEnter uses this to draw a new one, and
        // the fire stays put while it is zero.
        targetWaitTime = 0;
	}

    #region RobotLoaded event subscriber

    // Event subscriber for the robot loaded event.
    void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }
    #endregion

    #region FixedUpdate

    // Called every fixed-framerate time point.
    void FixedUpdate ()
    {
        // Stays null until the robot loaded event fires, so the movement check is skipped until
        // then.
        if (robot != null)
        {
            // Check if the robot is moving.
            if (Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.01f)
            {
                // Movement cancels progress: the robot must be stationary for the whole wait.
                lagTime.Stop();
                lagTime.Reset();
                waitTime.Reset();
            }
        }

        // Check if we need to destroy the fire.
        if (HasRobotCollision() && waitTime > targetWaitTime)
        {
            // If the challenge is a winning one, then turn on the paper.
            if (winAfterDestroy)
            {
                // Try-it scenes have no badge to show.
                if (!tryIt)
                {
                    activateCheckpoint.SetActive(true);
                }

                // Award the challenge.
                if (!award)
                {
                    // Set before the call so the checkpoint is reported only once, even though
                    // this block can run again on later collisions.
                    award = true;
                    (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).Checkpoint(slug);
                }
            }

            // Change fire PREFAB to act appropriately
            renderer.enabled = false;
            // The particles stop emitting instead of being destroyed, so they can still fade.
            if (theme)
            {
                for (int i = 0; i < fireEmition.Length; ++i)
                {
                    fireEmition[i].emissionRate = 0;
                }
            }

            // Reset the timers.
            targetWaitTime = 0;
            // Restarts the lag timer from zero at the moment the fire goes out.
            lagTime.Reset();
            lagTime.Start();
        }

        #region Theme

        // Run the fading sequence.
        if (theme)
        {
            if (countDown)
            {
                // The lerp factor grows with the wait, e.g. a 5 s wait at a 0.02 s step gives
                // 0.02*5/4 = 0.025 per step for the flame. Once targetWaitTime is back to 0, every
                // factor is 0 and the sizes freeze.
                fireEmition[0].startSize = Mathf.Lerp(fireEmition[0].startSize, 0, Time.fixedDeltaTime * (targetWaitTime / 4));
                fireEmition[1].startSize = Mathf.Lerp(fireEmition[1].startSize, 10, Time.fixedDeltaTime * targetWaitTime * 2);
                fireEmition[1].startColor = Color.Lerp(fireEmition[1].startColor, new Color32(174, 174, 174, 240), Time.fixedDeltaTime * targetWaitTime);
            }
            else
            {
                // Outside the trigger the flame and smoke ease back to their Awake values at the
                // same rate scale.
                fireEmition[0].startSize = Mathf.Lerp(fireEmition[0].startSize, fireEmitMax, Time.fixedDeltaTime * targetWaitTime);
                fireEmition[1].startSize = Mathf.Lerp(fireEmition[1].startSize, smokeEmitMin, Time.fixedDeltaTime * targetWaitTime);
                fireEmition[1].startColor = Color.Lerp(fireEmition[1].startColor, new Color32(80, 80, 80, 240), Time.fixedDeltaTime * targetWaitTime);
            }
        }
        #endregion
    }
    #endregion

    #region OnGui

    // Called every frame the GUI updates.
    void OnGUI()
    {
        if (gui)
        {
            // Shows the remaining seconds with one decimal place, clamped at 0 so it never goes
            // negative.
            GUI.Label(new Rect(10, 10, 200, 20), "Fire will be extinguished in: " + (Mathf.Max(0, targetWaitTime - waitTime)).ToString("0.0"));
        }
    }
    #endregion
    #region OnTriggerEnter

    // Called when a collision is detected.
    void OnTriggerEnter(Collider c)
    {
        // Only the first robot collider to begin contact counts, not every robot collider.
        if (CollisionEnterIsBeginRobot(c))
        {
            // Keeps the same drawn wait when the robot leaves and re-enters, so the countdown is
            // not re-rolled.
            if (targetWaitTime == 0)
            {
                gui = true;
                // The int overload excludes the upper bound, hence the +1: the defaults give 3..7
                // seconds inclusive.
                targetWaitTime = Random.Range(minWaitTime, maxWaitTime + 1);
            }
            countDown = true;
            waitTime.Start();
        }
    }
    #endregion
    
    #region OnTriggerExit

    // Called when a collision is over.
    void OnTriggerExit(Collider c)
    {
        // Leaving pauses the wait timer but does not reset it.
        if (CollisionExitIsEndRobot(c))
        {
            countDown = false;
            waitTime.Stop();
            gui = false;
        }
    }
	#endregion
}
