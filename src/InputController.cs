using UnityEngine;

/// <summary>
/// Reports keyboard driving: whether a driving key (the arrows or W/A/S/D) is held.
/// </summary>
public class InputController : MonoBehaviour
{
	/// <summary>
	/// True while a driving key is held.
	/// </summary>
	public bool InUse
	{
		get { return Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0; }
	}
}
