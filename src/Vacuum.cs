/*
 * Each distinct wall's WallCounter event decrements a counter, unsubscribes itself so it counts
 * once, and hides the wall's mesh. Update then completes the challenge once when the counter
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Vacuum : MonoBehaviour
{
	public List<GameObject> Walls = new List<GameObject>();
	public string achievement;
	
	private int wallsToGo;
	bool once;
	
	void Start ()
	{
		// Each listed wall is subscribed once, and counted once.
		foreach (var wall in Walls.Distinct ()) {
			wall.GetComponent<WallCounter> ().wallTouched += WallTouched;
			wallsToGo = Walls.Distinct ().Count ();
		}
	}
	
	void Update () {
		// With no walls listed the counter stays 0, so the challenge completes on the first frame.
		if(wallsToGo <= 0 && once == false) {
			once = true;
			ChallengeManager challengemanager = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
			challengemanager.CompletedChallenge(achievement);
		}
	}
	
	void WallTouched (WallCounter sector)
	{
		Debug.Log (wallsToGo);
		sector.wallTouched -= WallTouched;
		sector.transform.GetComponent<MeshRenderer>().enabled = false;
		wallsToGo--;
	}
}
