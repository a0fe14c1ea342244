using UnityEngine;

/// <summary>
/// Drives the robot from the keyboard.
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
