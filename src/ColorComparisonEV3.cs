/*
 * Sets up a turn-to-colour challenge. Awake picks one of four cubes at random, shows it, and fixes
 * a turn of 90 degrees for the first cube or 270 for the others. On the first Update, the robot's
 * current heading plus that turn, with degreeOfError either side, becomes the target window. Once
 * the emulator has been seen running and then stopped, CheckWin tests the final heading against
 * the window, and the challenge manager is told of success or failure once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ColorComparisonEV3 : MonoBehaviour
{
	/// <summary>
	/// Passed to the challenge manager when the run succeeds.
	/// </summary>
	public string slug;
	/// <summary>
	/// Indexed by choice, so it needs at least four entries.
	/// </summary>
	public List<Transform> cubeColor = new List<Transform>();
	public Transform robot; 
	float targetRotation;
	float robotRotation;
	float goalRotation;
	float lower;
	float higher;
	int choice;
	bool once;
	public int degreeOfError = 10;
	bool started;
	bool award;
	
	void Awake()
	{
		started = false;
		once = false;
		
		// The int overload leaves out the upper bound, so choice is 0 to 3.
		choice = UnityEngine.Random.Range(0, 4);
		
		ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		if(challengeManager != null)
        	challengeManager.RobotLoaded += OnRobotLoad;
        
        Debug.Log(choice);
        
        switch (choice)
        {
        case 0:
        	cubeColor[0].active = true;
        	targetRotation = 90;
        	break;
        case 1:
        	cubeColor[1].active = true;
        	targetRotation = 270;
        	break;
        case 2:
             cubeColor[2].active = true;
             targetRotation = 270;
             break;
        case 3:
             cubeColor[3].active = true;
             targetRotation = 270;
             break;
        }
	}
	
	 private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }
    
    void Update()
    {
    	// Latches that a run has begun, so a stop before any run is not judged.
    	if(BinderData.EmulatorState == TEmulatorState.esRunning && !started)
        {   
        	started = true;
        }
        
    	// Runs on the first frame, so robot must already be set, from the inspector or by
    	// RobotLoaded; its heading at that frame is the reference.
    	if(!once)
		{
			robotRotation = robot.transform.eulerAngles.y;
			// The bounds are wrapped into 0 to 360 as eulerAngles.y is, so a start of 200 with a
			// 270 target gives 470, bounds 100 to 120.
			goalRotation = robot.transform.eulerAngles.y + targetRotation;
			lower = (goalRotation - degreeOfError + 360) % 360;
			higher = (goalRotation + degreeOfError + 360) % 360;
			once = true;
		}
		
    	// award keeps the verdict to a single report.
    	if(!award)
    	{
    		if(BinderData.EmulatorState == TEmulatorState.esStopped && started )
    		{
    			if(CheckWin())
    			{
    				award = true;
    				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
    			}
    			else
    			{
    				award = true;
    				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not make it to the Target!");
    			}
    		}
    	}    	
    }
    
    /// <summary>
    /// If higher equals lower, as with degreeOfError at 0 or 180, neither branch matches and the
    /// heading fails.
    /// </summary>
    bool CheckWin()
    {
    	// Unless the window wraps past 360, higher is above lower.
    	if(higher > lower)
    	{
    		if(lower <= robot.transform.eulerAngles.y && robot.transform.eulerAngles.y <= higher)
    			return true;  		
    		else
    			return false;
     	}	
    	else if(higher < lower)
    	{
    		// The window wraps past 360, so a heading on either side of the wrap passes.
    		if(lower <= robot.transform.eulerAngles.y || robot.transform.eulerAngles.y <= higher)
    			return true;  		
    		else
    			return false;
     	}
     	return false;
    }
}
