/*
 * Checks the LED colour while the robot is in this trigger. Entry by the first robot collider sets
 * start, and robot exit clears it. Each frame that the emulator is running and start is set,
 * Update compares the sibling LEDCurrentColor's SendColor result with targetColor and fails the
 * challenge on a mismatch.
 */
using UnityEngine;

public class Threshold : RobotCollisionBehaviour
{
    
    public string targetColor;
    
    private Transform robot;
    
    private LEDCurrentColor cc;
    
    private bool start;
    
    private void Awake()
    {
        cc = transform.GetComponent<LEDCurrentColor>();
        ChallengeManager challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        if (challengemanager != null)
        {
            challengemanager.RobotLoaded += this.OnRobotLoad;
        }
    }

    private void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }

    private void Update()
    {
        Debug.Log(start);
        // There is no once flag, so FailedChallenge is called again on every frame the mismatch
        // lasts.
        if (BinderData.EmulatorState == TEmulatorState.esRunning && this.start)
        {
            if (this.cc.SendColor() != this.targetColor)
            {
                ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge(
                    "You did not set the LED");
            }
        }
    }
    
    private void OnTriggerEnter(Collider c)
    {
        if (this.CollisionEnterIsFirstRobot(c))
        {
            this.start = true;
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (this.CollisionExitIsRobot(c))
        {
            this.start = false;
        }
    }
}
