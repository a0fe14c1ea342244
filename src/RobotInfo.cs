using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A robot the lessons can use: the model it loads and its camera offsets.
/// </summary>
[XmlType("robot")]
public class RobotInfo : NamedEntity
{
	public static RobotInfo current;
	public static NamedList<RobotInfo> List = ProductInfo.Read<NamedList<RobotInfo>>("Tables/robots", "robots");

	[XmlAttribute]
	public string name { get; set; }

	public ResourceModel model;
	public RobotLevelSettings levelsettings = new RobotLevelSettings();
}

public class RobotLevelSettings
{
	public RobotCameraSettings camera = new RobotCameraSettings();
}

public class RobotCameraSettings
{
	public SerializableVector3 cameraoffset = new SerializableVector3();
	public SerializableVector3 lookoffset = new SerializableVector3();
}

public class SerializableVector3
{
	[XmlAttribute]
	public float x, y, z;

	public static explicit operator Vector3(SerializableVector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}
}

public interface IModel
{
	GameObject Load();
}

/// <summary>
/// A model kept as a prefab under Resources.
/// </summary>
public class ResourceModel : IModel
{
	[XmlAttribute]
	public string path;

	public GameObject Load()
	{
		return Resources.Load<GameObject>(path);
	}
}
