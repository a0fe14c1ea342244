using System.Collections.Generic;
using UnityEngine;

/**
 * Used for counting the obstacle course zones that the robot has passed through.
 * After passing through all zones, the end zone is activated.
 */
public class ObstacleCourseZoneCounter : MonoBehaviour
{
    /// <summary>
    /// Switches endZone on and fakeEndZone off once every listed zone has been passed.
    /// </summary>
    public List<ObstacleCourseZone> zones = new List<ObstacleCourseZone>();
    private HashSet<ObstacleCourseZone> passedZones;
    public GameObject endZone, fakeEndZone;

    void Start()
    {
        passedZones = new HashSet<ObstacleCourseZone>();

        foreach (ObstacleCourseZone zone in zones)
        {
            zone.PassedZone += PassedZone;
        }
    }

    private void PassedZone(ObstacleCourseZone z)
    {
        // The set ignores repeats, so passing a zone twice does not count twice.
        passedZones.Add(z);

        // SetEquals ignores duplicates in zones, so listing a zone twice still needs it passed
        // only once.
        if (passedZones.SetEquals(zones))
        {
            endZone.SetActive(true);
            fakeEndZone.SetActive(false);
        }
    }
}
