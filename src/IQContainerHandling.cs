/*
 * Counts cubes that enter this object's trigger and completes the challenge once four have been
 * counted. OnTriggerEnter records one listed cube at a time, and Update scores it on a later
 * frame. In non-EV mode a cube is scored only once the HoldObject found in the scene holds
 * nothing; in EV mode it is scored straight away. The renderer doubles as an indicator: shown
 * while something is held in non-EV mode, and always shown in EV mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class IQContainerHandling : MonoBehaviour
{

    public string slug;
    #region Members
    public List<Transform> cubes = new List<Transform>();
    #endregion

    private Transform robot;
    private GameObject enteredCube;
    private int score = 0;
    private bool scoreZone = false;
    private float randomZ;

    public bool EV;
    bool once;

    void Awake()
    {
        ChallengeManager cm = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        if (cm != null)
        {
            cm.RobotLoaded += OnRobotLoad;
        }
        foreach (Transform c in cubes)
        {
            // Each cube is pushed back along z by a random amount from 0 to 0.061, so placements
            // vary per run.
            randomZ = Random.Range(0f, .061f);
            c.position -= new Vector3(0.0f, 0.0f, randomZ);
        }
    }

    #region RobotLoaded event subscriber

    // Event subscriber for the robot loaded event.
    void OnRobotLoad(Transform robot)
    {
        this.robot = robot;
    }
    #endregion

    void Update()
    {
        if (!EV)
        {
            HoldObject ho = FindObjectOfType(typeof(HoldObject)) as HoldObject;
            Debug.Log("ball to destory" + score);
            if (ho.holding != null)
            {
                transform.renderer.enabled = true;
            }
            else if (ho.holding == null && scoreZone == true && enteredCube != null)
            {
                transform.renderer.enabled = false;
                score += 1;
                // Turning the scored cube's collider into a trigger takes it out of solid
                // collisions, and clearing scoreZone lets the next cube be recorded.
                enteredCube.collider.isTrigger = true;
                scoreZone = false;
            }
            else transform.renderer.enabled = false;
        }
        else
        {
            transform.renderer.enabled = true;
            if (scoreZone == true && enteredCube != null)
            {
                score += 1;
                enteredCube.collider.isTrigger = true;
                scoreZone = false;
            }
        }
        if (score >= 4 && !once)
        {
            // once keeps CompletedChallenge to a single call while score goes on rising past 4.
            once = true;
            (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(slug);
        }

    }

    void OnTriggerEnter(Collider c)
    {
        // A second cube is ignored while scoreZone is true, until the first has been scored.
        if (cubes.Contains(c.transform) && scoreZone == false)
        {
            enteredCube = c.gameObject;
            scoreZone = true;
        }
    }
}
