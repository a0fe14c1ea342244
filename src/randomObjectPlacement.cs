/*
 * Moves objectToMove to one randomly chosen listed position at start, and copies that position's
 * rotation when matchRotation is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class randomObjectPlacement : MonoBehaviour
{
	public Transform objectToMove;
	public bool matchRotation = true;
	public List<Transform> positions = new List<Transform>();
	
	void Start ()
	{
		// The integer overload excludes the upper bound, so r is always a valid index.
		int r = Random.Range (0,positions.Count);
		objectToMove.position = positions [r].position;
		if (matchRotation) {
			objectToMove.rotation = positions [r].rotation;
		}
	}
}
