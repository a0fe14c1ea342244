using UnityEngine;
using System.Collections.Generic;

public class OnTriggerActivateObj : RobotCollisionBehaviour
{
    #region Public members

    // Checks for collision with robot.
    public bool robotCollision = true;

    // Checks for collision with other object in room.
    public bool otherObjCollision;
    
    // List of objects to trigger by robot or other objects.
    public List<Transform> objectsToTrigger = new List<Transform>(); 
    
    // Game objects that are affected by any trigger.
    public Transform[] objToActivate;

    #endregion

    #region Private members

    // Checks to see if trigger has been set.
    private bool once;
    #endregion


    #region Awake

    // Called by any other trigger.
    void Awake()
    {
        once = false;
        // Everything to activate starts hidden.
        foreach (Transform o in objToActivate)
        {
            o.active = false;
        }
    }
    #endregion

    #region OnTriggerEnter

    // Called when collision detection.
    void OnTriggerEnter(Collider c)
    {

        // Either source can fire, but only the first trigger activates the objects.
        if (!once && robotCollision && CollisionEnterIsRobot(c))
        {
            foreach (Transform o in objToActivate)
            {
                o.active = true;
            }
            once = true;
        }

        // Check to see if the collider object can be found within the list.
        if (otherObjCollision && !once && objectsToTrigger.Contains(c.transform))
        {
            //Set all objects that are needed to be turned active.
            foreach (Transform p in objToActivate)
            {
                p.active = true;
            }
            once = true;
        }
    }
    #endregion
}
