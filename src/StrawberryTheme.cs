/*
 * Spawns a random plant at each position. Each frame it sums the scores of two goal holders and
 * completes the challenge when the total reaches 4.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrawberryTheme : MonoBehaviour
{
	public string slug;

	private bool once;
	public int score;
	public StrawberryThemeGoal[] goals;
	public List<Transform> plantTypes = new List<Transform> ();
	public List<Transform> plantPositions = new List<Transform> ();
	
	// Use this for initialization
	void Awake ()
	{

		once = false;
		score = 0;
		foreach (Transform position in plantPositions) {
			// The int Range excludes 3, so each position draws from the first three plant types.
			int randomPlant = Random.Range (0, 3);
			Transform plant;
			switch (randomPlant) {
			case 0:
				plant = Instantiate (plantTypes [0], position.position, position.rotation) as Transform;
				// Only clones of type 0 are renamed "green"; the others keep their clone names.
				plant.name = "green";
				plant.active = true;
				break;
			case 1:
				plant = Instantiate (plantTypes [1], position.position, position.rotation) as Transform;
				plant.active = true;
				break;
			case 2:
				plant = Instantiate (plantTypes [2], position.position, position.rotation) as Transform;
				plant.active = true;
				break;
			case 3:
				plant = Instantiate (plantTypes [3], position.position, position.rotation) as Transform;
				plant.active = true;
				break;
			default:
				break;
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Call UpdateScore function from StrawberryThemeGoal script on both Goal Holders and adds their score together 
		score = goals [0].UpdateScore () + goals [1].UpdateScore ();
		// The score is recomputed every frame from goals[0] and goals[1], so goals needs at least
		// two entries, and the completion fires once.
		if (score == 4 && !once) {
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).CompletedChallenge (slug);
			once = true;
		}
	}
	
}
