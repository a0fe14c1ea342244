using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The measurement toolkit: it lays waypoints where the field is clicked, measures the tapes
/// between them (USER) and from the last waypoint to each tracked goal (GOAL), and shows their
/// lengths. It is kept across level loads.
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
		public Vector3 from, to;
	}

	public List<GameObject> GoalsToTrack = new List<GameObject>();
	public int RVWOTerrainLayerIndex;
	public List<Vector3> wayPoints = new List<Vector3>();

	WPMode mode = WPMode.NONE;
	WPMode prevMode = WPMode.NONE;
	bool isOn;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// In MULTIPLE mode a left click lays a waypoint where the mouse's ray meets the terrain layer;
	/// a click on the toolkit's window lays none.
	/// </summary>
	void Update()
	{
		if (!isOn || mode != WPMode.MULTIPLE || !Input.GetMouseButtonDown(0))
			return;
		Camera view = Camera.main;
		ToolKitGUI window = FindObjectOfType<ToolKitGUI>();
		RaycastHit hit;
		if (view && !(window && window.MouseOver())
			&& Physics.Raycast(view.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << RVWOTerrainLayerIndex))
			wayPoints.Add(hit.point);
	}

	/// <summary>
	/// Each tape's length, in the field's units, is labelled at its middle.
	/// </summary>
	void OnGUI()
	{
		Camera view = Camera.main;
		if (!view)
			return;
		foreach (Tape tape in Tapes())
		{
			Vector3 middle = view.WorldToScreenPoint((tape.from + tape.to) / 2);
			if (middle.z > 0)
				GUI.Label(new Rect(middle.x - 30, Screen.height - middle.y - 10, 60, 20), tape.length.ToString("F2"));
		}
	}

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
			yield return Measure(TapeType.USER, wayPoints[i - 1], wayPoints[i]);
		if (wayPoints.Count == 0)
			yield break;
		foreach (GameObject goal in GoalsToTrack.Where(g => g != null))
			yield return Measure(TapeType.GOAL, wayPoints[wayPoints.Count - 1], goal.transform.position);
	}

	static Tape Measure(TapeType type, Vector3 from, Vector3 to)
	{
		return new Tape { type = type, length = Measurements.Distance3D(from, to), from = from, to = to };
	}
}
