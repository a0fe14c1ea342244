/*
 * Judges a turning challenge. When the robot loads, it records the robot's yaw and builds an
 * accepted heading window of targetRotation plus or minus degreeOfError. It checks the heading
 * when the emulator is running after having been seen stopped. Awake subscribes to the
 * ChallengeManager's RobotLoaded event and also handles a robot that is already present. The
 * verdict is given only once: completion with slug, or failure.
 */
using UnityEngine;

public class CheckRotation : MonoBehaviour
{
	public RobotControl robot;
	public string slug;
	public float targetRotation;
	public int degreeOfError;
	private float robotRotation;
	private float goalRotation;
	private float lower;
	private float higher;
	/// <summary>
	/// singleTurn is set on the first Update that sees the emulator stopped, and the check then
	/// fires on the next Update that sees it running.
	/// </summary>
	private bool singleTurn;
	private bool win;
	private bool once;
	
	void Awake()
	{
		singleTurn = false;
		
		ChallengeManager cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		if(cm == null)
			Debug.LogError("Could not find ChallengeManager in SwitchCamera.cs!");
		else
		{
			cm.RobotLoaded += OnRobotLoad;
			if(cm.currentRobot)
				OnRobotLoad(cm.currentRobot.transform);	
		}
	}
	
	void OnRobotLoad(Transform robot)
	{
		this.robot = robot.GetComponent<RobotControl>();	
		robotRotation = robot.transform.eulerAngles.y;		
		// Goal is start yaw plus targetRotation, and the window is wrapped into 0..360 as
		// eulerAngles.y is; with start 350, target 30 and error 10 it is 10 to 30.
		goalRotation =  robot.transform.eulerAngles.y + targetRotation;	
		
		// Adding 360 keeps the % operand non-negative whenever the unwrapped bound is above -360,
		// so both bounds land in 0..360.
		lower = (goalRotation - degreeOfError + 360) % 360;
		higher = (goalRotation + degreeOfError + 360) % 360;	
	}
		
	void Update()
	{
		if(BinderData.EmulatorState == TEmulatorState.esStopped && !singleTurn)
		{
			singleTurn = true;
		}
		
		// robot must already be set by OnRobotLoad here, because CheckWin reads its heading.
		if (BinderData.EmulatorState == TEmulatorState.esRunning && singleTurn && !once)
		{
			if(!CheckWin())
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not make it to the Target!");
			else
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
			
			once = true;
		}
	}
	
	bool CheckWin()
	{
		// When higher equals lower, as with degreeOfError 0 or 180, neither branch matches and
		// every heading is rejected.
		if(higher > lower)
		{
			if(lower <= robot.transform.eulerAngles.y)
			{
				if(robot.transform.eulerAngles.y <= higher)
				{
					return true;
				}
			}
			return false;
		}
		// A window that wraps past 360 accepts a heading on either side of the wrap.
		else if(higher < lower)
		{
			if(lower <= robot.transform.eulerAngles.y || robot.transform.eulerAngles.y <= higher)
			{
				return true;
			}
			return false;	
		}
		else
			return false;	
	}
}
