/*
 * Turns a robot into a playback puppet: its sensors and motors are removed and a TransformPuppet
 * is added.
 */
using UnityEngine;

public class RobotPuppet : GameObjectPuppet {
	void Awake() {
		foreach(RobotSensor sensor in this.FindComponentsInDescendents<RobotSensor>())
			DestroyImmediate(sensor);
		foreach(RobotMotor motor in this.FindComponentsInDescendents<RobotMotor>())
			DestroyImmediate(motor);
		gameObject.AddComponent<TransformPuppet>();
	}
}
