/*
 * Sinks the robot into the mud once it comes close. It holds the robot kinematic and moves it
 * toward a point 0.2 above this zone for a random number of seconds. Then physics is restored and
 * the robot gets one small step toward the zone's origin. lerpAction stays true afterwards, so the
 * sink happens only once.
 */
using System.Collections;
using UnityEngine;

public class MudZone : MonoBehaviour
{
	public RobotControl robot;
	
	private Transform currentRobot;
	
	private bool lerpAction;
	
	private float lerpHieght, distance, updateTime, lerpDistance, fracLerp, speed;
	
	private Vector3 mudSpot;

    void Awake()
    {
		// Integer overload with an exclusive maximum, so the sink lasts 3, 4, 5 or 6 seconds.
		speed = Random.Range(3,7);

		Debug.Log("mud bottom " + transform.localPosition);
		mudSpot = new Vector3(transform.position.x,transform.position.y + 0.2f,transform.position.z);

		ChallengeManager cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));

		cm.RobotLoaded += OnRobotLoad;
		if(cm.currentRobot)
		{
			OnRobotLoad(cm.currentRobot.transform);
		}
    }
	
	void OnRobotLoad(Transform robot)
	{
		this.robot = robot.GetComponent<RobotControl>();
	}

    void Update()
    {
		// robot comes from the inspector or from RobotLoaded, and it is read every frame.
		currentRobot = robot.transform;
		
		// Scaled by 10 and rounded, so distances below about 0.15 trigger the sink. For example,
		// 0.12 becomes 1.2, which rounds to 1.
		distance = Vector3.Distance(currentRobot.position,transform.position)*10;
		distance = Mathf.Round(distance);
		
		if((distance<=1)&&(!lerpAction))
		{
			// Set as the sink starts, so the robot sinks once.
			lerpAction = true;
			StartCoroutine(LerpZone(currentRobot,mudSpot,speed));
		}
		
    }
	
	
	IEnumerator LerpZone (Transform source, Vector3 target, float overTime) 
	{
    	float startTime = Time.time;
    	while(Time.time < startTime + overTime)
		{
			currentRobot.rigidbody.isKinematic = true;

			// source is the robot itself, so each frame covers a growing fraction of the remaining
			// gap rather than a fixed straight path.
			currentRobot.position = Vector3.Lerp(source.position, target, ((Time.time - startTime)/overTime));

			yield return null;
		}
		
		currentRobot.rigidbody.isKinematic = false;
		// A single step of deltaTime toward the zone's origin, taken after physics is turned back
		// on.
		currentRobot.position = Vector3.Lerp(source.position, transform.position, Time.deltaTime);
		lerpAction = true;
    }
}
