using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The robot's gripper.
/// </summary>
public class HoldObject : MonoBehaviour, IHoldObject
{
	/// <summary>
	/// What the gripper holds; null when it is empty.
	/// </summary>
	public Rigidbody holding;

	public bool gripped
	{
		get { return holding != null; }
	}

	/// <summary>
	/// Takes the body when the gripper is empty; null lets go.
	/// </summary>
	public bool Hold(Rigidbody held)
	{
		if (held != null && holding != null)
			return false;
		holding = held;
		return true;
	}

	public IEnumerable<Rigidbody> Held
	{
		get
		{
			if (holding != null)
				yield return holding;
		}
	}
}
