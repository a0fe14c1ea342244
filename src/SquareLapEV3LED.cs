/*
 * A lap checkpoint. While the robot is inside during a run, it watches the EV3 LED colour
 * variable. On a match with targetColorIndex it activates nextPoint and deactivates itself. The
 * robot leaving the trigger fails the challenge.
 */
using UnityEngine;

public class SquareLapEV3LED : RobotCollisionBehaviour {
	public Transform nextPoint;
	public int targetColorIndex=0;

	internal BinderData.Variable value;

	bool inside=false;
	bool check=false;
	bool once=false;
	public bool lastPoint;

	int varNum = 0;

	int index = 1;

	void Awake()
	{
		check = false;
		value = new BinderData.Variable (TBinderVariableKey.EV3LEDColor, varNum);
	}

	void OnTriggerEnter (Collider c)
	{
		if (CollisionEnterIsRobot (c)) {
			if (BinderData.EmulatorState == TEmulatorState.esRunning) {
				// inside is only set when the emulator is already running at entry, and nothing
				// here clears it.
				inside = true;
			}
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (CollisionExitIsEndRobot (c)) {
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).FailedChallenge ("You did not set the LED to the correct color");
		}
	}

	void Update ()
	{
		if (inside) {
			// Checked every frame while inside, so the colour may be set after the robot arrives.
			if (value [index].Value == targetColorIndex) {
				nextPoint.active = true;
				check = true;
				transform.active=false;
			}
		}
		// On the last point, a run that ends with the robot still inside and no match counts as a
		// failure, reported once.
		if (lastPoint && inside && BinderData.EmulatorState == TEmulatorState.esStopped && !check && !once) {
			// once keeps this failure from being reported again on every stopped frame.
			once = true;
			((ChallengeManager)FindObjectOfType (typeof(ChallengeManager))).FailedChallenge ("You did not set the LED to the correct color");
		}
	}
}
