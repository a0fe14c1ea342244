/*
 * Raises wallTouched with itself when CollisionEnterIsBeginRobot accepts a collider entering this
 * trigger.
 */
using UnityEngine;

using System;

public class WallCounter : RobotCollisionBehaviour
{
	public event Action<WallCounter> wallTouched;
	
	void OnTriggerEnter (Collider c)
	{
		if (CollisionEnterIsBeginRobot (c)) {
			wallTouched (this);
		}
	}
}
