/*
 * Traffic-light wait in which two crates stand for the light. When the robot enters the trigger,
 * the challenge completes once, provided every Checkpoint in the scene is passed. Awake hides one
 * crate and draws a random wait in [minWaitTime, maxWaitTime]. The trigger is enabled on the first
 * physics step with the emulator running. On later running steps FixedUpdate starts the timer and,
 * once the wait is exceeded, swaps which crate is shown. OnGUI can show the remaining time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WaitForGreen : RobotCollisionBehaviour
{
    public List<Transform> crates = new List<Transform>();

    public int maxWaitTime = 7;

    public int minWaitTime = 3;

    public int startDeactivatedIndex = 0;

    public bool countdown;
    
    public string slug;

    private float targetWaitTime;

    private Timer waitTime;

    private bool start;

    private bool once;

    private void Awake()
    {
        this.start = false;
        this.GetComponent<BoxCollider>().enabled = false;
        // Random.Range over ints excludes its upper bound, so the +1 gives one of minWaitTime to
        // maxWaitTime, e.g. 3 to 7.
        this.targetWaitTime = Random.Range(this.minWaitTime, this.maxWaitTime + 1);
        
        // crates needs at least two entries. 0 hides crates[0] at start and any other value hides
        // crates[1]; the swap in FixedUpdate reverses this.
        if (this.startDeactivatedIndex == 0)
        {
            this.crates[0].active = false;
            this.crates[1].active = true;
        }
        else
        {
            this.crates[0].active = true;
            this.crates[1].active = false;
        }

        this.waitTime = new Timer();
    }

    private void FixedUpdate()
    {
        if (!this.start) 
        {
            if (BinderData.EmulatorState == TEmulatorState.esRunning)
            {
                this.start = true;
                this.GetComponent<BoxCollider>().enabled = true;
            }
        }
        else if (BinderData.EmulatorState == TEmulatorState.esRunning)
        {
            this.waitTime.Start();
            // Timing begins on the step after the one that enables the collider.
            if (this.waitTime > this.targetWaitTime)
            {
                if (this.startDeactivatedIndex == 0)
                {
                    this.crates[0].active = true;
                    this.crates[1].active = false;
                }
                else
                {
                    this.crates[0].active = false;
                    this.crates[1].active = true;
                }
            }
        } 
    }

    private void OnGUI()
    {
        if (this.countdown)
        {
            // Remaining time is clamped at zero and rounded: a target of 5 with 3.4 elapsed shows
            // 2.
            GUI.Label(new Rect(10, 10, 200, 20), "Color will change in : " + Mathf.RoundToInt(Mathf.Max(0, this.targetWaitTime - this.waitTime)) + " secs");
        }
    }

    private void OnTriggerEnter(Collider c) 
    {
        if (this.CollisionEnterIsBeginRobot(c))
        {
			// Checkpoints are tested at the moment the robot enters. With no Checkpoint objects in
			// the scene, All returns true, so entry alone completes the challenge.
			if(FindObjectsOfType(typeof(Checkpoint)).Cast<Checkpoint>().All(x => x.passed) && !this.once)
			{
                this.once = true;
	            ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(this.slug);
			}            
        }
    }
}
