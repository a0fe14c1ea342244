using UnityEngine;

/// <summary>
/// Shows what the robot's sensors see while enabled.
/// </summary>
public class SensorViz : MonoBehaviour
{
}
