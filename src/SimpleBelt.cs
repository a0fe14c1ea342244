using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Conveyor belt. It scrolls its texture and drives every rigidbody it holds along -right at the
/// set speed.
/// </summary>
public class SimpleBelt : RobotCollisionBehaviour  {

	public float speed = 0.5f;
	public float scrollSpeed = 0.5f;
	public List<Rigidbody> objToMove = new List<Rigidbody>();
	public int elementIndex = 1;

	private int direction;

	void Awake() {
		if(speed < 0) {
			direction = -1;
		} else {
			direction = 1;
		}
	}

	void OnTriggerEnter(Collider c) {
		// The robot is only carried when a wheel touches the belt. Any other collider adds its
		// root body, if the root has one.
		if(CollisionEnterIsRobot(c)) {
			if(c.transform.name.Contains("wheel") || c.transform.name.Contains("Wheel")) {
				if(!objToMove.Contains(c.transform.root.rigidbody)) {
					objToMove.Add(c.transform.root.rigidbody);
				}
			}
		} else {
			if(c.transform.root.rigidbody != null && !objToMove.Contains(c.transform.root.rigidbody)) {
				objToMove.Add(c.transform.root.rigidbody);
			}
		}
	}

	void OnTriggerExit(Collider c) {
		if(CollisionExitIsRobot(c)) {
			// The robot is only released when it fully leaves, and then its rotation freeze is
			// lifted.
			if(objToMove.Contains(c.transform.root.rigidbody) && CollisionExitIsEndRobot(c)) {
				objToMove.Remove(c.transform.root.rigidbody);
				c.transform.root.rigidbody.constraints = RigidbodyConstraints.None;
			}
		} else {
			if(objToMove.Contains(c.transform.root.rigidbody)) {
				objToMove.Remove(c.transform.root.rigidbody);
			}
		}
	}

	void Update()
	{
		float offset = Time.time * scrollSpeed;
		renderer.materials[elementIndex].mainTextureOffset = new Vector2(0f, offset);

		if(objToMove.Count > 0) {
			foreach(Rigidbody rb in objToMove) {
				// Freezing rotation and zeroing pitch and roll keep bodies upright. The Lerp then
				// pulls them toward the belt's centre line, at the belt's height.
				rb.constraints = RigidbodyConstraints.FreezeRotation;
				rb.transform.eulerAngles = new Vector3(0f, rb.transform.eulerAngles.y, 0f);
				rb.velocity = speed * -transform.right;
				// Facing follows the sign of speed, so a negative speed turns the bodies to face
				// the other way.
				Vector3 vel = -transform.right * direction;
				float angle = (4f * Time.deltaTime);
				Vector3 newDir = Vector3.RotateTowards(rb.transform.forward, vel, angle, 0f);
				rb.transform.rotation = Quaternion.LookRotation(newDir);
				Vector3 distance = rb.transform.position - transform.position;
				float magnitude = Vector3.Dot(distance, transform.right);
				Vector3 projection = transform.position + (magnitude * transform.right);
				projection.y = transform.position.y;
				rb.transform.position = Vector3.Lerp(rb.transform.position, projection, angle);
			}
		}

	}
}
