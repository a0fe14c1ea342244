using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The measurement toolkit: it keeps the waypoints laid on the field and measures the tapes
/// between them (USER) and from the last waypoint to each tracked goal (GOAL).
/// </summary>
public class Toolkit : MonoBehaviour
{
	public enum WPMode
	{
		NONE,
		SINGLE,
		MULTIPLE
	}

	public struct Tape
	{
		public TapeType type;
		public float length;
	}

	public List<GameObject> GoalsToTrack = new List<GameObject>();
	public int RVWOTerrainLayerIndex;
	public List<Vector3> wayPoints = new List<Vector3>();

	WPMode mode = WPMode.NONE;
	WPMode prevMode = WPMode.NONE;
	bool isOn;

	public void TurnONOFF(bool on)
	{
		isOn = on;
		GlobalVarsMeasurementToolKit._IsON = on;
		if (!on)
		{
			ClearWayPoints();
			SetWPModeNone();
		}
	}

	/// <summary>
	/// The robot's position becomes the first waypoint.
	/// </summary>
	public void FindRobotForStartingWayPoint()
	{
		RobotControl robot = FindObjectOfType(typeof(RobotControl)) as RobotControl;
		if (robot != null)
		{
			wayPoints.Clear();
			wayPoints.Add(robot.transform.position);
		}
	}

	public WPMode GetMode()
	{
		return mode;
	}

	public WPMode GetPrevMode()
	{
		return prevMode;
	}

	public void SetWPModeNone()
	{
		SetMode(WPMode.NONE);
	}

	public void SetMultipleWPMode()
	{
		SetMode(WPMode.MULTIPLE);
	}

	void SetMode(WPMode next)
	{
		prevMode = mode;
		mode = next;
	}

	public void ClearWayPoints()
	{
		wayPoints.Clear();
	}

	public int getUSERTapeCount()
	{
		return Tapes().Count(t => t.type == TapeType.USER);
	}

	/// <summary>
	/// The tapes while the toolkit is on.
	/// </summary>
	public IEnumerable<Tape> Tapes()
	{
		if (!isOn)
			yield break;
		for (int i = 1; i < wayPoints.Count; i++)
			yield return new Tape { type = TapeType.USER, length = Measurements.Distance3D(wayPoints[i - 1], wayPoints[i]) };
		if (wayPoints.Count == 0)
			yield break;
		foreach (GameObject goal in GoalsToTrack.Where(g => g != null))
			yield return new Tape { type = TapeType.GOAL, length = Measurements.Distance3D(wayPoints[wayPoints.Count - 1], goal.transform.position) };
	}
}
