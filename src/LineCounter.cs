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
        // The call also keeps the base class's exit tracking up to date.
        bool robotLeft = this.CollisionExitIsEndRobot(c);
        
        // Only the robot leaving disables the line.
        if (this.destroyAfterTrigger && robotLeft)
        {
            this.gameObject.active = false;
        }
    }
}
