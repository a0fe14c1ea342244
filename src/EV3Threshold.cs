/*
 * Forms one stop in a chain of colour checkpoints. While the robot is inside during a run and the
 * colour variable at index 1 equals targetColorIndex, this point turns on nextPoint and hides
 * itself. The last point fails the run if it stops inside without a match, and an exit accepted by
 * CollisionExitIsEndRobot also fails it.
 */
using UnityEngine;

public class EV3Threshold : RobotCollisionBehaviour
{
	
	public Transform nextPoint;
	public int targetColorIndex;
	internal BinderData.Variable value;
	private bool inside;
	private bool check;
	private bool once;
	public bool lastPoint;
	int varNum=0;
	int index = 1;
	
	
	void Awake()
	{
		check = false;
		// Read through value[index] in Update, with index 1.
		value = new BinderData.Variable(TBinderVariableKey.Color, varNum);
	}
	
	void OnTriggerEnter (Collider c)
	{
		if(CollisionEnterIsRobot(c))
		{	
			if(BinderData.EmulatorState == TEmulatorState.esRunning)
			{
				// Entries while the emulator is not running are ignored, and inside is never
				// cleared.
				inside = true;
			}
		}
	}
	
	void OnTriggerExit(Collider c)
	{
		if(CollisionExitIsEndRobot(c))
		{
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not set the LED to the correct color");
		}
	}
	
	void Update()
	{
		
			if(inside && value[index].Value == targetColorIndex)
			{	
				check = true;
				nextPoint.active = true;
				// Hiding this object stops its own checks and hands the task to nextPoint.
				transform.active = false;
			}
			// Only the last point fails a run that stops inside it with no colour match, once.
			if(lastPoint && inside && BinderData.EmulatorState == TEmulatorState.esStopped)
			{
				if(!check && !once)
				{
					once = true;
					((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not set the LED to the correct color");
				}
			}
		
	}
}
