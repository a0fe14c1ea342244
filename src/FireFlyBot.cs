/*
 * Starts the robot at one of the listed transforms, picked at random; the current robot is
 * ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireFlyBot : StartPoint
{
	public override Transform GetRobotTransform(Transform currentRobot)
	{		
		int n = UnityEngine.Random.Range(0, randomPositions.Count);
		return randomPositions[n];			
	}
	
	public List<Transform> randomPositions = new List<Transform>();	
}
