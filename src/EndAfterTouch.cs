using UnityEngine;

public class EndAfterTouch : RobotCollisionBehaviour
{
    public string achievement;
    public float distance;
    public float distanceFromBox = 0.25f;

    bool once = false;

    void Update()
    {
        // currentRobot is read every frame with no null check, so a robot must exist before this
        // runs.
        distance = Vector3.Distance(currentRobot.transform.position, this.transform.position);

        if (BinderData.EmulatorState != TEmulatorState.esStopped)
        {
            // check distance so we know if it's better to get checked
            // specifically for box16_distance_sensor
            if (distance < distanceFromBox && once == false)
            {
                once = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(achievement);
            }
        }
    }


    //triggers when robot enters object with collider !isTrigger
    void OnCollisionEnter(Collision c)
    {
        OnTriggerEnter(c.collider);
    }

    // Triggers when anything enters the collider
    void OnTriggerEnter(Collider c)
    {
        Debug.Log("This game object was set to " + gameObject.collider.isTrigger);
        // If this collider is triggered and it's the first robot that entered.
        // Win the game if the object itself is NOT a trigger (because this is an end point).

        if (c.isTrigger == false && IsFirstRobotCollision(c) && gameObject.collider.isTrigger == false && once == false)
        {
            once = true;
            if (BinderData.EmulatorState != TEmulatorState.esStopped)
            {
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(achievement);
            }
            else //otherwise you missed the target and failed the challenge
            {
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).FailedChallenge("You did not complete the challenge.");
            }
        }



    }
}
