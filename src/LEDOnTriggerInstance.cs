/*
 * Sets a checkpoint when the robot is inside this trigger while LEDCurrentColor reports the colour
 * named by colorInstance. It fails the challenge if the robot leaves before that colour was ever
 * seen. enter marks the robot as inside, correctColorFlag records a match, and once halts Update
 * after the checkpoint.
 */
using UnityEngine;

public class LEDOnTriggerInstance : RobotCollisionBehaviour
{
    #region Public members
    public string colorInstance;
    public LEDCurrentColor cc;
    public bool badge;
    public string slug;
    #endregion
    #region Private members

    private bool enter;
    private bool correctColorFlag;
    private bool once;
    #endregion

    #region Awake
    
    // Called when game loads.
    void Awake()
    {
        enter = false;
        once = false;
        correctColorFlag = false;
    }
	#endregion

    // Called once per frame.
    void Update()
    {
        if (once) return;
        if (enter == true && cc.SendColor() == colorInstance )
        {
            // The flag stays set even when badge is false, which keeps OnTriggerExit from failing
            // the challenge.
            correctColorFlag = true;
            if (badge && !once)
            {
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).Checkpoint(slug);
                once = true;
            }
        }
    }
    #region OnCollision
    
    // Called when a robot collision is detected.
    void OnTriggerEnter(Collider c)
    {
        // Check if the robot collided with the LEDArea.
        if (enter == false && CollisionEnterIsFirstRobot(c))
        {
            enter = true;
        }
    }

    // Called when a robot collision is over.
    void OnTriggerExit(Collider c)
    {
        // Leaving without a match fails the challenge and leaves enter true; after a match, enter
        // is cleared so a later entry is tracked again.
        if (enter == true && CollisionExitIsRobot(c) && correctColorFlag == false)
        {
            (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).FailedChallenge("You never set the LED to the Correct Color");
        }
        else if (enter == true && CollisionExitIsRobot(c))
        {
            enter = false;
        }
    }
     #endregion
}
