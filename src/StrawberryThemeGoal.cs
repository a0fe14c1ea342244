/*
 * Goal trigger that sorts plants by their root object's name. A green goal accepts only roots
 * named "green"; any other goal accepts only the rest. A wrong plant fails the challenge. An
 * accepted plant is counted once and deactivated, and UpdateScore returns that count. A robot
 * entering either goal is pushed away and fails the challenge.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrawberryThemeGoal : RobotCollisionBehaviour
{
    
    public bool greenGoal;
    
    private bool fail;
    
    private List<Transform> plantCount = new List<Transform>();
    
    private void OnTriggerEnter(Collider c)
    {
        if (CollisionEnterIsRobot(c))
        {
            // Pushes the robot's root body along world +z with an impulse of 35 before failing the
            // challenge.
            c.transform.root.GetComponent<Rigidbody>().AddForce(Vector3.forward * 35f, ForceMode.Impulse);
            ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge(
                "Robots are not allowed in the warehouse!");
        }
        else if (this.greenGoal)
        {
            Debug.Log(c.name);
            // Any root not named "green" fails here and sets fail, which stops all later plants
            // from being counted.
            if (c.transform.root.name != "green")
            {
                this.fail = true;
                ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("That was a bad plant");
            }
            else if (!this.plantCount.Contains(c.transform.root) && !fail)
            {
                // Counting by root, then deactivating it, keeps a plant with several colliders
                // from being counted more than once.
                this.plantCount.Add(c.transform.root);
                c.transform.root.active = false;
            }
            else
            {
                return;
            }
        }
        else if (c.transform.root.name == "green")
        {
            ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("That was a good plant");
            fail = true;
        }
        else if (!this.plantCount.Contains(c.transform.root) && !fail)
        {
            this.plantCount.Add(c.transform.root);
            c.transform.root.active = false;
        }
        else
        {
            return;
        }
    }
    
    public int UpdateScore()
    {
        return this.plantCount.Count;
    }
}
