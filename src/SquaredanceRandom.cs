/*
 * Keeps one of two positions at random by destroying the other; Range(0, 2) yields 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquaredanceRandom : MonoBehaviour {

	public List<GameObject> positions = new List<GameObject>();

	// Use this for initialization
	void Awake () {

		if(Random.Range(0, 2) == 1) {
			Destroy (positions[0]);
		} else {
			Destroy(positions[1]);
		}
	}
}
