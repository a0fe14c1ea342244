/*
 * Moves a block step by step around a square lap. The robot waits inside this trigger for a random
 * time, then the block's parent jumps to the next position. After that jump the robot must start
 * moving within maxLagtime or the challenge fails. The fourth jump sends the block back to
 * positions[0] and turns on the end zone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SquareLapObj : RobotCollisionBehaviour
{
	public GameObject endZone;
	public int maxWaitTime = 7;
	public int minWaitTime = 3;
	public float maxLagtime = 2f;
	
	private float targetWaitTime;
	private int currentPosition;
	private int count;
	
	private bool once;
	private bool start;
	
	public List<Transform> positions = new List<Transform>();
	
	private Timer waitTime;
	private Timer lagTime;

	private Transform robot;

	void Awake ()
	{
		ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType (typeof(ChallengeManager));
		if (challengeManager != null) {
			challengeManager.RobotLoaded += OnRobotLoad;
		}
		
		// Seeds from the clock, so each load draws another sequence.
		Random.seed = System.Environment.TickCount;
		
		waitTime = new Timer ();
		lagTime = new Timer ();
		
		targetWaitTime = 0f;
		once = false;
		count = 0;
	}

	void OnRobotLoad(Transform robot)
	{
		this.robot = robot;
	}
	
	void FixedUpdate ()
	{
		if (BinderData.EmulatorState == TEmulatorState.esRunning) {
			start = true;
		}
		
		Debug.Log (start);
		
		if (start == true) {
			// start is never cleared, so the collider stays enabled after the first running step.
			transform.GetComponent<BoxCollider> ().enabled = true;
		}
		
		if (robot != null) {
			// Any robot motion stops the lag timer and restarts the wait count from zero, so the
			// robot must stand still to earn the move.
			if (Mathf.Abs (robot.rigidbody.velocity.magnitude) > .01) {
				lagTime.Stop ();
				lagTime.Reset ();
				waitTime.Reset ();
				
			}
		}
		
		
		// After a move, the target is cleared so the next entry draws a fresh delay, and the lag
		// timer starts counting how long the robot stays put.
		if (HasRobotCollision () && waitTime > targetWaitTime) {
			setBlockPosition ();
			targetWaitTime = 0f;
			waitTime.Stop ();
			waitTime.Reset ();
			lagTime.Reset ();
			lagTime.Start ();
		}
		
		if (!once && lagTime > maxLagtime) {
			once = true;
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).FailedChallenge ("You waited too long after the block was removed");
		}
	}
	
	void OnGUI ()
	{
		// Shows the seconds left, clamped at 0 once the wait passes the target.
		GUI.Label (new Rect (10f, 10f, 200f, 20f), "The object will move in : " + Mathf.RoundToInt (Mathf.Max (0f, targetWaitTime - waitTime)) + " secs");
	}
	
	void OnTriggerEnter (Collider c)
	{
		if (CollisionEnterIsBeginRobot (c)) {
			// A target is drawn only when none is set, so re-entering before a move keeps the same
			// delay.
			if (targetWaitTime == 0f) {
				targetWaitTime = Random.Range (minWaitTime, maxWaitTime + 1);
			}
			waitTime.Start ();
		}
	}
	
	void OnTriggerExit (Collider c)
	{
		if (CollisionExitIsEndRobot (c)) {
			waitTime.Stop ();
			waitTime.Reset ();
		}
	}
	
	void setBlockPosition ()
	{
		currentPosition++;
		count++;
		
		// positions needs at least four entries: moves 1 to 3 use indexes 1 to 3.
		if (count > 3) {
			transform.parent.position = positions [0].position;
			endZone.SetActive (true);
		} else {
			transform.parent.position = positions [currentPosition].position;
		}
	}
}
