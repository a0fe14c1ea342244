/*
 * Draws a fixed label telling the player to drive with WASD.
 */
using UnityEngine;

public class WASDGui : MonoBehaviour {
	void OnGUI() 
	{
		GUI.Label (new Rect (10, 10, 300, 20), "Use the WASD keys to contol the robot.");
	}
}
