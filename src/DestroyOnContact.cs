/*
 * Destroys its own game object when a collision passes IsFirstRobotCollision.
 */
using UnityEngine;

public class DestroyOnContact : RobotCollisionBehaviour
{
	void OnCollisionEnter(Collision c)
    {
        if (IsFirstRobotCollision(c.collider))
        {
            Destroy(gameObject);
        }
	}
}
