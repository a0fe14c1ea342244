/*
 * Maps the robot's touch LED colour to a colour name that other scripts read through SendColor.
 * Awake builds the lookup and binds to the robot, through the RobotLoaded event or at once if the
 * ChallengeManager already has a robot. Update then reads the LED material's colour each frame and
 * stores the matching name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LEDCurrentColor : MonoBehaviour
{
    private ChallengeManager mc;
    private RGB_LED touchLED;
    private Transform robot;
    private string incomingColor;
    private string sendColor;

    /// <summary>
    /// Keys are Color.ToString() text with three decimals, so a lookup matches only when the LED
    /// colour prints to exactly one of these strings.
    /// </summary>
    private Dictionary<string, string> colorValue = new Dictionary<string, string>();
    void Awake()
    {
        colorValue.Add("RGBA(0.875, 0.375, 0.626, 1.000)", "redViolet");
        colorValue.Add("RGBA(0.875, 0.375, 0.375, 1.000)", "red");
        colorValue.Add("RGBA(0.875, 0.587, 0.375, 1.000)", "darkOrange");
        colorValue.Add("RGBA(0.875, 0.712, 0.375, 1.000)", "orange");
        colorValue.Add("RGBA(0.875, 0.800, 0.375, 1.000)", "darkYellow");
        colorValue.Add("RGBA(0.875, 0.875, 0.375, 1.000)", "yellow");
        colorValue.Add("RGBA(0.626, 0.875, 0.375, 1.000)", "limeGreen");
        colorValue.Add("RGBA(0.375, 0.875, 0.375, 1.000)", "green");
        colorValue.Add("RGBA(0.375, 0.875, 0.750, 1.000)", "blueGreen");
        colorValue.Add("RGBA(0.375, 0.650, 0.875, 1.000)", "blue");
        colorValue.Add("RGBA(0.375, 0.375, 0.875, 1.000)", "darkBlue");
        colorValue.Add("RGBA(0.875, 0.375, 0.875, 1.000)", "violet");
        colorValue.Add("RGBA(0.375, 0.375, 0.375, 1.000)", "none");

        // Subscribe to the robot loaded event.
        ChallengeManager cm = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        if (cm != null)
        {
            cm.RobotLoaded += OnRobotLoad;
            // In case the robot was loaded before.
            if (cm.currentRobot)
                OnRobotLoad(cm.currentRobot.transform);
        }
    }

    void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
        
        // Takes the first RGB_LED among the robot's children; if there is none, touchLED stays
        // null and Update returns early.
        touchLED = robot.GetComponentInChildren<RGB_LED>();
    }

    void Update()
    {
        // Nothing to read until OnRobotLoad has found the RGB_LED.
        if (touchLED == null)
            return;
        incomingColor = touchLED.ledRenderer.material.color.ToString();
        if (colorValue.ContainsKey(incomingColor))
        {
            sendColor = colorValue[incomingColor];
        }
        else
        {
            // This text equals no colour name, so any comparison against a name fails.
            sendColor = "Color not found in Dictionary";
        }
    }

    /// <summary>
    /// Returns null until Update has run with an LED found.
    /// </summary>
    public string SendColor()
    {
        return sendColor;
    }

}
