using UnityEngine;

[RequireComponent(typeof(LapsCounter))]
public class LoopTouchControl : MonoBehaviour
{
    public string slug;
    
    #region Public members
    // Box that needs to be made active.
    public GameObject box;
    public Transform robot;
    public float distance;
    //lap that you need to pass in order to activate touch sensor box
    public float randomLap = -1;
    #endregion
    
    private bool sp;

    #region Private members
    // Check to see if the robot has passed the required amount of laps.
    private bool once;
    private bool active;
    #endregion

    #region Awake

    // Called when the script is loaded.
    void Awake()
    {
        Debug.Log(LevelInfo.currentStartingPoint.name);
        // This task is active only from the start point named sp2. Destroy takes effect after this
        // Awake has run to the end.
        if (LevelInfo.currentStartingPoint.name != "sp2")
        {
            Destroy(gameObject);
        }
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
            // The int overload gives a target of 1 to 5 laps.
            randomLap = Random.RandomRange(1, 6);
        }
        GetComponent<LapsCounter>().UpdatedLapsCount += HandleLineCount;
    }

    #endregion

    #region HandleLineCount 

    // Called when the laps counter has updated the laps count.
    void HandleLineCount(float numLaps)
    {
        //numLaps is count for laps passed
        if (once == false && numLaps >= randomLap)
        {
            once = true;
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
        // Keeps the box following the robot at the set z offset on every frame, and throws until
        // the robot has loaded.
        box.transform.position = robot.position + new Vector3(0, box.transform.position.y - robot.position.y, distance);
        // The active flag makes sure the box is shown only once.
        if (once == true && active == false)
        {
            box.SetActive(true);
            GetComponent<LapsCounter>().UpdatedLapsCount += HandleLineCount;
            active = true;
        }
    }
    #endregion
}
