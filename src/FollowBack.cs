/*
 * Drives its rigidbody with a damped spring toward a point along Target's local (0,1,1) direction,
 * while aiming at a look point offset in Target's local space. The scroll wheel changes the follow
 * distance, within its limits, every time the desired position is computed. ResetPosition snaps
 * straight to that point and runs on enable.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FollowBack : MonoBehaviour
{
    public Transform Target;
	
    public Vector3 DesiredOffset;
    public Vector3 LookAtOffset;
    public float Stiffness = 800;
    public float Damping = 80;
    public float smoothTime = 0.5f;
	
	public float scrollSpeed = 100f;
	public float distance = 65.0f;
	public float distanceMin = 50.0f;
	public float distanceMax = 150.0f;
	
	void OnEnable()
	{
		ResetPosition();
	}
	
	public void ResetPosition()
	{
		// This returns early while the component is disabled, so callers cannot snap an inactive
		// camera.
		if (!enabled) return;
		
        if(Target)
            transform.position = GetDesiredPosition();
	}
	
	protected Vector3 GetDesiredPosition()
    {
		// This runs from ResetPosition and from every FixedUpdate, so wheel input is applied on
		// each call; for example, a scroll of 0.1 at speed 100 lowers distance by 10, kept within
		// 50..150.
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * scrollSpeed, distanceMin, distanceMax);
 
		Vector3 upDown = (new Vector3(0, 1, 1)).normalized;		
		Vector3 upDownOffSet = upDown * distance;
		
		return Target.position + Target.TransformDirection(DesiredOffset + upDownOffSet);
    }
	
	void FixedUpdate()
    {
        if (Target == null)
            return;

        //now look AT the target (may be a different location than what we are looking from
        Vector3 lookPos = Target.position + Target.TransformDirection(LookAtOffset);
        transform.LookAt(lookPos, Target.up);

        //spring towards wanted position
        Vector3 displacement = transform.position - GetDesiredPosition();

        // The pull is proportional to the distance from the desired point, minus a drag
        // proportional to current velocity, so the camera settles rather than oscillating without
        // end.
        Vector3 springAccel = (-Stiffness * displacement) - (Damping * rigidbody.velocity);

        rigidbody.AddForce(springAccel, ForceMode.Force);
    }
}
