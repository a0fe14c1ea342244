using UnityEngine;
using System.Linq;

/// <summary>
/// Doubles the layout of this object's direct children when the current robot is one of the listed
/// large robots.
/// </summary>
public class RescaleLevelForRobots : MonoBehaviour {
	static string[] resizeFor = 
	{
		"Tetrix OmniBot", "TETRIX Mantis", "TETRIX Ranger", "VEX Clawbot", "MATRIX Rover"
	};

	const float scale = 2;

	const float thresholdSize = 0.4f;

	void Awake()
	{
		// The robot name must match an entry exactly.
		if(resizeFor.Contains(RobotInfo.current.name))
			this.Resize();
	}

	void Resize()
	{
		Debug.Log("Rescaling level");
		// Only direct children are scaled. Cameras get a larger orthographic size, and other
		// children have their world position and local scale multiplied, so a scale of 2
		// places a child at (1,0,3) at (2,0,6).
		foreach(Transform t in this.transform)
		{
			if(t.camera)
			{
				t.camera.orthographicSize *= scale;
			}
			else
			{
				t.position *= scale;
				t.localScale *= scale;
			}
		}
	}
}
