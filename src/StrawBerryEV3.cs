/*
 * Gives each crate one of four colours at random through LegoCrateSwitch and subscribes to its
 * goal. Only green sets greenT, which makes StrawberryGoal target the right side; the other three
 * colours target the left. The challenge completes on the fourth scored goal.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrawBerryEV3 : MonoBehaviour {
	public string slug;
	public List<Transform> cubes = new List<Transform>();
	
	
	private LegoCrateSwitch lcs;
	private int randomColor;
	public int score;
	private bool once;
	// Use this for initialization
	void Awake () {
		foreach (Transform trans in cubes) {
			
			// The int Range excludes 4, so the draw is 0 to 3, one per colour branch.
			randomColor = Random.Range(0, 4);
			
			
			
			if(randomColor == 0){
				trans.GetComponent<LegoCrateSwitch>().ChangeGreen();
				// greenT must be set before setColor, which reads it in EV3 mode to choose the
				// right goal.
				trans.GetComponentInChildren<StrawberryGoal>().greenT=true;
				trans.GetComponentInChildren<StrawberryGoal>().GoalScored += this.GoalScored;
				trans.GetComponentInChildren<StrawberryGoal>().setColor();
			}
			else if(randomColor == 1){
				trans.GetComponent<LegoCrateSwitch>().ChangeRed();
				trans.GetComponentInChildren<StrawberryGoal>().GoalScored += this.GoalScored;
				trans.GetComponentInChildren<StrawberryGoal>().setColor();
			}
			else if(randomColor == 2){
				trans.GetComponent<LegoCrateSwitch>().ChangeYellow();
				trans.GetComponentInChildren<StrawberryGoal>().GoalScored += this.GoalScored;
				trans.GetComponentInChildren<StrawberryGoal>().setColor();
			}
			else if(randomColor == 3){
				trans.GetComponent<LegoCrateSwitch>().ChangeBlue();
				trans.GetComponentInChildren<StrawberryGoal>().GoalScored += this.GoalScored;
				trans.GetComponentInChildren<StrawberryGoal>().setColor();
			}
		}
	}
	void GoalScored(StrawberryGoal c){
		score++;
		Debug.Log(score);
		// once keeps the challenge from being completed again if more goals score.
		if (score == 4 && !once){
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
		}
	}
}
