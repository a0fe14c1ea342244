/*
 * Counts down from totalTime using the ChallengeManager's elapsed timer and shows the count on
 * screen. At zero, completes the challenge once with a null achievement.
 */
using UnityEngine;

public class MineSweeperCounter : MonoBehaviour {
		
	private int timer;
	private ChallengeManager challengemanager;
	private bool once = false;
	
	public int totalTime = 30;
	//Total time

	void Start ()
	{ 
		challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		timer = totalTime;
		
	}
	
	void Update()
	{
		// The cast truncates, so totalTime 30 and a manager timer of 30.4 give 0, and this branch
		// runs on the next frame.
		if(timer<=0)
		{
			if(!once)
			{
				once = true;
				challengemanager.CompletedChallenge(null);
				timer = 0; //so it doesn't go to negative
			}
		}
		else timer = totalTime - (int)challengemanager.getTimer();
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10,10,200,20), "CountDown : "+timer + " secs");
	}
}
