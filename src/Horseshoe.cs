using UnityEngine;

/// <summary>
/// Keeps this object in front of the robot each frame, turned to face it.
/// </summary>
public class Horseshoe : MonoBehaviour {		
	
	private Transform FrontOfBot;
	
	public Vector3 OffSet;

	void Awake()
	{ 
		ChallengeManager cm = (ChallengeManager) FindObjectOfType(typeof(ChallengeManager));
		if(cm == null)
		{
			Debug.LogError ("Could not find ChallengeManager in SwitchCamera.cs!");
		}	
		else {
			// Subscribing and then checking currentRobot covers a robot loaded either before or
			// after this Awake.
			cm.RobotLoaded += OnRobotLoad;
			
			//in case robot was loaded before
			if(cm.currentRobot)
				OnRobotLoad(cm.currentRobot.transform);
		}
	}
	
	void OnRobotLoad(Transform robot)
	{		
		// Find returns null if the robot has no child of this name, and Update then leaves this
		// object where it is.
		FrontOfBot = robot.Find("ap_frontofrobot");		
	}


	// Update is called once per frame
	void Update () 
	{
		if(FrontOfBot == null)
			return;
		transform.position = FrontOfBot.position+ OffSet;		
		// The 180 degree turn about Y makes the object face back toward the robot.
		transform.rotation = FrontOfBot.rotation * Quaternion.Euler(0,180,0);       	
		
	}



}
