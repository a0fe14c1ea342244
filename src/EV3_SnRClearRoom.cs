/*
 * Checks that the robot sets a colour while in a room. On EV3, being inside with the colour
 * variable at index 1 equal to colorTargetIndex reports a checkpoint, and leaving before that
 * fails the run once. On other platforms, the first running frame copies the current colour value
 * into colorTargetIndex and switches to the EV3 checks.
 */
using UnityEngine;

public class EV3_SnRClearRoom : RobotCollisionBehaviour
{
	internal BinderData.Variable value;
	public string slug;
	public int colorTargetIndex;
	private bool inside, outside, once;
	private bool colorHit;
	private bool ev3Plat;
	
	void Awake()
	{
		inside = false;
		colorHit = false;
		once = false;
		ev3Plat = true;
		value = new BinderData.Variable(TBinderVariableKey.Color, 0);
		if(BinderData.PlatformType != TPlatformType.EV3)
		{
			ev3Plat = false;
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(CollisionEnterIsRobot(c))
		{
			if(!inside)
			{
				inside = true;
			}
		}
	}
	
	void OnTriggerExit(Collider c)
	{
		if(CollisionExitIsRobot(c))
		{
			outside = true;
		}
	}
	
	void Update()
	{
		if(ev3Plat)
		{	
			if(inside && !colorHit && colorTargetIndex == value[1].Value)
			{	
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).Checkpoint(slug);
				colorHit = true;
			}
			
			// outside is never cleared, so an exit before the match fails the run even if the
			// robot comes back.
			if(outside && !colorHit && !once)
			{
				once = true;
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not set the LED to the correct color");
			}
		}
		else if(BinderData.EmulatorState == TEmulatorState.esRunning)
		{
			// Off EV3, the check therefore passes if the value still holds its run-start reading
			// while the robot is inside.
			colorTargetIndex = value[1].Value;
			ev3Plat = true;
		}		
	}
}
