/*
 * Forwards robot contact with this table to the scene's TableBotTimer. The start of contact calls
 * Stuck and the end calls Unstuck, each passing this component so overlapping tables are tracked
 * separately.
 */
using UnityEngine;

/**
 * Component for detecting when the robot collides with a table.
 */
public class TableBotCollider : RobotCollisionBehaviour
{
    private TableBotTimer botTimer;

    void Start()
    {
        // One timer is shared by every table collider in the scene.
        botTimer = FindObjectOfType(typeof(TableBotTimer)) as TableBotTimer;
    }

    void OnCollisionEnter(Collision c)
    {
        if (CollisionEnterIsBeginRobot(c.collider))
        {
            botTimer.Stuck(this);
        }
    }

    void OnCollisionExit(Collision c)
    {
        if (CollisionExitIsEndRobot(c.collider))
        {
            botTimer.Unstuck(this);
        }
    }
}
