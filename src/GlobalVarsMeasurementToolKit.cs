/// <summary>
/// Keeps the measurement toolkit's state between levels.
/// </summary>
public static class GlobalVarsMeasurementToolKit
{
	public static bool _IsON = false;
}
