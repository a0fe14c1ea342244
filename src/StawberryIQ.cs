/*
 * Gives each cube one of the first three meshes at random and subscribes to its goal. It then lets
 * the goal pick its target side from that mesh. The challenge completes on the fourth scored goal.
 */
using UnityEngine;
using System.Collections.Generic;

public class StawberryIQ : MonoBehaviour
{
	public string slug;
	public List<Mesh> cubeColor = new List<Mesh> ();
	public List<Transform> cubes = new List<Transform>();
	public Transform right;
	public Transform left;

	private int randomColor;
	public int score;
	private bool once;

	void Awake ()
	{
		foreach (Transform trans in cubes) {
			randomColor = Random.Range(0, 3);

			trans.GetComponent<MeshFilter>().mesh = cubeColor[randomColor];
			trans.GetComponent<StrawberryGoal>().GoalScored += this.GoalScored;
			// setColor reads the mesh, so it must follow the mesh assignment.
			trans.GetComponent<StrawberryGoal>().setColor();
		}
	}

	void GoalScored(StrawberryGoal c)
	{
		score++;
		Debug.Log (score);
		// once prevents a second completion call if more goals score.
		if (score == 4 && !once) {
			once = true;
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).CompletedChallenge (slug);
		}
	}
}
