/*
 * Moves this holder object along with the robot's "ItemHolder" point, and keeps it from sinking
 * once the pen reaches the table. Awake finds that point through OnRobotLoad, either straight away
 * or when ChallengeManager raises RobotLoaded. Awake also reads the table height from the object
 * named "sp1". Each frame, Update places the holder at the point plus a rotated, scaled offset.
 * The first time the "Pen" bounds reach table height, Update latches the holder height. After that
 * it clamps the holder to that height while the pen stays low.
 */
using UnityEngine;

public class ItemHolder : MonoBehaviour
{
    public Vector3 OffSet;

    /// <summary>
    /// Lowest world y of the "Pen" renderer's bounds, read again every frame in Update.
    /// </summary>
    private float minPen;

    private float penX;

    private float penZ;

    private float penY;

    private float latchedHeight;

    private bool onTable;

    /// <summary>
    /// Default table height. Awake replaces it with the y position of the object named "sp1".
    /// </summary>
    private float table = 0.05f;

    private GameObject FrontOfBot;

    private void Awake()
    {
        onTable = true;

        ChallengeManager challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));

        if (challengemanager == null)
        {
            Debug.LogError("Could not find ChallengeManager in SwitchCamera.cs!");
        }
        else
        {
            challengemanager.RobotLoaded += this.OnRobotLoad;
            // Covers a robot that was already loaded before the RobotLoaded subscription above was
            // made.
            if (challengemanager.currentRobot)
            {
                this.OnRobotLoad(challengemanager.currentRobot.transform);
            }
        }
        table = GameObject.Find("sp1").transform.position.y;
    }

    private void OnRobotLoad(Transform robot)
    {
        this.FrontOfBot = GameObject.Find("ItemHolder");
    }

    private void Update()
    {
        // Nothing to follow before the robot's "ItemHolder" point is found.
        if (FrontOfBot == null)
            return;
        this.penX = FrontOfBot.transform.position.x;
        this.penZ = FrontOfBot.transform.position.z;
        this.penY = FrontOfBot.transform.position.y;

        minPen = GameObject.Find("Pen").renderer.bounds.min.y;

        // OffSet is scaled per axis by this object's world scale and then rotated into the front
        // point's orientation. For example, OffSet (0,0,1) with lossyScale (2,2,2) puts the holder
        // 2 units ahead along the front point's forward axis.
        this.transform.position = FrontOfBot.transform.position + FrontOfBot.transform.rotation * Vector3.Scale(OffSet, this.transform.lossyScale);

        // The first time the pen's lowest point reaches table height, the holder height is latched
        // into latchedHeight.
        if (minPen <= table && onTable)
        {
            latchedHeight = FrontOfBot.transform.position.y;
            this.transform.position = new Vector3(penX, latchedHeight, penZ);
            onTable = false;
        }
        // After latching, the holder is kept at latchedHeight whenever the front point is at or
        // below it and the pen is under a fixed limit, so it cannot drop further while the pen is
        // down.
        if (minPen <= 0.06f && penY <= latchedHeight)
        {
            this.transform.position = new Vector3(penX, latchedHeight, penZ);
        }
    }
}
