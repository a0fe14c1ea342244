using UnityEngine;

//Attach this to an object that you will later attach to the robot
public class HeldObject : MonoBehaviour
{
  public Transform owner;
  public string slug = string.Empty;
  private bool once;
	
	void Update () {			
	 // Completes only once, after an owner is set and slug is non-empty.
	 if (owner != null && !once && slug != string.Empty ) 
	 {
		 once = true;
		 FindObjectOfType<ChallengeManager>().
			CompletedChallenge(slug);		 
		}
	}
}
