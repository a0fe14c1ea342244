/*
 * Deactivates a blocking object once a random delay has run out during an emulator run, and can
 * show a countdown. It completes the challenge when the robot enters this trigger after every
 * Checkpoint has been passed.
 */
using UnityEngine;
using System.Linq;

public class Railroad : RobotCollisionBehaviour {

	public int maxWaitTime = 7;
	public int minWaitTime = 3;
	public Transform block;
	public bool countdown;
	public string slug;

	private float targetWaitTime;
	private Timer waitTime;
	private bool once;

	void Awake() {
		// The int Range excludes its upper bound, so +1 draws whole seconds from min to max
		// inclusive, e.g. 3 to 7.
		targetWaitTime = Random.Range(minWaitTime, maxWaitTime + 1);
		waitTime = new Timer();
	}

	void FixedUpdate() {
		if(BinderData.EmulatorState == TEmulatorState.esRunning) {
			waitTime.Start();
			if(waitTime > targetWaitTime) {
				block.active = false;
			}
			
		}
	}

	void OnGUI() {
		if(countdown) {
			GUI.Label(new Rect(10f, 10f, 200f, 20f), "Block will move in : " + Mathf.RoundToInt(Mathf.Max(0f, targetWaitTime - waitTime)) + " secs");
		}
	}

	void OnTriggerEnter(Collider c) {
		if(CollisionEnterIsBeginRobot(c)) {

			if(FindObjectsOfType(typeof(Checkpoint)).Cast<Checkpoint>().All(x => x.passed == true) && !once) {
				// once keeps the completion from firing again on later entries.
				once = true;
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge (slug);
			}
		}
	}
}
