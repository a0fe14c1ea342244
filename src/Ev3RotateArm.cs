/*
 * Sets up the EV3 robot's parts for a challenge. On the EV3 platform, Awake listens for
 * RobotLoaded; on load, the arm motor can be hidden, or the arm's hinge limits and starting angle
 * rewritten for an up or down start. Other flags swap the front light sensor for the middle one
 * and hide the light or touch sensor. Children are found by the path strings below, and on other
 * platforms nothing is changed.
 */
using UnityEngine;

public class Ev3RotateArm : MonoBehaviour
{
	public Transform robot;
	public bool armUp;
	public bool armDown;
	public bool armMiddle;
	public bool disableArm;
	public bool disableLight;
	public bool disableTouch;
	public bool lightSensorMiddle;
	float min, max;
	HingeJoint hj;
	public float rotationFromNorm;
	
	public string armAddress = "Arm Motor/arm";
	public string armMotorAddress = "Arm Motor";
	public string lightAddress = "Light Sensor";
	public string lightMiddleAddress = "Arm Motor/Light Sensor Parent";
	public string lightSensorSideAddress = "Light Sensor Front";
	public string touchAddress = "Touch Sensor";

	Transform robotArm;
	Transform robotLightSensor;
	bool notEV3;
	void Awake()
	{
		notEV3 = false;
		if(PlatformInfo.current.id != TPlatformType.EV3)
		{
			notEV3 = true;
		}
		if(!notEV3)
		{		
			// With both up and down set, the arm keeps its default limits and pose.
			if(armUp && armDown)
			{
				armMiddle = true;
			}
			
			ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
			if( challengeManager != null)
				challengeManager.RobotLoaded += OnRobotLoad;
		}
	}
	
	private void OnRobotLoad(Transform robot)
	{
		if(!notEV3)
		{
			this.robot = robot;	
			if(disableArm)
			{
				robot.FindChild(armMotorAddress).active = false;
			}
			else		
			{	
				robotArm = robot.FindChild(armAddress);	
				
				if(robotArm != null && !armMiddle)
				{
					// If neither armUp nor armDown is set, the limits stay as they are and the arm
					// is posed at rotationFromNorm from the inspector.
					hj = robotArm.GetComponent<HingeJoint>();
					max = hj.limits.max;
					min = hj.limits.min;
					JointLimits j = hj.limits;
					// With limits of -30 to 60, armUp gives 0 to 73 and a start at -13.
					if (armUp){
						j.min = 0;	
						j.max = (max - min) - 17;
						rotationFromNorm = min + 17;
					}
					// With the same limits, armDown gives -73 to 0 and a start at 60.
					if (armDown){
						j.max = 0;
						rotationFromNorm = max;
						j.min = min + -max + 17;
					}
					hj.limits = j;
				
					// The joint component is off while the angle is written, then turned on again.
					robotArm.GetComponent<PhysicsJoint>().active = false;
					robotArm.localEulerAngles = new Vector3(rotationFromNorm, 0, 0);
					robotArm.GetComponent<PhysicsJoint>().active = true;
				}
			}
				
			if(lightSensorMiddle)
			{
				// Each child is looked up by path and changed only if it is found.
				if(robot.FindChild(lightSensorSideAddress) != null)
				{
					robot.FindChild(lightSensorSideAddress).active = false;	
				}
				if(robot.FindChild(lightMiddleAddress) != null)
				{
					robot.FindChild(lightMiddleAddress).active = true;
				}
			}
			if(disableLight)
			{
				if(robot.FindChild(lightAddress) != null)
					robot.FindChild(lightAddress).active = false;
			}
			
			if(disableTouch)
			{
				if(robot.FindChild(touchAddress) != null)
					robot.FindChild(touchAddress).active = false;	
			}
		}
	}
}
