using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A lesson: its scene and the start points the robot may be placed at.
/// </summary>
public class LevelInfo : NamedEntity
{
	public static LevelInfo current;
	public static StartingPoint currentStartingPoint;

	[XmlAttribute]
	public string name { get; set; }

	public SceneRef scene;

	[XmlElement("startpoint")]
	public StartingPoint[] startpoints = new StartingPoint[0];

	/// <summary>
	/// Names the scene object the robot starts on.
	/// </summary>
	public class StartingPoint : NamedEntity
	{
		[XmlAttribute]
		public string name { get; set; }
	}
}

public class SceneRef
{
	[XmlAttribute]
	public string name;

	public void Load()
	{
		Application.LoadLevel(name);
	}
}
