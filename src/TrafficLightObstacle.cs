using UnityEngine;

//Attach script to an obstacle so it can detect 
//if there's a robot collision and fail the activity
public class TrafficLightObstacle : RobotCollisionBehaviour {
    #region Collision detection
    void OnCollisionEnter(Collision c)
    {
		OnTriggerEnter(c.collider);
    }
	/// <summary>
	/// Static, so one cleared state is shared by every traffic light.
	/// </summary>
	public static bool cleared = false;
	#endregion
	void OnTriggerEnter(Collider c)
    {
		// Trigger colliders are ignored, and each obstacle fails the challenge at most once.
		if (!c.isTrigger && IsFirstRobotCollision(c) && !cleared )
        	FindObjectOfType<ChallengeManager>().FailedChallenge("You hit an Obstacle!");
	}
}
