using UnityEngine;

/// <summary>
/// A joint of the robot; turned off while a level places the part by hand.
/// </summary>
public class PhysicsJoint : MonoBehaviour
{
	public new bool active = true;
}
