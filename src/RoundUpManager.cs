/*
 * Counts down from a 61-second target on a Timer that is only started on frames where the loaded
 * robot is moving. It completes the challenge once when that target is reached.
 */
using UnityEngine;

public class RoundUpManager : MonoBehaviour
{
	private Timer GameTime;
	private float TimeTarget = 61;
	private bool once;
	private bool startTime;

	Transform robot;

	void Awake()
	{
		ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
		if (challengemanager != null) {
			challengemanager.RobotLoaded += OnRobotLoad;
		}
				
		GameTime = new Timer();
		once = false;
	}

	private void OnRobotLoad (Transform robot)
	{
		this.robot = robot;
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10,10,200,20),"Time remaining: " + (int)Mathf.Max(0,TimeTarget - GameTime) + " secs");
	}

	void Update() {

		// The timer is stopped each frame and started again only while the robot's speed is above
		// 0.005, and never before a robot has loaded.
		GameTime.Stop ();
		if (robot != null)
		{
			if (Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.005)
			{
				GameTime.Start ();
			}
		}
		
		if(GameTime >= TimeTarget && !once)
		{
			once = true;
			GameTime.Stop();
			ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
			challengemanager.CompletedChallenge (null);
		}
	}
}
