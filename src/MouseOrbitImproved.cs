using UnityEngine;

/// <summary>
/// The orbit camera: looks at the target, offset in the target's frame.
/// </summary>
public class MouseOrbitImproved : MonoBehaviour
{
	public Transform Target;
	public Vector3 LookAtOffset;

	void Update()
	{
		if (Target)
			transform.LookAt(Target.position + Target.TransformDirection(LookAtOffset));
	}
}
