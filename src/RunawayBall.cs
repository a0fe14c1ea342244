/*
 * Moves the ball with forces on each physics step. A spring pulls it toward the world origin in
 * the horizontal plane. While the robot is within the collider's extent, two more forces act: a
 * push away from the robot that weakens with distance, and a sideways push.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RunawayBall : MonoBehaviour {

	public float avoidGain = 1.0f;

	public float lateralGain = 1.0f;

	public float homeGain = 1.0f;

	ChallengeManager cm;

	void Awake()
	{
		cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}

	// Update is called once per frame
	void FixedUpdate () {

		// Flattened offset to the origin. A ball at (2, 0, -1) with gain 1 gets a force of (-2, 0,
		// 1).
		Vector3 homeVector = -transform.position;
		homeVector.y = 0;
		Vector3 homeForce = new Vector3(homeGain * homeVector.x, 0, homeGain * homeVector.z);
		rigidbody.AddForce(homeForce);
		Debug.DrawRay(transform.position, homeForce, Color.green);

		// Without a manager or a loaded robot, only the homing force applies.
		if (cm == null || cm.currentRobot == null) {
			return;
		}

		Vector3 diffVector = transform.position - cm.currentRobot.transform.position;
		diffVector.y = 0;

		// Don't activate if the ball hasn't touched the robot
		if (collider && diffVector.magnitude >= collider.bounds.extents.magnitude)
			return;

		// Dividing by the squared distance leaves a magnitude of avoidGain over distance, so gain
		// 1 at 0.5 gives 2.
		Vector3 avoidForce = avoidGain * (1 / diffVector.sqrMagnitude * diffVector);
		rigidbody.AddForce(avoidForce);
		Debug.DrawRay(transform.position, avoidForce, Color.red);

		// The offset is scaled to length lateralGain. The sign of its x in the robot's local space
		// picks up or down as the second argument, so the push direction depends on which side of
		// the robot the ball is on.
		Vector3 lateralForce = VectorHelper.Cross(lateralGain/diffVector.magnitude * diffVector, Mathf.Sign(cm.currentRobot.transform.InverseTransformDirection(diffVector).x) * Vector3.down);
		rigidbody.AddForce(lateralForce);
		Debug.DrawRay(transform.position, lateralForce, Color.magenta);
	}
}
