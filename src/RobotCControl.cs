/*
 * Drives the RobotC emulator through BinderData: static calls request stopped, paused or running
 * states, and the component keeps the simulation marked running while it lives and stopped when it
 * ends.
 */
using UnityEngine;

public class RobotCControl : MonoBehaviour {
	public static TEmulatorState state
	{
		get
		{
			return BinderData.EmulatorState;
		}
	}
	
	public bool resetLevelOnProgramDownload = true;
	
	void Awake()
	{
		Debug.Log("Initializing RobotC");
		StopProgram();
		
        BinderData.SimulationState = TSimulationState.ssRunning;
	}
	
	public static void StopProgram()
	{
		// A request is sent only when the state differs, so repeated calls neither log nor request
		// again.
		if (BinderData.EmulatorState != TEmulatorState.esStopped)
		{
			Debug.Log("Stopping program");
			BinderData.RequestEmulatorState(TEmulatorState.esStopped);
		}
	}
	
	public static void PauseProgram()
	{
		if (BinderData.EmulatorState != TEmulatorState.esPaused)
		{
			Debug.Log("Pausing program");
			BinderData.RequestEmulatorState(TEmulatorState.esPaused);
		}
	}
	
	public static void StartProgram()
	{
		// While the emulator is still trying to connect, a popup is shown instead of a start
		// request, if a ChallengeManager exists.
		if (BinderData.EmulatorState == TEmulatorState.esTryingToConnect)
		{
			ChallengeManager challengeManager = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
			if (challengeManager != null)
			    challengeManager.ShowNoRobotCPopup();
		}
		else if (BinderData.EmulatorState != TEmulatorState.esRunning)
		{
			Debug.Log("Starting program");
			BinderData.RequestEmulatorState(TEmulatorState.esRunning);
		}
		
	}
	
	void Update()
	{
		//Cache xbi and restart level when code is downloaded / simulation reset
		if (resetLevelOnProgramDownload && BinderData.CheckForSimulationReset())
		{
			// The challenge restarts when BinderData reports a simulation reset, unless
			// resetLevelOnProgramDownload is off.
			ChallengeManager challengeManager = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
			if (challengeManager != null)
			    challengeManager.RestartChallenge();
		}
		
		//try again to set the simulation state in case it failed earlier
		BinderData.SimulationState = TSimulationState.ssRunning;
	}
	
	void OnApplicationQuit()
	{
		Debug.Log("Deinitializing RobotC");
		StopProgram();
		BinderData.SimulationState = TSimulationState.ssStopped;
	}
	
	/// <summary>
	/// This also runs when the scene unloads, so the emulator is stopped without an application
	/// quit.
	/// </summary>
	void OnDestroy()
	{
		StopProgram();
		BinderData.SimulationState = TSimulationState.ssStopped;
	}
}
