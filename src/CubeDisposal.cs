/*
 * Runs a sort-the-cubes challenge. Awake takes this object's children as cubes, keeps the first
 * numOfBlocks, gives each a random one of three meshes, renames it after that mesh, and listens to
 * every goal in goals. Goal events add or take away 5 points as matching cubes enter or leave.
 * With timerActive, the clock starts when the running robot first moves, and the run is judged
 * once on time and score; without it, reaching minScoreToPass passes at once. OnGUI can show the
 * time left and the score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CubeDisposal : MonoBehaviour
{
	public string slug;
	public List<Transform> blocks;
	public List<Transform> goals = new List<Transform>();
	public List<Mesh> colors = new List<Mesh>();
	Transform robot;
	
	public float targetTime = 60;
	public int minScoreToPass = 20;
	
	public bool timerActive;
	private Timer gameTimer = new Timer();

	public bool showGui;
	public bool guiScore;
	
	public int numOfBlocks;
	int rnd;
	
	int score;
	
	bool once;
	bool award;
	
	void Awake()
	{								
		// Children are added after any inspector entries and stay hidden until given a colour.
		foreach(Transform block in transform)
		{
			blocks.Add(block);
			block.active = false;
		}

		// Zero or less means every cube is used.
		if (numOfBlocks < 1)
		{
			numOfBlocks = blocks.Count;
		}
		
		// Trims from the end, so with 8 cubes and numOfBlocks 5, the last three stay hidden.
		for(int i = blocks.Count - 1; i >= numOfBlocks; --i){
			blocks.Remove(blocks[i]);
		}
		
		foreach(Transform box in blocks)
		{
			// Range(0,3) gives 0 to 2, one per entry of colors, which therefore needs at least
			// three meshes.
			rnd = UnityEngine.Random.Range(0,3);
			switch(rnd)
			{
			case 0:
					box.active = true;
					box.GetComponent<MeshFilter>().mesh = colors[0];
					// ColorGoal matches its colour string against this name, so a cube scores only
					// if the mesh name contains that string.
					box.name = colors[0].name;
				break;
				
			case 1:
					box.active = true;
					box.GetComponent<MeshFilter>().mesh = colors[1];
					box.name = colors[1].name;
				break;
				
			case 2:
					box.active = true;
					box.GetComponent<MeshFilter>().mesh = colors[2];
					box.name = colors[2].name;
				break;
			}
		}
		
		foreach(Transform goal in goals)
		{
			goal.GetComponent<ColorGoal>().GoalScored += GoalScored;
			goal.GetComponent<ColorGoal>().MinusGoal += MinusGoal;
		}
		
		ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
		
		if(challengeManager != null)
        	challengeManager.RobotLoaded += OnRobotLoad;
	}
	
	 private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }
    
	void Update ()
	{		
		if(timerActive)
		{	
			if(BinderData.EmulatorState == TEmulatorState.esRunning && robot != null){
				// A speed above 0.01 counts as moving; once keeps the timer from being restarted.
				if(Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.01 && !once)
				{
					gameTimer.Start();
					once = true;
				}
			}
		
			// Once judged, the run is not judged again, though the timer keeps running.
			if(once && !award)
			{	
				// Going 0.4 over targetTime fails.
				if (gameTimer >= targetTime + 0.4f){
					score = 0;
					((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not end your program in time");
					award = true;
				}
				if(BinderData.EmulatorState == TEmulatorState.esStopped)
				{
					// With targetTime 60, a stop before 59.6 fails as too short, and one at 59.6
					// or later is judged on score.
					if (gameTimer < targetTime - 0.4){
						score = 0;
						((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not run your program long enough");
						award = true;
					}
					else if(!award)
					{	
						// Each goal is worth 5 points, so the default of 20 needs four cubes
						// resting in matching goals.
						if(score >= minScoreToPass)
						{
							((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
						}
						else
						{
							((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not score enough points!");
						}
					 	award = true;
					}
				}
			}
		}
		else{
			// Without the timer there is no failing path; the run can only pass, as soon as the
			// score is high enough.
			if (score >= minScoreToPass && !award)
			{
				award = true;
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
			}
		}
	}
	
	void OnGUI(){
		if (showGui)
		{
			// Clamped at 0, so the label never shows negative time.
			GUI.Label(new Rect(10, 10, 200, 20), "Time left : " + Mathf.Max(0, (targetTime - gameTimer)).ToString("0.0"));
			if (guiScore)
			{
				GUI.Label(new Rect(10, 30, 200, 20), "Score : " + score.ToString("0"));
			}
		}
	}
	
	void GoalScored(ColorGoal c)
	{
		score = score + 5;
	}
	
	/// <summary>
	/// A cube leaving its goal undoes its 5 points, so the score can drop below zero.
	/// </summary>
	void MinusGoal(ColorGoal c)
	{
		score = score - 5;
		Debug.Log(score);
	}
	
	public float GetTimer()
	{
		return gameTimer;
	}
}
