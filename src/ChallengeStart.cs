using UnityEngine;

public static class ChallengeStart {

	/// <summary>
	/// Always spawns at the starting point chosen in LevelInfo.
	/// </summary>
	public static GameObject SpawnRobot()
    {
		// Spawn at chosen starting point
		return SpawnRobot (LevelInfo.currentStartingPoint);
	}

	/// <summary>
	/// Spawns the robot on the specified starting point.
	/// </summary>
	/// <param name="startPoint">the starting point, no parsing the robot level scripts.</param>
	public static GameObject SpawnRobot(LevelInfo.StartingPoint startPoint)
    {
		if (startPoint == null) {
			Debug.LogError ("Start point has not been chosen");
		} else {
			Transform t = FindStartingPointTransform (startPoint);
			if (t == null) {
				Debug.LogError ("Could not find start point " + startPoint.name);
			} else {
				Debug.Log ("ChallengeStart SelectRobot startingPoint = " + startPoint.name);
				return SpawnRobot (t);
			}
		}
		// If the point is missing or not found, the robot still spawns at the world origin, so a
		// caller always gets a robot.
		return SpawnRobot (Vector3.zero, Quaternion.identity);
	}

    public static GameObject SpawnRobot(Transform startPoint)
    {
        // Reads startPoint before any spawn happens, so a destroyed but still readable transform
        // is enough.
        return SpawnRobot(startPoint.position, startPoint.rotation);
    }

	public static GameObject SpawnRobot (Vector3 position, Quaternion rotation)
	{
        Debug.Log("Spawning " + RobotInfo.current.name);
		// load prefab
		GameObject robot = (GameObject)GameObject.Instantiate(RobotInfo.current.model.Load(), position, rotation);
		return robot;
	}

	// convert starting point settings (name) to starting point object
	// if starting point is null or the object does not exist
	public static Transform FindStartingPointTransform (LevelInfo.StartingPoint sp)
	{
		// Returns null when sp is null or no scene object has its name. A plain object without
		// StartPoint gives its own transform.
		if (sp == null) {
			return null;
		}
		GameObject sp_go = GameObject.Find (sp.name);
		if (sp_go == null) {
			return null;
		}
		StartPoint sp_s = sp_go.GetComponent<StartPoint> ();
		if (sp_s == null) {
			return sp_go.transform;
		}
		// Loads the prefab to pass its transform, so StartPoint can place it using the model's
		// layout.
		return sp_s.GetRobotTransform (RobotInfo.current.model.Load().transform);
	}
}
