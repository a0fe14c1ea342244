using UnityEngine;

/// <summary>
/// The robot's root component.
/// </summary>
public class RobotControl : MonoBehaviour
{
	/// <summary>
	/// A robot can run its program while it is enabled and in the scene.
	/// </summary>
	public bool IsActive
	{
		get { return enabled && gameObject.activeInHierarchy; }
	}

	/// <summary>
	/// The bounds of every renderer on the robot; a point at the robot when it has none.
	/// </summary>
	public Bounds CalculateBounds()
	{
		Bounds bounds = new Bounds(transform.position, Vector3.zero);
		bool first = true;
		foreach (Renderer r in this.FindComponentsInDescendents<Renderer>())
		{
			if (first)
				bounds = r.bounds;
			else
				bounds.Encapsulate(r.bounds);
			first = false;
		}
		return bounds;
	}
}
