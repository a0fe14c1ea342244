/*
 * Completes the achievement once the robot has stayed inside this trigger for waitTime seconds
 * without leaving. Leaving stops and resets the timer, and an on-screen countdown shows the
 * seconds remaining.
 */
using UnityEngine;

public class Robocci : RobotCollisionBehaviour
{
    private Timer timeInEndzone;
    public float waitTime = 5f; //in seconds

    public string achievement;
    ChallengeManager challengemanager;
    private bool once;

    void Start()
    {
        timeInEndzone = new Timer();
        challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
    }

    void OnGUI()
    {
        // Timer converts to its elapsed seconds, so waitTime 5 after 3.26 s shows 1.7, and the Max
        // keeps it from going below 0.
        GUI.Label(new Rect(10, 10, 200, 20), "CountDown : " + Mathf.Max(0, waitTime - timeInEndzone).ToString("0.0"));
    }

    void Update()
    {
        if (once)
            return;

        // Timer keeps running after completion; once stops further calls.
        if (timeInEndzone >= waitTime)
        {
            once = true;
            challengemanager.CompletedChallenge(achievement);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (CollisionEnterIsBeginRobot(c))
        {
            timeInEndzone.Start();
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (CollisionExitIsEndRobot(c))
        {
            timeInEndzone.Stop();
            // Resetting means a new entry starts the wait from zero.
            timeInEndzone.Reset();
        }
    }

}
