/*
 * Decides which goal a piece belongs in and reports it. The first correct entry raises GoalScored
 * once, while entering the wrong goal fails the challenge. In non-EV3 mode the side comes from
 * whether the shared mesh name contains green's name; in EV3 mode it comes from greenT.
 */
using UnityEngine;

public class StrawberryGoal : MonoBehaviour
{

	public Transform left;
	public Transform right;

	public Mesh green;

	public bool greenT;
	private string targetGoal;

	private bool once;

	public bool EV3;

	public event System.Action<StrawberryGoal> GoalScored;
	
	/// <summary>
	/// Must be called before any trigger, or targetGoal stays null and no branch below applies.
	/// </summary>
	public void setColor(){
		if(EV3 == false){
			Debug.Log(GetComponent<MeshFilter>().mesh.name);
			// A mesh that is not green goes to the left goal, and green goes to the right.
			if(!GetComponent<MeshFilter>().sharedMesh.name.Contains(green.name)){
				targetGoal = "left";}
			else{targetGoal = "right";}
		}
		else{
			if(greenT == true){
				targetGoal = "right";
			}
			else{
				targetGoal = "left";
			}
		}
	}
	
	void OnTriggerEnter (Collider c)
	{
		if (targetGoal == "left" && c.transform == left) {
			// once makes the piece score only once, and it is only set when a listener exists.
			if (GoalScored != null && !once) {
				GoalScored (this);
				once = true;
			}
		} else if (targetGoal == "right" && c.transform == right) {
			if (GoalScored != null && !once) {
				GoalScored (this);
				once = true;
			}
		} else if (targetGoal == "right" && c.transform == left) {
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).FailedChallenge ("That was a good plant");
		} else if (targetGoal == "left" && c.transform == right) {
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).FailedChallenge ("That was a bad plant");
		}
	}
}
