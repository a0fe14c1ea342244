/*
 * Switches among four camera modes by enabling cameras and the FollowBack and MouseOrbitImproved
 * scripts, and draws the buttons, number-key shortcuts, sensor-view toggle and picture tooltips
 * used to choose them. When the ChallengeManager reports a robot, both scripts take it as their
 * target, and the offsets come from the current level's camera settings. Each Update recomputes
 * the robot's centre height, passes it plus those offsets to both scripts, then applies the chosen
 * mode. A mode whose optional camera is unassigned falls back to OverTheShoulder.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(FollowBack))]
[RequireComponent(typeof(MouseOrbitImproved))]
public class FollowBackSwitchCam : MonoBehaviour
{
	/// <summary>
	/// The declaration order is not the key order; number keys follow the buttons actually drawn in
	/// OnGUI.
	/// </summary>
	public enum eCamera
	{
		OverTheShoulder,
		PlanView,
		CustomView,
		DriverView,
	}
	
	public FollowBackSwitchCam.eCamera currentCamera;
	public Camera StaticCamera;
	public Camera MovingCamera;
	public Camera DriverCamera;
	
	private MouseOrbitImproved MouseOrbitScript;
	private FollowBack FollowBackScript;
	private RobotControl robot;
	
    public Rect rect;
	public bool horizontal;
	public Rect sensorButtonRect;
	
	public GUIStyle camera1;
	public GUIStyle camera2;
	public GUIStyle camera3;
	public GUIStyle camera4;
	public GUIStyle sensorViz;
	
	public Texture2D tooltipCam1;
	public Texture2D tooltipCam2;
	public Texture2D tooltipCam3;
	public Texture2D tooltipCam4;
	public Texture2D tooltipSensorViz;
	
	/// <summary>
	/// These are set from level settings in OnRobotLoad and stay zero until a robot loads.
	/// </summary>
	private Vector3 cameraOffset;
	private Vector3 lookOffset;
		
	void Awake()
	{
		MouseOrbitScript = GetComponent<MouseOrbitImproved>();
		FollowBackScript = GetComponent<FollowBack>();
		
		ChallengeManager cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		if(cm == null)
			Debug.LogError("Could not find ChallengeManager in SwitchCamera.cs!");
		else
		{
			cm.RobotLoaded += OnRobotLoad;
			if(cm.currentRobot)
				OnRobotLoad(cm.currentRobot.transform);	
		}
		
		 // Calling Update here makes the camera and script states match currentCamera as soon as
		 // Awake runs.
		 Update();
	}
	
	void OnRobotLoad(Transform robot)
	{
		this.robot = robot.GetComponent<RobotControl>();
		
		MouseOrbitScript.Target = robot;
		FollowBackScript.Target = robot;

		// SetCameraOffsets only stores the casted values, and the next Update passes them on to
		// both scripts.
		SetCameraOffsets((Vector3)RobotInfo.current.levelsettings.camera.cameraoffset, (Vector3)RobotInfo.current.levelsettings.camera.lookoffset);
	
		// This snaps to the new target at once, but ResetPosition does nothing while FollowBack is
		// disabled.
		FollowBackScript.ResetPosition();
	}
	
	public void SetCameraOffsets(Vector3 cameraOffset, Vector3 lookOffset)
	{
		this.cameraOffset = cameraOffset;
		this.lookOffset = lookOffset;
	}
	
	void Update() 
	{
		Vector3 localRobotCenter = Vector3.zero;
		if(robot != null)
		{		
			// This is the bounds centre relative to the robot's pivot, expressed in robot-local
			// axes.
			localRobotCenter = robot.transform.InverseTransformDirection( robot.CalculateBounds().center - robot.transform.position);
		
			// Only the local height is kept, so offsets rise with taller robots without shifting
			// sideways or forward; for example, a centre 0.3 above the pivot adds (0, 0.3, 0).
			localRobotCenter.x = localRobotCenter.z = 0;
		}
		
		FollowBackScript.DesiredOffset = localRobotCenter + cameraOffset;
		FollowBackScript.LookAtOffset = localRobotCenter + lookOffset;
		
		MouseOrbitScript.LookAtOffset = localRobotCenter + lookOffset;
		
		switch (currentCamera)
		{
		case FollowBackSwitchCam.eCamera.OverTheShoulder:

			// MovingCamera is used without a null check, while StaticCamera and DriverCamera may
			// be unassigned.
			MovingCamera.enabled = true;
			if(StaticCamera) StaticCamera.enabled = false;
			if(DriverCamera) DriverCamera.enabled = false;
			
			MouseOrbitScript.enabled = false;
			FollowBackScript.enabled = true;
			
			break;
		case FollowBackSwitchCam.eCamera.PlanView:
			// Without a static camera the mode reverts, and the OverTheShoulder setup is applied
			// on the next Update.
			if(!StaticCamera)
				currentCamera = eCamera.OverTheShoulder;
			else
			{
				MovingCamera.enabled = false;
				StaticCamera.enabled = true;
				if(DriverCamera) DriverCamera.enabled = false;
				
				MouseOrbitScript.enabled = false;
				FollowBackScript.enabled = false;
			}
			break;
		case FollowBackSwitchCam.eCamera.CustomView:

			MovingCamera.enabled = true;
			if(StaticCamera) StaticCamera.enabled = false;
			if(DriverCamera) DriverCamera.enabled = false;
	
			MouseOrbitScript.enabled = true;
			FollowBackScript.enabled = false;
			
			break;
		case FollowBackSwitchCam.eCamera.DriverView:
			if(!DriverCamera)
				currentCamera = eCamera.OverTheShoulder;
			else
			{
				MovingCamera.enabled = false;
				if(StaticCamera) StaticCamera.enabled = false;
				DriverCamera.enabled = true;
				
				MouseOrbitScript.enabled = false;
				FollowBackScript.enabled = false;
			}
			break;
		}
	}
	
	void OnGUI()
	{
		// buttonEnums lists buttons in the order drawn, leaving out missing cameras, so number keys
		// match the visible buttons.
		List<eCamera> buttonEnums = new List<eCamera>();
		
		GUILayout.BeginArea(rect);
			
		if(horizontal)
			GUILayout.BeginHorizontal();
		
		// Clicking another mode's toggle selects it, while clicking the current one returns false
		// and leaves the mode unchanged.
		if(GUILayout.Toggle(currentCamera == eCamera.OverTheShoulder, new GUIContent(string.Empty, "ttCam1"), camera1))
			currentCamera = eCamera.OverTheShoulder;
		buttonEnums.Add(eCamera.OverTheShoulder);
		
		if(StaticCamera)
		{
			if(GUILayout.Toggle(currentCamera == eCamera.PlanView, new GUIContent(string.Empty, "ttCam2"), camera2))
				currentCamera = eCamera.PlanView;
			buttonEnums.Add(eCamera.PlanView);
		}
		
		if(GUILayout.Toggle(currentCamera == eCamera.CustomView, new GUIContent(string.Empty, "ttCam3"), camera3))
			currentCamera = eCamera.CustomView;
		buttonEnums.Add(eCamera.CustomView);
		
		if(DriverCamera)
		{
			if(GUILayout.Toggle(currentCamera == eCamera.DriverView, new GUIContent(string.Empty, "ttCam4"), camera4))
				currentCamera = eCamera.DriverView;
			buttonEnums.Add(eCamera.DriverView);
		}
		
		if(horizontal)
			GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
		
		SensorViz sv = GetComponent<SensorViz>();
		// This needs a SensorViz on this object, and the toggle enables or disables that component
		// directly.
		sv.enabled = GUI.Toggle(sensorButtonRect, sv.enabled, new GUIContent(string.Empty, "ttSensorViz"), sensorViz);
		
		// Keys 1,2,3... map to list entries 0,1,2...; other keys are out of range.
		int buttonKey = (int)Event.current.keyCode - (int)KeyCode.Alpha1;
		// On events without a key, keyCode is None, so buttonKey is negative and ignored; with no
		// static camera, key 2 selects CustomView.
		if(buttonKey >= 0 && buttonKey < buttonEnums.Count)
		{
			currentCamera = buttonEnums[buttonKey];
		}
		
		Texture2D tooltip = null;
		// GUI.tooltip holds the tooltip string of the control under the mouse, set through the
		// GUIContent tooltips above.
		switch(GUI.tooltip)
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
		
		if(tooltip != null)
		{
			float y;
			// The tooltip is centred vertically on the mouse but pushed up to the bottom edge if
			// it would overflow; for example, height 100 at mouse y 700 on a 720 screen goes to
			// 620.
			if(Event.current.mousePosition.y + tooltip.height/2 > Screen.height)
				y = Screen.height - tooltip.height;
			else
				y = Event.current.mousePosition.y - tooltip.height/2;
			
			float x;
			// It sits 50 pixels right of the mouse, or flips to 50 pixels left when it would pass
			// the right edge.
			if(Event.current.mousePosition.x + 50 + tooltip.width > Screen.width)
				x = Event.current.mousePosition.x - tooltip.width - 50;
			else
				x = Event.current.mousePosition.x + 50;
			
			// It is drawn after the buttons so that it appears on top of them.
			GUI.Label(new Rect(x, y, tooltip.width, tooltip.height), tooltip, string.Empty);
		}
	}
}
