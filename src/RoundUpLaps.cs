/*
 * Tracks the robot through an ordered list of line objects. Each line's LineCounter event feeds
 * LineCrossed, which accepts only the expected next line. On a match it hides that line, reveals
 * the one after it, and counts cones and completed laps. Crossing the line just passed again is
 * tolerated. Any other line fails the challenge once, and after that every crossing is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class RoundUpLaps : MonoBehaviour
{
	private ChallengeManager challengemanager;
	public bool showLapsCount;
	public List<GameObject> Lines = new List<GameObject>();
	public bool forgiveWrapping = true;
	public event Action<float> UpdatedLapsCount;
	
	private bool once;
	
	int lapsCount;
	int lineCount;
	int nextLine;
	
	void Start ()
	{
		once = false;
		if (Lines.Count == 0) {
			Debug.LogWarning ("LapsCounter has no lines");
			enabled = false;
			return;
		}
		
		challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
		
		// Distinct stops a line that is listed twice from being subscribed twice, which would run
		// LineCrossed twice for a single crossing.
		foreach (var line in Lines.Distinct ()) {
			line.GetComponent<LineCounter> ().LineCrossed += LineCrossed;
		}
		lapsCount = 0;
		nextLine = 0;
		lineCount = 0;
		// Shows the line after the first as the next target, wrapping as LineCrossed does.
		if (Lines [(nextLine + 1) % Lines.Count].renderer) {
			Lines [(nextLine + 1) % Lines.Count].renderer.enabled = true;
		}
	}
	
	void OnGUI ()
	{
		GUI.Label (new Rect (10, 25, 200, 20), "Cones Passed: " + lineCount);
		if (showLapsCount) {
			GUI.Label (new Rect (10, 10, 200, 20), "Laps : " + lapsCount);
		}
	}
	
	void LineCrossed (LineCounter line)
	{
		if(once == false) {
			Debug.Log("Line Event: " + line.name);
			if (line.gameObject == Lines[nextLine]) {
				Debug.Log("This Line: " + nextLine + " " + Lines[nextLine].name);
				if (Lines [nextLine].renderer) {
					Lines [nextLine].renderer.enabled = false;
				}
				nextLine = (nextLine + 1) % Lines.Count;
				lineCount++;
				Debug.Log("The Line count is: " + lineCount);
				if (Lines [nextLine].renderer) {
					Lines [nextLine].renderer.enabled = true;
				}
				Debug.Log("Next Line: " + nextLine + " " + Lines[nextLine].name);
				if (nextLine == 0) {
					lapsCount++;
					Debug.Log("Laps: " + lapsCount);
				}
				if (UpdatedLapsCount != null) {
				    // Progress is reported as laps plus the fraction of the current lap; with 4
				    // lines, 1 lap done and nextLine 2, this reports 1.5.
				    UpdatedLapsCount (lapsCount + nextLine *1f/ Lines.Count);
				}
			} else {
				int prevLine = (nextLine + Lines.Count - 1) % Lines.Count;
				// Crossing the previous line again is allowed, except when nextLine is 0 and
				// forgiveWrapping is off. In that case the previous line is the last one, across
				// the lap wrap.
				if ((nextLine == 0 && !forgiveWrapping) || line.gameObject != Lines [prevLine]) {
					Debug.Log("Wrong line: " + line.name);
					Debug.Log("Expected " + nextLine + ": " + Lines[nextLine].name + ((nextLine > 0 || forgiveWrapping) ? " (or " + Lines[prevLine].name + ")" : string.Empty));
					challengemanager.FailedChallenge ("Your robot did not follow the intended path");
					once = true;
				}
			}
		}
	}
}
