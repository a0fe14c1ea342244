/*
 * Lets the robot's arm pick up a dummy. When the robot loads, its arm and arm part are looked up
 * by path. When a collider with that part's name enters this trigger, the dummy loses its
 * rigidbody and is parented to the arm so it moves with it. The first pickup reports a checkpoint
 * and activates activateCheckPoint.
 */
using UnityEngine;

public class DummyHook : MonoBehaviour
{
	private Transform robot;
	public string slug;
	private Transform arm;
	private Transform armChild;
	public Transform dummy;
	public bool isHolding;
	public GameObject activateCheckPoint;
	public bool armFound = true;
	
	void Awake() {
		ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		if (challengeManager != null)
		challengeManager.RobotLoaded += OnRobotLoad;
	}
	
	private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
        arm = robot.FindChild("Arm Motor/arm");
        armChild = robot.FindChild("Arm Motor/arm/Horizontal Part");
        // If either path is missing, pickups are turned off.
        if(arm == null || armChild == null)
        {
        	armFound = false;
        }
    }
	
    void OnTriggerEnter(Collider c){
    	// Matches by name, not by reference, so any collider with the same name triggers a pickup.
    	if(armFound && armChild != null && c.name == armChild.name)
    	{
    		Destroy(dummy.gameObject.rigidbody);
	    	dummy.parent = arm;
	    	if(!isHolding)
	    	{
	    		((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).Checkpoint(slug);
	    		isHolding = true;
	    		activateCheckPoint.active = true;
	    	}
    	}
    }
}
