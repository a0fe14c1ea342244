using UnityEngine;

public class LightIndicatorTrigger : RobotCollisionBehaviour
{
    #region Public members 

    // Checks to see if trigger has been set.
    public bool triggered;
    public Transform otherObject;
    public bool robot = true;
    #endregion

    #region Awake
    
    // Called when game loads.
    void Awake()
    {
        // Initializing variables.
        triggered = false;
        // When no other object is set, only the robot can fire the trigger.
        if (otherObject == null)
        {
            robot = true;
        }
    }
    #endregion
    #region OnTriggerEnter

    // Called when collision detection.
    void OnTriggerEnter(Collider c)
    {
        // Trips only once; later contacts are ignored.
        if (triggered)
        {
            return;
        }
        //Set triggered when listed collider has reached object.
        if (robot)
        {
            if (CollisionEnterIsRobot(c))
            {
                triggered = true;
                return;
            }
        }
        else if (robot == false) 
        {
            // Matches by name only, so any collider with the same name also triggers.
            if (c.name == otherObject.name)
            {
                triggered = true;
                return;
            }
        }
    }
    #endregion
}
