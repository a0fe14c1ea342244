using UnityEngine;
using System.Collections.Generic;

public class RobotCollisionBehaviour : MonoBehaviour {
	#region Properties and Accessors
	ChallengeManager	rcb_challengemanager;
    // Track the robot that is colliding
    List<Collider> collisions = new List<Collider>();
	//only fail once because for some reason this script will call the failed challenge
	//on every single frame that hasn't started the challenge
	//this is old code, but keeping it for now because I don't know what will happen
	//if the manager critical failure flag is set off
	bool rcb_once = false;
		
	/// <summary>
	/// Finds the manager on first use and caches it; null while there is no manager or robot.
	/// </summary>
	protected Transform currentRobot
	{
		get
		{
	        if (rcb_challengemanager == null)
			{
	            rcb_challengemanager = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
	            if (rcb_challengemanager == null)
	                return null;
	        }
			
			if (rcb_challengemanager.currentRobot == null)
			{
				return null;
			}
			return rcb_challengemanager.currentRobot.transform;
	    }
	}
	#endregion
    public bool HasRobotCollision()
    {
        return collisions.Count > 0;
    }

    public bool IsFirstRobotCollision(Collider c)
    {
		// After any robot contact has been seen, this always returns false, so a failure fires at
		// most once per component.
		if (rcb_once)
			return false;
		return IsRobotCollision(c);    
	}
	
    public bool IsRobotCollision(Collider c)
    {
		if (currentRobot == null)
		{
			return false;
		}
        // Any collider in the robot hierarchy counts, including the root itself.
        bool val = c.transform.IsChildOf(currentRobot);
		if (val)
			rcb_once = true;
 	    return val;
    }

    public bool CollisionEnterIsRobot(Collider c)
    {
        if (IsRobotCollision(c))
        {
            // The list keeps duplicates, so a collider that enters twice needs two exits.
            collisions.Add(c);
            return true;
        }
        return false;
    }
	
	public bool CollisionEnterIsFirstRobot(Collider c)
	{
		bool val = IsFirstRobotCollision(c);
		// Checked before registering, because registering also sets the once flag.
		CollisionEnterIsRobot(c);
		return val;
	}
	
	public bool CollisionEnterIsBeginRobot(Collider c)
    {
        // True only when the first robot collider enters, e.g. the count goes from 0 to 1.
        return CollisionEnterIsRobot(c) && collisions.Count == 1;
    }

    public bool CollisionExitIsRobot(Collider c)
    {
        if (IsRobotCollision(c))
        {
            collisions.Remove(c);
            return true;
        }
        return false;
    }

    public bool CollisionExitIsEndRobot(Collider c)
    {
        // True only when the last robot collider leaves, so the count is back to 0.
        return CollisionExitIsRobot(c) && collisions.Count == 0;
    }
}
