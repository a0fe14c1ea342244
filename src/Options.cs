/// <summary>
/// The player's settings.
/// </summary>
public static class Options
{
	/// <summary>
	/// 0 is the lowest graphics quality.
	/// </summary>
	public static int graphicsQualityLevel = 2;
}
