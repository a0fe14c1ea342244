/*
 * Marks itself passed on its first qualifying robot contact, by trigger or by solid collision, and
 * reports its achievement slug to ChallengeManager.Checkpoint.
 */
using UnityEngine;

public class Checkpoint : RobotCollisionBehaviour
{
	public string achievement;
	public bool passed;

    void Start()
    {
        passed = false;
    }
	
	void OnCollisionEnter(Collision c)
    {
        OnTriggerEnter(c.collider);
	}

    void OnTriggerEnter(Collider c)
    {
        // Because passed is set here, later contacts report nothing more; EndZone reads passed for
        // every checkpoint.
        if (IsFirstRobotCollision(c) && passed == false)
        {
            (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).Checkpoint(achievement);
            passed = true;
        }
    }
}
