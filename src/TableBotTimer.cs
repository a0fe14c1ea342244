/*
 * Decides between completing and failing the table challenge. runningTime grows while the robot
 * moves faster than 0.05. stuckTime grows while it moves and touches at least one
 * TableBotCollider. Reaching runningTimeTarget completes the achievement, and exceeding
 * stuckTimeLimit fails the challenge. Only the first outcome is reported.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Time based class in order to determine if the robot is not running or stuck on a table.
 */
public class TableBotTimer : MonoBehaviour
{
	public string achievement;
    public float runningTimeTarget = 30f;
    public float stuckTimeLimit = 5f;

    private Timer runningTime, stuckTime;
    private Transform robot;
    /// <summary>
    /// This is the set of tables currently touching the robot.
    /// </summary>
    private HashSet<TableBotCollider> collisions;
    private bool once;

    void Awake()
    {
        ChallengeManager cm = (ChallengeManager)GameObject.FindObjectOfType(typeof(ChallengeManager));
        if (cm != null)
        { 
            cm.RobotLoaded += OnRobotLoad;
        }

		runningTime = new Timer();
		stuckTime = new Timer();
        collisions = new HashSet<TableBotCollider>();
        once = false;
    }

    private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }

    void OnGUI()
    {
        // With target 30 and 12.7 s run, the label shows 17 after truncation.
        GUI.Label(new Rect(10, 10, 200, 20), "Running time remaining : " + (int)Mathf.Max(0, runningTimeTarget - runningTime) + " secs");
    }

    public void Stuck(TableBotCollider obj)
    {
        Debug.Log("Stuck");
        // Stuck starts the timer even when the robot is slow, but Update stops it again in that
        // case.
        stuckTime.Start();
        // Repeated contacts from the same table are stored once.
        collisions.Add(obj);
    }

    public void Unstuck(TableBotCollider obj)
    {
        collisions.Remove(obj);
        // The timer pauses only when no table is still in contact.
        if (collisions.Count == 0)
        {
            Debug.Log("Unstuck");
            stuckTime.Stop();
        }
    }

    void Update()
    {
		// Before RobotLoaded, robot is null and both timers stay stopped.
		if (robot != null && Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.05)
		{
			runningTime.Start();
			if (collisions.Count > 0)
				stuckTime.Start();
		}
		else
		{
			runningTime.Stop();
			stuckTime.Stop();
		}
			
		// This is checked before the stuck test, so if both hold in one frame, completion wins.
		if (runningTime >= runningTimeTarget && !once)
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(achievement);
		}				

		if (stuckTime > stuckTimeLimit && !once)
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("Make sure your robot doesn't get stuck against a wall!");
		}
    }
}
