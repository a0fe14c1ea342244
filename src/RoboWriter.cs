using UnityEngine;

/// <summary>
/// Keeps this object at the robot's arm attachment with the offset in the arm's local frame, turned
/// only about the vertical.
/// </summary>
public class RoboWriter : MonoBehaviour {		
	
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
			cm.RobotLoaded += OnRobotLoad;
			
			//in case robot was loaded before
			if(cm.currentRobot)
				OnRobotLoad(cm.currentRobot.transform);
		}
	}
	
	void OnRobotLoad(Transform robot)
	{		
		FrontOfBot = robot.Find("v_armAttachment01");		
	}


	void Update () 
	{
		// Nothing to follow before a robot with the arm attachment is loaded.
		if(FrontOfBot == null)
			return;
		// Rotating the offset keeps it fixed relative to the arm as the robot turns.
		transform.position = FrontOfBot.position + FrontOfBot.rotation*OffSet;
		transform.rotation = VectorHelper.AlignedComponent(FrontOfBot.rotation, Vector3.up) * Quaternion.Euler(0,180,0);       	
		
	}



}
