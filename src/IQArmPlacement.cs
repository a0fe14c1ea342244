using UnityEngine;

public class IQArmPlacement : MonoBehaviour
{
    #region Members
    public Transform robot;
    public string armAddress = "iqAttachment_arm";
    public string leftGripper = "iqAttachment_arm/iqAttachment_clawLeft1";
    public string rightGripper = "iqAttachment_arm/iqAttachment_clawRight1";
    #endregion

    #region Private members
    HingeJoint hj;
    float min;
    float max;
    Transform robotArm;
    Transform leftGrip;
    Transform rightGrip;
    #endregion

    #region Awake

    // Called when the script was loaded.
    void Awake()
    {
        // Subscribe to the robot loaded event.
        ChallengeManager cm = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        if (cm != null)
        {
            cm.RobotLoaded += OnRobotLoad;
        }
    }

    #region RobotLoaded event subscriber

    // Event subscriber for the robot loaded event.
    void OnRobotLoad(Transform robot)
    {
        // The child paths below must exist under the loaded robot, or FindChild returns null.
        this.robot = robot;

        // Assigning robot arm variables.
        robotArm = robot.FindChild(armAddress);
        
        hj = robotArm.GetComponent<HingeJoint>();
        // The arm's original limits, overwritten by the gripper's values further down.
        min = hj.limits.min;
        max = hj.limits.max;
        
        // Lowering the min and maxes of the arms.
        JointLimits jlArm = hj.limits;
        // Shifts both limits down by 15 degrees, e.g. -30..60 becomes -45..45, keeping the same
        // range width.
        jlArm.min = min - 15;
        jlArm.max = max - 15;
        hj.limits = jlArm;
        
        
        // Turn off physics joint to be able to initialize arm position.
        robotArm.GetComponent<PhysicsJoint>().active = false;
        robotArm.localEulerAngles = new Vector3(15, 180, 0);
        robotArm.GetComponent<PhysicsJoint>().active = true;



        // Assigning store variables for our grippers.
        leftGrip = robot.FindChild(leftGripper);     
        rightGrip = robot.FindChild(rightGripper);
        
        hj = leftGrip.GetComponent<HingeJoint>();
        min = hj.limits.min;
        max = hj.limits.max;
        
        // Raising the min and max of the left gripper.
        JointLimits jlRight = hj.limits;
        // Opening runs from 0 up to 20 degrees past the gripper's old maximum.
        jlRight.min = 0;
        jlRight.max = max + 20;
        hj.limits = jlRight;

        // Setting the same joint limit within the right gripper.
        rightGrip.GetComponent<HingeJoint>().limits = jlRight;

        leftGrip.GetComponent<PhysicsJoint>().active = false;
        rightGrip.GetComponent<PhysicsJoint>().active = false;

        // The claws start at mirrored angles, ±20 degrees.
        leftGrip.localEulerAngles = new Vector3(0, -20, 0);
        rightGrip.localEulerAngles = new Vector3(0, 20, 0);

        leftGrip.GetComponent<PhysicsJoint>().active = true;
        rightGrip.GetComponent<PhysicsJoint>().active = true;
    }
    #endregion
    #endregion
	#region Update 
    void Update()
    {
    }
	#endregion
}
