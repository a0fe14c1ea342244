using UnityEngine;

public class CrateTriggerScore : RobotCollisionBehaviour
{
	void OnTriggerEnter(Collider c)
	{
		if(CollisionEnterIsRobot(c))
		{
			//flip robot and lift him up
			c.transform.root.GetComponent<Rigidbody>().AddForce(
				Vector3.forward*20 + 
				Vector3.up*20 + 
				Vector3.right*10, 
				ForceMode.Impulse);
			
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("Robots are not allowed in the warehouse!");
		}
		else if(c.CompareTag("Grabbable"))
		{		
			//mark it as scored - so we can remember it in the max level
			c.GetComponent<CrateScored>().scored = CrateScored.CrateScoring.scored;
			//we don't want to be able to have them interact with it much more
			c.enabled = false;
			c.renderer.enabled = false;
			c.rigidbody.isKinematic = true;
		}
	}
}
