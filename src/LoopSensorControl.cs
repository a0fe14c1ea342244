using UnityEngine;

[RequireComponent(typeof(LapsCounter))]
public class LoopSensorControl : MonoBehaviour
{
    public string slug;

    #region Public members
    // Box that needs to be made active.
    public GameObject box;
    public Transform robot;
    //lap that you need to pass in order to win
    public float randomLap = -1;
    #endregion

    #region Private members
    // Check to see if the robot has passed the required amount of laps.
    private bool once;
    private bool fail; 
    private bool win;
    private bool award;
    #endregion

    #region Awake
    
    // Called when the script is loaded.
    void Awake()
    {
        // Initializing members.
        if (box.active)
        {
            box.SetActive(false);
        }
        // Subscribe to the robot loaded event.
        ChallengeManager cm = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        if (cm != null)
        {
            cm.RobotLoaded += OnRobotLoad;
        }
        
        // Randomize number that robot needs to make it pass.
        if (randomLap < 0)
        {
            // The int overload gives a target of 1 to 9 laps.
            randomLap = Random.RandomRange(1, 10);
        }
        GetComponent<LapsCounter>().UpdatedLapsCount += HandleLineCount;
    }

    #endregion
   
    #region HandleLineCount 
    
    // Called when the laps counter has updated the laps count.
    void HandleLineCount(float numLaps)
    {
        //numLaps is count for laps passed
        if (once == false && numLaps >= (randomLap - 0.5f))
        {
            once = true;
        }
        // A win holds while the count stays below target+1. Reaching target+1 fails, e.g. stopping
        // between 2.5 and 4 wins for a target of 3.
        if (once == true && numLaps < randomLap + 1)
        { 
            win = true;
        }
        else 
        {
            win = false;
        }
        if (numLaps >= randomLap + 1)
        {
            fail = true;
        }
    }
    #endregion

    #region RobotLoaded event subscriber

    // Event subscriber for the robot loaded event.
    void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }
    #endregion

    #region Update
    // Called once per frame.
    void Update()
    {
        if (once == true)
        {
            box.SetActive(true);
            // Places the box 0.36 units behind the robot on z, keeping the box's own height.
            box.transform.position = robot.position + new Vector3(0, box.transform.position.y - robot.position.y, -0.36f);
            // Taken off first, so the handler stays subscribed once.
            GetComponent<LapsCounter>().UpdatedLapsCount -= HandleLineCount;
            GetComponent<LapsCounter>().UpdatedLapsCount += HandleLineCount;
        }
        if (!award)
        {
            // Completion waits until the emulator is stopped while win is still true.
            if (win == true && BinderData.EmulatorState == TEmulatorState.esStopped)
            {
                award = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(slug);
            }
            if (fail == true)
            {
                // Set on both paths so that only one result is ever reported.
                award = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).FailedChallenge("You did not stop your robot");
            }
        }
    }
    #endregion
}
