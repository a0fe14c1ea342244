/*
 * The static scored flag tracks whether a Grabbable object is in the trigger. The first such entry
 * completes the slug challenge, but only when slug is non-empty.
 */
using UnityEngine;

public class CubeScore : MonoBehaviour {
	private bool once;
	public string slug = string.Empty;
	/// <summary>
	/// Because it is static, every CubeScore shares this flag, and each instance's Start resets it.
	/// </summary>
	public static bool scored = false;
	
	void Start(){
		scored = false;
	}
	void OnTriggerEnter(Collider c) {

		if(c.CompareTag("Grabbable")) {

			scored = true;
			if(!once && slug != string.Empty) 
			{
				once = true;
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);				
			}
			
		}
	}
	
	void OnTriggerExit(Collider c){
		if (c.CompareTag("Grabbable")){
			scored = false;
		}
	}
}
