/*
 * Chooses among over-the-shoulder, plan, custom orbit and driver cameras, and draws toggles, a
 * sensor-view toggle and tooltips for them. Awake subscribes to ChallengeManager.RobotLoaded, so
 * each new robot becomes the target of the MouseOrbitImproved and FollowBack components and takes
 * offsets from RobotInfo's level settings. Update recomputes those offsets from the robot's bounds
 * each frame and enables the camera and controller that match currentCamera. OnGUI changes
 * currentCamera from the toggles or number keys, and Update applies the change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The SwitchCamera provides a simple UI and implements a switching between multiple cameras
/// The ouput can be seen at the bottom of the screen
/// </summary>
[RequireComponent(typeof(MouseOrbitImproved))]
[RequireComponent(typeof(FollowBack))]
public class SwitchCamera : MonoBehaviour
{
	/// <summary>
	/// The enumeration which specifies the current camera
	/// </summary>
	public enum eCamera {OverTheShoulder, PlanView, CustomView, DriverView}
	/// <summary>
	/// The current active camera
	/// </summary>
	public eCamera currentCamera;
	/// <summary>
	/// The static camera
	/// </summary>
	public Camera StaticCamera;
	/// <summary>
	/// The moving camera
	/// </summary>
	public Camera MovingCamera;
	/// <summary>
	/// The Driver camera
	/// </summary>
	public Camera DriverCamera;
	/// <summary>
	/// The <see cref="MouseOrbitImproved"/> component
	/// </summary>
	MouseOrbitImproved MouseOrbitScript;
	/// <summary>
	/// The <see cref="FollowBack"/> component
	/// </summary>
	FollowBack FollowBackScript;
	/// <summary>
	/// Set by OnRobotLoad; while it is null, Update uses a zero center.
	/// </summary>
	RobotControl robot;
	
	/// <summary>
	/// The gui rect
	/// </summary>
	public Rect rect;
	/// <summary>
	/// if true the GUI will be rendered horizonally
	/// </summary>
	public bool horizontal;
    /// <summary>
    /// Drawn after GUILayout.EndArea, so this rect is in screen coordinates, not inside rect.
    /// </summary>
    public Rect sensorButtonRect;
    public GUIStyle camera1;
    public GUIStyle camera2;
    public GUIStyle camera3;
    public GUIStyle camera4;
    public GUIStyle sensorViz;
    /// <summary>
    /// Chosen in OnGUI by the tooltip key string attached to each toggle.
    /// </summary>
    public Texture2D tooltipCam1;
    public Texture2D tooltipCam2;
    public Texture2D tooltipCam3;
    public Texture2D tooltipCam4;
    public Texture2D tooltipSensorViz;
    /// <summary>
    /// Taken from RobotInfo level settings; Update adds the robot's vertical center to them.
    /// </summary>
    Vector3 cameraOffset;
    Vector3 lookOffset;

	/// <summary>
	/// Ends by calling Update once, so camera and controller states match currentCamera before the
	/// first frame.
	/// </summary>
	void Awake()
	{
		MouseOrbitScript = GetComponent<MouseOrbitImproved> ();
		FollowBackScript = GetComponent<FollowBack> ();

        ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        if (challengeManager == null)
        {
            Debug.LogError("Could not find ChallengeManager in SwitchCamera.cs!");
        }
        else
        {
            challengeManager.RobotLoaded += OnRobotLoad;
            // Handles a robot that loaded before this subscribed, so neither order of startup
            // misses it.
            if (challengeManager.currentRobot) OnRobotLoad(challengeManager.currentRobot.transform);
        }

        // initialize everything
        Update();
    }

    /// <summary>
    /// Runs for every robot ChallengeManager reports, including replacements after a reset, so
    /// targets and offsets always follow the newest robot before FollowBack.ResetPosition is
    /// called.
    /// </summary>
    void OnRobotLoad(Transform robot)
    {
        this.robot = robot.GetComponent<RobotControl>();

        MouseOrbitScript.Target = robot;
        FollowBackScript.Target = robot;

        SetCameraOffsets((Vector3)RobotInfo.current.levelsettings.camera.cameraoffset,
                         (Vector3)RobotInfo.current.levelsettings.camera.lookoffset);

        FollowBackScript.ResetPosition();
    }

    public void SetCameraOffsets(Vector3 cameraOffset, Vector3 lookOffset)
    {
        this.cameraOffset = cameraOffset;
        this.lookOffset = lookOffset;
    }

    /// <summary>
    /// Enables / disables the components of the different cameras regarding the current camera.
    /// </summary>
    void Update()
    {
        // Bounds center relative to the pivot in robot-local axes, with x and z cleared so only
        // height shifts the offsets. A center 0.1 above and 0.05 ahead of the pivot on an upright
        // robot gives (0, 0.1, 0).
        Vector3 localCenter = Vector3.zero;
        if (robot != null)
        {
            localCenter = robot.transform.InverseTransformDirection(robot.CalculateBounds().center - robot.transform.position);
            localCenter.x = 0;
            localCenter.z = 0;
        }

        FollowBackScript.DesiredOffset = localCenter + cameraOffset;
        FollowBackScript.LookAtOffset = localCenter + lookOffset;
        MouseOrbitScript.LookAtOffset = localCenter + lookOffset;

        // MovingCamera is used without a null check; StaticCamera and DriverCamera are optional
        // and checked.
        switch (currentCamera)
        {
            // OverTheShoulder and CustomView share MovingCamera and differ only in which
            // controller drives it, FollowBack here and MouseOrbitImproved for CustomView.
            case eCamera.OverTheShoulder:
                MovingCamera.enabled = true;
                if (StaticCamera)
                {
                    StaticCamera.enabled = false;
                }
                if (DriverCamera)
                {
                    DriverCamera.enabled = false;
                }
                MouseOrbitScript.enabled = false;
                FollowBackScript.enabled = true;
                break;
            case eCamera.PlanView:
                if (StaticCamera)
                {
                    MovingCamera.enabled = false;
                    StaticCamera.enabled = true;
                    if (DriverCamera)
                    {
                        DriverCamera.enabled = false;
                    }
                    MouseOrbitScript.enabled = false;
                    FollowBackScript.enabled = false;
                }
                else
                {
                    // The fallback takes effect on the next Update, since this pass has already
                    // chosen its case.
                    currentCamera = eCamera.OverTheShoulder;
                }
                break;
            case eCamera.CustomView:
                MovingCamera.enabled = true;
                if (StaticCamera)
                {
                    StaticCamera.enabled = false;
                }
                if (DriverCamera)
                {
                    DriverCamera.enabled = false;
                }
                MouseOrbitScript.enabled = true;
                FollowBackScript.enabled = false;
                break;
            case eCamera.DriverView:
                if (DriverCamera)
                {
                    MovingCamera.enabled = false;
                    if (StaticCamera)
                    {
                        StaticCamera.enabled = false;
                    }
                    DriverCamera.enabled = true;
                    MouseOrbitScript.enabled = false;
                    FollowBackScript.enabled = false;
                }
                else
                {
                    currentCamera = eCamera.OverTheShoulder;
                }
                break;
        }
    }

    /// <summary>
    /// Build the GUI and depending on the choose of the user the current camera will be selected
    /// </summary>
	void OnGUI()
	{
        // Lists the drawn toggles in order, so the number keys select by position. Without a
        // StaticCamera, key 2 selects CustomView and key 3 selects DriverView.
        List<eCamera> buttonEnums = new List<eCamera>();

		GUILayout.BeginArea (rect);
		if (horizontal)
		{
			GUILayout.BeginHorizontal ();
		}
		// The toggle returns true while its camera is current, so reassigning is harmless.
		// Clicking another toggle returns true for that one instead.
		if(GUILayout.Toggle (currentCamera == eCamera.OverTheShoulder, new GUIContent(string.Empty, "ttCam1"), camera1))
		{
			currentCamera = eCamera.OverTheShoulder;
		}
        buttonEnums.Add(eCamera.OverTheShoulder);
        if (StaticCamera)
        {
            if (GUILayout.Toggle(currentCamera == eCamera.PlanView, new GUIContent(string.Empty, "ttCam2"), camera2))
            {
                currentCamera = eCamera.PlanView;
            }
            buttonEnums.Add(eCamera.PlanView);
        }
        if (GUILayout.Toggle(currentCamera == eCamera.CustomView, new GUIContent(string.Empty, "ttCam3"), camera3))
        {
            currentCamera = eCamera.CustomView;
        }
        buttonEnums.Add(eCamera.CustomView);
		if (DriverCamera)
		{
			if(GUILayout.Toggle (currentCamera == eCamera.DriverView, new GUIContent(string.Empty, "ttCam4"), camera4)){
				currentCamera = eCamera.DriverView;
			}
            buttonEnums.Add(eCamera.DriverView);
        }
		
		if (horizontal)
		{
			GUILayout.EndHorizontal ();
		}
		GUILayout.EndArea ();
        // Shows whether the SensorViz component on this object is enabled and switches it
        // directly.
        GetComponent<SensorViz>().enabled = GUI.Toggle(sensorButtonRect, GetComponent<SensorViz>().enabled, new GUIContent(string.Empty, "ttSensorViz"), sensorViz);


        // Alpha1 to Alpha4 have consecutive key codes, so Alpha1 maps to index 0. KeyCode.None and
        // unrelated keys fall outside the range and are ignored.
        int buttonKey = (int)Event.current.keyCode - (int)KeyCode.Alpha1;

        if(buttonKey >= 0 && buttonKey < buttonEnums.Count)
        {
            currentCamera = buttonEnums[buttonKey];
        }

        // GUI.tooltip holds the tooltip key of the control under the mouse, as set by the
        // GUIContent above.
        Texture2D tooltip = null;

        switch (GUI.tooltip)
        {
            case "ttCam1":
                tooltip = tooltipCam1;
                break;
            case "ttCam2":
                tooltip = tooltipCam2;
                break;
            case "ttCam3":
                tooltip = tooltipCam3;
                break;
            case "ttCam4":
                tooltip = tooltipCam4;
                break;
            case "ttSensorViz":
                tooltip = tooltipSensorViz;
                break;
        }

        if (tooltip != null)
        {
            //position tooltip near mouse but don't let it go off screen
            float y, x;
            // Centered vertically on the mouse unless the lower half would pass the bottom edge.
            // For a 100-pixel tooltip with mouse y at 700 on a 720-pixel screen, 750 is over 720,
            // so y becomes 620.
            if (Event.current.mousePosition.y + (tooltip.height / 2) > Screen.height) { y = Screen.height - tooltip.height; } else { y = Event.current.mousePosition.y - (tooltip.height / 2); }
            // Placed 50 pixels right of the mouse, or fully to its left with the same 50-pixel gap
            // if it would pass the right edge.
            if (Event.current.mousePosition.x + 50 + tooltip.width > Screen.width) { x = Event.current.mousePosition.x - tooltip.width - 50; } else { x = Event.current.mousePosition.x + 50; }
            GUI.Label(new Rect(x, y, tooltip.width, tooltip.height), tooltip, "");
        }

		
	}

}
