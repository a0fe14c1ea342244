using UnityEngine;

/// <summary>
/// A start point that shifts itself so that a named marker on the robot, not the robot's pivot,
/// lands on the parent's spot.
/// </summary>
public class SPchild_robotmarker : StartPoint {

	public string markerName;

	public override Transform GetRobotTransform(Transform currentRobot)
	{
		// Transform.Find with a plain name searches only direct children unless the name is a
		// path.
		Transform marker = currentRobot.Find(markerName);

		if(marker != null)
		{
			//Find the relative horizontal vector of the marker from the center of the robot.
			Vector3 relativePos = marker.position;
			// Flattening to the robot's height keeps the offset horizontal, so the start point's
			// height is not changed by the marker.
			relativePos.y = currentRobot.position.y;

			//place the new start point relatively to its parent, adjusted by the found relative position and by the rotation of the robot
			transform.position =   				   	
			transform.parent.rotation
				*
				(currentRobot.position - relativePos)+ transform.parent.position;

			//rotate the new start point relatively to its parent adjusted by the orthogonal rotation of the relative marker from the center of the robot
			transform.rotation = currentRobot.rotation   
				* Quaternion.Inverse(   marker.rotation  )
					* transform.parent.rotation;
		}
		else
		{
			Debug.Log ("Could not find robot position reference marker");
			// Without the marker, the start point falls back to the parent's own position and
			// orientation.
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}

		return transform;
	}
}
