using UnityEngine;

/// <summary>
/// A sensor on the robot, read by the emulator.
/// </summary>
public class RobotSensor : MonoBehaviour
{
}
