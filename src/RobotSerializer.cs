/*
 * Adds a TransformSerializer so the robot's pose is recorded.
 */
using UnityEngine;

public class RobotSerializer : GameObjectSerializer {
	void Awake() {
		gameObject.AddComponent<TransformSerializer>();
	}
}
