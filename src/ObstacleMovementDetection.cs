using System;
using UnityEngine;

public class ObstacleMovementDetection : RobotCollisionBehaviour
{
    
    float originalX = 0;
    float originalY = 0;
    float originalZ = 0;

    float deltaX = 0;
    float deltaY = 0;
    float deltaZ = 0;
    
    public float tolerance = 0.1f;    
    
    bool once;
    

    void Awake()
    {
        // Positions are stored divided by tolerance and made absolute; e.g. x = 0.25 with
        // tolerance 0.1 gives 2.5.
        originalX = Math.Abs(gameObject.transform.position.x / tolerance);
        originalY = Math.Abs(gameObject.transform.position.y / tolerance);
        originalZ = Math.Abs(gameObject.transform.position.z / tolerance);
       
    }
    void Update()
    {
        deltaX = Math.Abs(gameObject.transform.position.x / tolerance);
        deltaY = Math.Abs(gameObject.transform.position.y / tolerance);
        deltaZ = Math.Abs(gameObject.transform.position.z / tolerance);

        // Only X and Z are compared, so vertical movement alone never fails the challenge; a
        // move of up to tolerance is let through, and the failure is reported once.
        if (!once && (Math.Abs(originalX - deltaX) > 1 || Math.Abs(originalZ - deltaZ) > 1))
        {
            once = true;
            FindObjectOfType<ChallengeManager>().FailedChallenge("You hit an Obstacle!");
        }
    }

}
