using System;
using UnityEngine;

/**
 * Component for an obstacle course zone. Activates the next zone when the robot reaches it.
 */
public class ObstacleCourseZone : RobotCollisionBehaviour
{

    public event Action<ObstacleCourseZone> PassedZone;

    public Transform triggerNext;

    /// <summary>
    /// Solid contacts are routed through the trigger handler so either collider type counts as
    /// passing.
    /// </summary>
    void OnCollisionEnter(Collision c)
    {
        OnTriggerEnter(c.collider);
    }

    void OnTriggerEnter(Collider c)        
    {
        // Only the first robot contact fires, so the next zone and the event are raised once per
        // zone.
        if (IsFirstRobotCollision(c))
        {
            if (triggerNext)
                triggerNext.gameObject.SetActive(true);

            if (PassedZone != null)
                PassedZone(this);
        }
    }
}
