using UnityEngine;

//Attach script to an obstacle so it can detect 
//if there's a robot collision and fail the activity
public class Obstacle : RobotCollisionBehaviour {
#region Collision detection
    /// <summary>
    /// Physics contacts go through the trigger handler, so both kinds of contact share one failure
    /// path.
    /// </summary>
    void OnCollisionEnter(Collision c)
    {
		OnTriggerEnter(c.collider);
    }
#endregion
    void OnTriggerEnter(Collider c)
    {
		Debug.Log("This game object was set to " + gameObject.collider.isTrigger);
		if (!c.isTrigger && IsFirstRobotCollision(c)) 
		{
			// A trigger obstacle never fails the challenge; only a solid one does.
			if (!gameObject.collider.isTrigger)
        	    FindObjectOfType<ChallengeManager>().FailedChallenge("You hit an Obstacle!");
    	}
	}
}
