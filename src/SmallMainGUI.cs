using UnityEngine;


/// <summary>
/// Small version of the main gui for small (mobile) devices.
/// </summary>
[RequireComponent(typeof(ChallengeManager))]
public class SmallMainGUI : MonoBehaviour
{
    /// <summary>
    /// Bounds for all GUI components.
    /// </summary>
    public Rect rect;
	/// <summary>
	/// Display bar horizontally?
	/// </summary>
	public bool horizontal;
    /// <summary>
    /// Play button style.
    /// </summary>
    public GUIStyle btnPlayStyle;
    /// <summary>
    /// Pause button style.
    /// </summary>
    public GUIStyle btnPauseStyle;
    /// <summary>
    /// Restart button style.
    /// </summary>
    public GUIStyle btnRestartStyle;
    /// <summary>
    /// Menu style.
    /// </summary>
    public GUIStyle btnMenuStyle;
	
	/// <summary>
	/// Tooltip for play.
	/// </summary>
	public Texture2D 	tooltipPlay;
	
	/// <summary>
	/// Tooltip for pause.
	/// </summary>
	public Texture2D 	tooltipPause;
	/// <summary>
	/// Tooltip for restart.
	/// </summary>
	public Texture2D 	tooltipRestart;
	/// <summary>
	/// Tooltip for power.
	/// </summary>
	public Texture2D 	tooltipMenu;

    /// <summary>
    /// Challenge manager we are displaying interface for.
    /// </summary>
    private ChallengeManager challengemanager;

	// Use this for initialization
	void Start ()
	{
        // RequireComponent makes sure a ChallengeManager exists on this object.
        challengemanager = GetComponent<ChallengeManager>();
	}
	
	void OnGUI()
	{
		GUILayout.BeginArea(rect);
		
		// Begin and End use the same flag, so the layout groups always pair.
		if (horizontal == true)
		GUILayout.BeginHorizontal();
		
		//User can play/pause, restart, or return to menu.
		if (RobotCControl.state == TEmulatorState.esRunning)
        {
	        // The tooltip text only carries an id; the switch below maps it to a texture.
	        if (GUILayout.Button(new GUIContent(string.Empty, "ttPause"), btnPauseStyle))
					RobotCControl.PauseProgram();
        }
        else
        {
	        // The button is drawn first so it always shows; the robot's IsActive only gates the
	        // click.
	        if (GUILayout.Button(new GUIContent(string.Empty, "ttPlay"), btnPlayStyle) && 
				challengemanager.currentRobot.GetComponent<RobotControl>().IsActive)
				RobotCControl.StartProgram();
        }

	        if (GUILayout.Button(new GUIContent(string.Empty, "ttRestart"), btnRestartStyle))
	            challengemanager.RestartChallenge();
	
	        if (GUILayout.Button(new GUIContent(string.Empty, "ttMenu"), btnMenuStyle))
	            challengemanager.ExitToMenu();
		
		if (horizontal == true)
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
		
		Texture2D tooltip = null;
		
		// GUI.tooltip holds the id of the control under the cursor, or an empty string, which
		// picks no texture.
		switch(GUI.tooltip)
		{
		case "ttPlay": 			tooltip = tooltipPlay; 		break;
		case "ttPause": 		tooltip = tooltipPause; 	break;
		case "ttRestart":	 	tooltip = tooltipRestart; 	break;
		case "ttMenu":			tooltip = tooltipMenu; 		break;
		}
		
		
		
		if (tooltip != null)
		{
			float y;
			float x;
			// Centred on the cursor unless it would pass the bottom; e.g. height 600, tooltip 100,
			// mouse y 570 gives y = 500.
			if (Event.current.mousePosition.y + tooltip.height / 2 > Screen.height)
			{
				y = Screen.height - tooltip.height;
			}
			else
			{
				y = Event.current.mousePosition.y - tooltip.height / 2;
			}
			
			//check to see if tooltip can fit on right side of cursor
			if (Event.current.mousePosition.x + 50 + tooltip.width > Screen.width)
			{
				//if it doesn't fit on the right, force the x to the left side
				x = Event.current.mousePosition.x - tooltip.width - 50;
			}
			else
			{
				//otherwise just put it on the right side
				x = Event.current.mousePosition.x + 50;
			}
			GUI.Label(new Rect(x, y, tooltip.width, tooltip.height), tooltip, string.Empty);
		}
	}
}
