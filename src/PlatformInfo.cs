/// <summary>
/// A robot platform. Unless one is chosen, the current one is the emulator's.
/// </summary>
public class PlatformInfo : NamedEntity
{
	public static NamedList<PlatformInfo> List = new NamedList<PlatformInfo>
	{
		new PlatformInfo("VEXIQ", TPlatformType.VEX_IQ),
		new PlatformInfo("NXT", TPlatformType.NXT_ONLY),
		new PlatformInfo("EV3", TPlatformType.EV3),
	};

	static PlatformInfo chosen;

	public static PlatformInfo current
	{
		get { return chosen ?? List.Find(p => p.id == BinderData.PlatformType) ?? new PlatformInfo(BinderData.PlatformType.ToString(), BinderData.PlatformType); }
		set { chosen = value; }
	}

	public string name { get; private set; }
	public TPlatformType id { get; private set; }

	PlatformInfo(string name, TPlatformType id)
	{
		this.name = name;
		this.id = id;
	}
}
