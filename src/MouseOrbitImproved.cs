using UnityEngine;

/// <summary>
/// The orbit camera: dragging with a mouse button held turns it around the target, the scroll
/// wheel moves it nearer or farther, and it looks at the target, offset in the target's frame.
/// </summary>
public class MouseOrbitImproved : MonoBehaviour
{
	public Transform Target;
	public Vector3 LookAtOffset;
	public float xSpeed = 5f;
	public float ySpeed = 5f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float scrollSpeed = 100f;
	public float distanceMin = 50f;
	public float distanceMax = 150f;

	void Update()
	{
		if (!Target)
			return;
		Vector3 lookAt = Target.position + Target.TransformDirection(LookAtOffset);
		Vector3 offset = transform.position - lookAt;
		if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{
			// Mouse X turns around the up axis; Mouse Y tilts, kept within the limits so the
			// camera never turns over the top.
			Vector3 angles = Quaternion.LookRotation(-offset).eulerAngles;
			float tilt = angles.x > 180 ? angles.x - 360 : angles.x;
			tilt = Mathf.Clamp(tilt - Input.GetAxis("Mouse Y") * ySpeed, yMinLimit, yMaxLimit);
			offset = Quaternion.Euler(tilt, angles.y + Input.GetAxis("Mouse X") * xSpeed, 0) * new Vector3(0, 0, -offset.magnitude);
		}
		float distance = Mathf.Clamp(offset.magnitude - Input.GetAxis("Mouse ScrollWheel") * scrollSpeed, distanceMin, distanceMax);
		transform.position = lookAt + offset.normalized * distance;
		transform.LookAt(lookAt);
	}
}
