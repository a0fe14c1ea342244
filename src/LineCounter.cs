using System;
using UnityEngine;

/// <summary>
/// Raises LineCrossed when the robot begins to overlap, and can disable itself afterwards.
/// </summary>
public class LineCounter : RobotCollisionBehaviour
{
    public bool destroyAfterTrigger;

    public event Action<LineCounter> LineCrossed;
    
    private void OnTriggerEnter(Collider c)
    {
        if (this.CollisionEnterIsBeginRobot(c) && this.LineCrossed != null)
        {
            this.LineCrossed(this);
        }
    }

    private void OnTriggerExit(Collider c)
    {
        // The result is dropped; the call keeps the base class's exit tracking up to date.
        this.CollisionExitIsEndRobot(c);
        
        // Any exiting collider disables the line, not only the robot.
        if (this.destroyAfterTrigger)
        {
            this.gameObject.active = false;
        }
    }
}
