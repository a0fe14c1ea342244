/*
 * Gives the robot's spawn transform; this base ignores the robot passed.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour {
	public virtual Transform GetRobotTransform(Transform currentRobot)
	{
		return transform;
	}
}
