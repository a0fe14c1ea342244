using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Raises GoalScored when a cube of this goal's colour enters its trigger and MinusGoal when one
/// leaves it.
/// </summary>
public class ColorGoal : MonoBehaviour
{
	public bool red;
	public bool blue;
	public bool green;
	string goalColor;
	
	bool once;
	public event Action<ColorGoal> GoalScored;
	public event Action<ColorGoal> MinusGoal;

	// Use this for initialization
	void Awake ()
	{
		// Pick color depending on which is assigned to script
		if(red)
		{
			goalColor = "cube_redIQ";
		}
		else if(blue)
		{
			goalColor = "cube_blueIQ";
		}
		else if(green)
		{
			goalColor = "cube_greenIQ";
		}
	}
	
	void OnTriggerEnter(Collider c){
		// Matching is by substring of the collider's name, so cubes must be named to contain the
		// goal string.
		if(c.name.Contains(goalColor) && GoalScored != null)
		{
			GoalScored(this);
			once = true;
		}
	}
	
	void OnTriggerExit(Collider c){
		if(c.name.Contains(goalColor) && MinusGoal != null)
		{
			MinusGoal(this);
		}
	}
}
