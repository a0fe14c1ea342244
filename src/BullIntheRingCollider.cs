/*
 * Completes the challenge once every transform in sodaCans has exited this trigger. When hasTimer
 * is set, it fails the challenge once the manager's timer reaches totalTime.
 */
using UnityEngine;
using System.Collections.Generic;
public class BullIntheRingCollider : MonoBehaviour {
	public List<Transform> sodaCans;
	
	private ChallengeManager challengemanager;
	/// <summary>
	/// once lets only one result, completion or failure, fire, and both paths also clear hasTimer
	/// so the countdown stops.
	/// </summary>
	private bool once;
	public bool hasTimer;
	private int myTimer;
	public int totalTime = 10;
	void Start(){
		challengemanager = (ChallengeManager) FindObjectOfType(typeof(ChallengeManager));
		once = false;
	}
	
	void Update(){
		if(hasTimer){
			myTimer = (int)challengemanager.getTimer();
			if (!once && myTimer >= totalTime){
			
				challengemanager.FailedChallenge("Time ran out");
				hasTimer = false;
				once = true;
			}
		}
	}
	
	void OnTriggerExit(Collider c){
		// Any collider that leaves is removed if it is listed; an unlisted one leaves the list and
		// count unchanged.
		sodaCans.Remove(c.transform);
		if (!once && sodaCans.Count == 0){
			challengemanager.CompletedChallenge(null);
			hasTimer = false;
			once = true;
		}
	}
	
	void OnGUI(){
		if (hasTimer){
			GUI.Label(new Rect(10,10,200,20), "CountDown : " + (totalTime-myTimer) + " secs");
		}
		GUI.Label(new Rect(10,40,200,20), "Cans Remaining : " + sodaCans.Count);
	}
}
