using UnityEngine;

/// <summary>
/// A motor on the robot, driven by the emulator.
/// </summary>
public class RobotMotor : MonoBehaviour
{
}
