/*
 * When it touches a collider tagged "Container", it turns off its own colliders, removes its
 * Rigidbody and snaps onto the container as a child, then marks itself as held.
 */
using UnityEngine;

public class RearPayLoad : MonoBehaviour
{
	public bool isholding;

	void OnTriggerEnter (Collider c)
	{
		if(c.CompareTag ("Container")) {
			isholding = true;

			transform.GetComponent<BoxCollider> ().enabled = false;
			transform.GetComponentInChildren<CapsuleCollider> ().enabled = false;
			Destroy (GetComponent<Rigidbody> ());
			transform.parent = c.transform;
			transform.position = c.transform.position;
			transform.rotation = c.transform.rotation;
		}
	}
}
