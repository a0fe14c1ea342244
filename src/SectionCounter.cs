using System;
using UnityEngine;

/**
 * Raises SectorCrossed when something enters the trigger of a section.
 */
public class SectionCounter : MonoBehaviour 
{
	/// <summary>
	/// Fires for any collider entering, not only the robot.
	/// </summary>
	public event Action<SectionCounter> SectorCrossed;
	
	void OnTriggerEnter(Collider c) 
	{
		if (SectorCrossed != null)
			SectorCrossed(this);
	}
}
