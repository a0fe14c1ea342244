using UnityEngine;

public class ChallengeManager : MonoBehaviour
{
	/// <summary>
	/// Counts only the time spent while the emulator is running.
	/// </summary>
	private float timer; // The timer specifies how much time already passed
	private float pausedTime; // If the challenge was paused this will specify when the challenge was paused
	private bool failedChallenge, completedChallenge; // Specifies if we failed/won a challenge
	private bool showCompletedPopup, showFailedPopup, showCheckpointPopup, showNotFinishedPopup; // If these are true will show their respetive popup
	private string failMessage = string.Empty; // When challenge is failed a message will appear to say the reason. This string is set in BinderData.cs
	private bool showNoRobotCPopup;

	// The graphical elements of the windows will be saved in guistyle objects
	public GUIStyle successWindowStyle, failWindowStyle, textStyle,
		continueButtonStyle,
		exitButtonStyle,
		retryButtonStyle,
		continueButtonFailedStyle;
	public Texture2D checkpointWindow;
	public Texture2D notFinishedWindow;
	public Texture2D noRobotCWindow;
	
	// We keep track of the robot that exists in the scene
	public GameObject currentRobot {get; private set;}

	public event System.Action<Transform> RobotLoaded;

    void Awake()
    {
        // Caps the frame rate at 60 for the whole application, not just this scene.
        Application.targetFrameRate = 60;
    }

	void Start()
    {
		RobotControl robot = (RobotControl)FindObjectOfType (typeof(RobotControl)) ;
		// When the level starts check if there is a robot on scene, if no, spawn one.
		if (robot == null) {
			SpawnLocalPlayer ();
		} else {
			currentRobot = robot.gameObject;
			// Listeners that subscribe after Start miss this event. SwitchCamera covers that by
			// reading currentRobot itself.
			if(RobotLoaded != null)
			{
				RobotLoaded(currentRobot.transform);
			}
		}
	}

	public GameObject SpawnLocalPlayer()
	{
		currentRobot = ChallengeStart.SpawnRobot();
        if(currentRobot != null)
        {
            // Only the local robot gets a serializer. Remote copies get a RobotPuppet instead.
            currentRobot.AddComponent<RobotSerializer>();
            if(RobotLoaded != null)
            {
                RobotLoaded(currentRobot.transform);
            }
        }
		return currentRobot;
	}

	public GameObject SpawnRemotePlayer(IModel model, Vector3 position, Quaternion rotation)
    {
        GameObject remotePlayer = (GameObject)GameObject.Instantiate(model.Load(), position, rotation);

        if(remotePlayer != null)
        {
            remotePlayer.AddComponent<RobotPuppet>();
        }

        return remotePlayer;
	}

	/// <summary>
	/// Updates the timer and sets it in Info so the emulator can access it
	/// Also checks to see if the program is running, if it is not pause the timer
	/// </summary>
	void Update ()
    {
		if (RobotCControl.state == TEmulatorState.esStopped || GetComponent<InputController> ().InUse) {
            // Stopping or using the input controller also clears the no-RobotC popup.
            showNoRobotCPopup = false;
		}
		// If the emulator is not running, pause the timer.
		if (RobotCControl.state != TEmulatorState.esRunning || GetComponent<InputController> ().InUse) {
			// By syncing the paused time with the timer while stopped,
			// we can resume the time from the last time it was paused.
			pausedTime = Time.timeSinceLevelLoad - timer;
		} else {
			// Every loop program is running, keep track of the time
			timer = Time.timeSinceLevelLoad - pausedTime;
		}
	}

	public float getTimer()
	{
		return timer;
	}

	/// <summary>
	/// Displays popups at the middle. One for success, one for failed
	/// </summary>
	void OnGUI()
	{
		if(showNoRobotCPopup)
        {
            Rect popUpPosition = new Rect((Screen.width - noRobotCWindow.width) / 2, (Screen.height - noRobotCWindow.height) / 2, noRobotCWindow.width, noRobotCWindow.height);
            GUI.DrawTexture(popUpPosition, noRobotCWindow);
        }

		/// Display the popup for when the level has been completed
		if(showCompletedPopup)
		{
			// The popup draws for one frame and is then cleared when a progress badge is already
			// shown.
			if (GetComponent<BadgeNotifier>().HasProgressBadge()){
				showCompletedPopup = false;
			}
			Rect popUpPosition = new Rect((Screen.width - successWindowStyle.fixedWidth) / 2, (Screen.height - successWindowStyle.fixedHeight) / 2, successWindowStyle.fixedWidth, successWindowStyle.fixedHeight);
			GUILayout.BeginArea(popUpPosition, successWindowStyle);
			GUILayout.BeginHorizontal();
			if(GUILayout.Button(new GUIContent(), continueButtonStyle))
			{
				showCompletedPopup = false;
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(new GUIContent(), exitButtonStyle))
			{
				ExitToMenu();	
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			// Success and failure popups take priority and clear the lower popups each frame.
			showNotFinishedPopup = false;
			showCheckpointPopup = false;
		}
		// If the challenge is failed draw the window with the failed message and the reason the challenge failed
		// along with the options to exit or retry the level
		else if(showFailedPopup)
		{
			// Anchored 35 pixels from the top, not vertically centered like the others.
			Rect popUpPosition = new Rect((Screen.width - failWindowStyle.fixedWidth) / 2, 35, failWindowStyle.fixedWidth, failWindowStyle.fixedHeight);
			GUILayout.BeginArea(popUpPosition, failWindowStyle);
			if(!string.IsNullOrEmpty(failMessage))
			{
				GUILayout.Label(failMessage, textStyle);
			}
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(new GUIContent(), continueButtonFailedStyle))
			{
				showFailedPopup = false;
			}
			GUILayout.Space(5);
			if(GUILayout.Button(new GUIContent(), retryButtonStyle))
			{
				RestartChallenge();	
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			showNotFinishedPopup = false;
			showCheckpointPopup = false;
		}
		else if(showCheckpointPopup)
		{
			// The popup is dismissed here when the motivation badge is already shown.
			if (GetComponent<BadgeNotifier>().HasMotivationBadge()){
				showCheckpointPopup = false;
			}
			Rect popUpPosition = new Rect((Screen.width - checkpointWindow.width) / 2, (Screen.height - checkpointWindow.height) / 2, checkpointWindow.width, checkpointWindow.height);
			GUI.DrawTexture(popUpPosition, checkpointWindow);
			showNotFinishedPopup = false;
		}
		else if (showNotFinishedPopup)
		{
			Rect popUpPosition = new Rect((Screen.width - notFinishedWindow.width) / 2, (Screen.height - notFinishedWindow.height) / 2, notFinishedWindow.width, notFinishedWindow.height);
			GUI.DrawTexture(popUpPosition, notFinishedWindow);
		}
	}
	
	/// <summary>
	/// Resets the scene and reloads the robot's position
	/// </summary>
	public void RestartChallenge ()
	{
		RobotCControl.StopProgram ();
		// Reloading the scene also resets the timer and all zone flags.
		Application.LoadLevel (Application.loadedLevel); // However now the timer gets reset too btw
	}
	
	/// <summary>
	/// Puts the robot back to original position and stops the running program.
	/// </summary>
	public void ResetRobotToStart()
	{
		RobotCControl.StopProgram ();
		if(currentRobot != null)
		{
			Destroy (currentRobot);
		}
		// Spawns at the chosen starting point, not at the robot's last position.
		currentRobot = ChallengeStart.SpawnRobot();
		if(RobotLoaded != null)
		{
			RobotLoaded(currentRobot.transform);
		}
	}
	
	/// <summary>
	/// Destroys the robot and spawns a new one at its position.
	/// </summary>
	public void ReplaceRobot()
	{
		if(currentRobot == null) {
			ResetRobotToStart();
		} else {
			// Destroy takes effect only at the end of the frame, so the old transform can still be
			// read on the next line.
			Destroy (currentRobot);
			currentRobot = ChallengeStart.SpawnRobot(currentRobot.transform);
			if(RobotLoaded != null)
			{
				RobotLoaded(currentRobot.transform);
			}
		}
	}


	/// <summary>
	/// Exits to menu if the menu is in the game_product settings, otherwise it will exit to main menu.
	/// </summary>
	public void ExitToMenu()
	{
		/// When we exit out of a level we only want to stop the program without saving anything.
		RobotCControl.StopProgram ();
		if(ProductInfo.current != null && !string.IsNullOrEmpty(ProductInfo.current.menuLevel))
		{
			Application.LoadLevel(ProductInfo.current.menuLevel);
		}
		else
		{
			Application.LoadLevel(0);
		}
	}
	
	/// <summary>
	/// Called by other script when the user passes a checkpoint. Notifies the server that the game completed this checkpoint.
	/// If the checkpoint sends a text string that is not null it will send it to the server and give user the corresponding achievement for
	/// that checkpoint.
	/// </summary>
	/// <param name='slug'>
	/// Achievement.
	/// </param>
	public void Checkpoint(string slug)
	{
		// Checkpoints stop counting after a failure. A completed run still accepts them.
		if (failedChallenge) {
			return;
		}
		if(string.IsNullOrEmpty(slug))
		{
			Debug.LogWarning("Checkpoint achievement slug is null");
			return;
		}
		if(!GetComponent<BadgeNotifier>().HasMotivationBadge())
		{
			showCheckpointPopup = true;
			// Restarts the 2 second hide timer when checkpoints come one after another.
			CancelInvoke ("HideCheckpointPopup");
			Invoke ("HideCheckpointPopup", 2);
		}
		Session.current.SendAchievements(new AchievementRef[]{new AchievementRef(slug)});
	}
	
	/// <summary>
	/// Triggers when player failed challenge. Stops the emulator and puts fail message to user about reason.
	/// </summary>
	/// <param name='message'>
	/// Reason why user failed.
	/// </param>
	public void FailedChallenge(string message = "")
	{
		// Failure and completion rule each other out. The first one reached wins.
		if (completedChallenge) {
			return;
		}
		failedChallenge = true;
		// Pauses the program rather than stopping it, which also stops the timer.
		RobotCControl.PauseProgram();
		failMessage = message;
		showFailedPopup = true;
	}
	
	/// <summary>
	/// Completing Zone trigger gets called here. If there is an achievement given to the zone it will send that achievement to the player with success.
	/// </summary>
	/// <param name='slug'>
	/// Achievement.
	/// </param>
	public void CompletedChallenge(string slug = null)
	{
		if (failedChallenge) {
			return;
		}
		completedChallenge = true;
		// May be called more than once, as EndZoneWithSecondaryHiddenBadge does, and each call
		// sends its own slug.
		RobotCControl.PauseProgram();
		if(!string.IsNullOrEmpty(slug))
		{
			Session.current.SendAchievements(new AchievementRef[]{new AchievementRef(slug)});
		}
		if(!GetComponent<BadgeNotifier>().HasProgressBadge())
		{
			showCompletedPopup = true;
		}
	}

    public void ShowNoRobotCPopup()
    {
        showNoRobotCPopup = true;

        CancelInvoke("HideNoRobotCPopup");
        Invoke("HideNoRobotCPopup", 5);//hide popup after 5 seconds
    }

    public void HideNoRobotCPopup()
    {
        showNoRobotCPopup = false;
    }

	void HideCheckpointPopup()
	{
		showCheckpointPopup = false;	
	}

	public void ShowNotFinishedPopup()
	{
		showNotFinishedPopup = true;

		CancelInvoke("HideNotFinishedPopup");
		Invoke("HideNotFinishedPopup", 3);//hide popup after 3 seconds
	}

	public void HideNotFinishedPopup()
	{
		showNotFinishedPopup = false;
	}
}
