/*
 * Runs the same timed sort-the-cubes challenge as CubeDisposal, but colours fixed cube groups c1,
 * c2 and c3 from shuffled meshes instead of picking at random per cube. Awake shuffles colors in
 * place on each pass of its loop and hands a group the current order through SetColor, so a
 * group's cubes get distinct meshes when colors has no repeats. Goal events add or remove 5
 * points. With timerActive, the timer starts when the running robot first moves and the run is
 * judged once on time and score; otherwise, reaching minScoreToPass passes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CubeDisposal2 : MonoBehaviour
{
	public string slug;
	public List<Transform> c1 = new List<Transform>();
	public List<Transform> c2 = new List<Transform>();
	public List<Transform> c3 = new List<Transform>();
	public List<Transform> goals = new List<Transform>();
	public List<Mesh> colors = new List<Mesh>();
	Transform robot;
	
	public float targetTime = 60;
	public int minScoreToPass = 20;
	
	public bool timerActive;
	private Timer gameTimer = new Timer();

	public bool showGui;
	public bool guiScore;
	
	int score;
	
	bool once;
	bool award;
	
	void Awake()
	{								
		// The shared list keeps its shuffled order between passes, so each shuffle starts from the
		// order the previous one left.
		for(int i = 0; i <= 3; i++)
		{
			ShuffleArray(colors);
			switch(i)
			{
				case 0:
						SetColor(c1,colors);
					break;	
				case 1:
						SetColor(c2,colors);
					break;
				case 3:
						SetColor(c3,colors);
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
			// A speed above 0.01 during a run starts the timer, only once.
			if(BinderData.EmulatorState == TEmulatorState.esRunning && !once && robot != null){
				if(Mathf.Abs(robot.rigidbody.velocity.magnitude) > 0.01 && !once)
				{
					gameTimer.Start();
					once = true;
				}
			}
		
			if(once && !award)
			{	
				// The 0.4 margins work as in CubeDisposal: over target plus 0.4 fails, a stop
				// before target minus 0.4 fails, and the run is judged once.
				if (gameTimer >= targetTime + 0.4f){
					score = 0;
					((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not end your program in time");
					award = true;
				}
				if(BinderData.EmulatorState == TEmulatorState.esStopped)
				{
					if (gameTimer < targetTime - 0.4){
						score = 0;
						((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not run your program long enough");
						award = true;
					}
					else if(!award)
					{	
						// Each goal is 5 points, so the default of 20 needs four cubes in matching
						// goals.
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
			// Without the timer, the run can only pass, as soon as the score is high enough.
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
	
	void MinusGoal(ColorGoal c)
	{
		score = score - 5;
		Debug.Log(score);
	}
	
	/// <summary>
	/// Cube i gets mesh i of the shuffled list, so colors needs at least as many entries as the
	/// group has cubes; the renaming lets ColorGoal recognise the cube.
	/// </summary>
	void SetColor(List<Transform> array, List<Mesh> color)
	{
		for(int i = 0 ; i < array.Count ; i++){
			array[i].GetComponent<MeshFilter>().mesh = colors[i];
			array[i].name = colors[i].name;			
		}
	}
	
	// Seeded from the clock once, so shuffles within one clock tick still differ.
	static System.Random rnd = new System.Random();

	/// <summary>
	/// Reorders the list in place, so callers see the new order through the same list.
	/// </summary>
	static private void ShuffleArray<T>(List<T> array) 
    {
        // Fisher-Yates shuffle.
 
        for (int n = array.Count -1; n > 0; --n) 
        {	       
            // Next excludes its upper bound, so k is 0 to n and an element may stay put; with 3
            // items, n = 2 draws from 0 to 2, then n = 1 draws from 0 to 1.
            int k = rnd.Next (0, n+1);
            T temp = array[k];
            array[k] = array[n];
            array[n] = temp;
        }
    }
}
