using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A product's table: its menu level and its lessons, read from a text asset under Resources.
/// </summary>
public class ProductInfo : NamedEntity
{
	public static ProductInfo current;

	[XmlAttribute]
	public string name { get; set; }

	[XmlAttribute]
	public string menuLevel;

	[XmlElement("level")]
	public NamedList<LevelInfo> levels = new NamedList<LevelInfo>();

	public static ProductInfo ReadFromResource(string path)
	{
		return Read<ProductInfo>(path, "ProductInfo");
	}

	/// <summary>
	/// Reads a table from the XML text asset at path; null when the asset is missing.
	/// </summary>
	public static T Read<T>(string path, string root)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			return default(T);
		}
		XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(root));
		return (T)serializer.Deserialize(new StringReader(asset.text));
	}
}
