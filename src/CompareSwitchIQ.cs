/*
 * Runs a turn-to-colour challenge with one cube whose mesh is swapped at start. A coin flip picks
 * green (choice 0, a 90 degree turn); otherwise a second flip picks red or blue (270). On the
 * first Update, the cube is parented to the robot, and a window of degreeOfError around the start
 * heading plus the turn is fixed. When the emulator stops after having run, CheckWin judges the
 * final heading, and the challenge manager gets one success or failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CompareSwitchIQ : MonoBehaviour
{
	private enum color { green, red, blue };
	public string slug;
	/// <summary>
	/// Indexed by choice, so at least three meshes are needed.
	/// </summary>
	public List<Mesh> cubeColor = new List<Mesh>();
	public Transform robot; 
	float targetRotation;
	float robotRotation;
	float goalRotation;
	float lower;
	float higher;
	int choice;
	float greenOrOther;
	float redOrBlue;
	bool once;
	public int degreeOfError = 10;
	bool started;
	bool award;
	
	void Awake()
	{
		started = false;
		once = false;
		
		// The int overload gives 0 or 1, stored as a float, so green comes up half the time and
		// red and blue a quarter each.
		greenOrOther = UnityEngine.Random.Range(0,2);
		
		if(greenOrOther == 0)
		{
			choice = 0;
		}
		else
		{
			redOrBlue = UnityEngine.Random.Range(0,2);
			if(redOrBlue == 0)
				choice = 2;
			else
				choice = 1;
		}
		
		ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		if(challengeManager != null)
        	challengeManager.RobotLoaded += OnRobotLoad;
        
        Debug.Log(choice);
        
        switch (choice)
        {
        case 0:
        	GetComponent<MeshFilter>().mesh = cubeColor[0];
        	targetRotation = 90;
        	break;
        case 1:
        	GetComponent<MeshFilter>().mesh = cubeColor[1];
        	targetRotation = 270;
        	break;
        case 2:
             GetComponent<MeshFilter>().mesh = cubeColor[2];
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
    	// Latches that a run has begun, so only a stop after it is judged.
    	if(BinderData.EmulatorState == TEmulatorState.esRunning && !started)
        {   
        	started = true;
        }
    
    	if(!once)
		{
			// From here on, the cube moves and turns with the robot; robot must be set by this
			// first frame.
			transform.parent = robot;
			robotRotation = robot.transform.eulerAngles.y;
			// Wrapped to 0 to 360, as eulerAngles.y is.
			goalRotation = robot.transform.eulerAngles.y + targetRotation;
			lower = (goalRotation - degreeOfError + 360) % 360;
			higher = (goalRotation + degreeOfError + 360) % 360;
			once = true;
		}
		
    	// award keeps the verdict to a single report.
    	if(!award)
    	{
    		if(BinderData.EmulatorState == TEmulatorState.esStopped && started)
    		{
    			if(CheckWin())
    			{
    				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
    				award = true;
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
    /// If higher equals lower, as with degreeOfError at 0 or 180, the heading fails.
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
