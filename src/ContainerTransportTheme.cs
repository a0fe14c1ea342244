/*
 * Scores a crate-moving challenge. Awake nudges each crate back along z by a random 0 to 0.061, so
 * placements vary. Every frame, Update recounts the crates whose CrateScored flag reads scored,
 * and when four or more count, the challenge manager is told of success once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ContainerTransportTheme : RobotCollisionBehaviour
{
	public string slug;
	public List<Transform> cubes = new List<Transform>();
	private int score;
	private float randomZ;
	public bool EV;
	bool once;
	
	void Awake()
	{
		once = false;
		foreach(Transform t in cubes)
		{
			randomZ = UnityEngine.Random.Range(0f, 0.061f);
			t.position -= new Vector3(0,0,randomZ);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		int scoreHolder = 0;
		foreach(Transform t in cubes)
		{
			// Each listed cube must carry a CrateScored component.
			if(t.GetComponent<CrateScored>().scored == CrateScored.CrateScoring.scored)
			{
				scoreHolder++;
			}
		}
		score = scoreHolder;
		
		if(score >= 4)
		{
			if(!once)
			{
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
				once = true;
			}
		}
	}
}
