/*
 * Connects a scene to one shared measurement toolkit object: Start reuses the existing clone found
 * by name or instantiates the prefab, then pushes this scene's goals, on/off state and terrain
 * layer index into its Toolkit.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeasurementToolKitControl : MonoBehaviour {
	
	public List<GameObject> GoalsToTrack = new List<GameObject>();
	public GameObject ToolkitPref;

    public int RVWOTerrainLayerIndex=8;

    private bool shallIAttachRobotToWayPoint = false;
	// Use this for initialization
	private void Start () {

		GameObject toolkitobj= GameObject.Find ("MeasurementToolkit(Clone)");

		if (!toolkitobj) {
			toolkitobj = GameObject.Instantiate (ToolkitPref) as GameObject;
		} else {
			// Only a toolkit that already existed gets its starting waypoint reattached to a
			// robot, done once from Update.
			shallIAttachRobotToWayPoint = true;
		}

		toolkitobj.GetComponent<Toolkit>().GoalsToTrack = GoalsToTrack;
		toolkitobj.GetComponent<Toolkit>().TurnONOFF (GlobalVarsMeasurementToolKit._IsON);
        toolkitobj.GetComponent<Toolkit>().RVWOTerrainLayerIndex = RVWOTerrainLayerIndex;
    }
	
	// Update is called once per frame
	void Update () {
		if (shallIAttachRobotToWayPoint) {
			if (GameObject.Find ("MeasurementToolkit(Clone)")) {
				shallIAttachRobotToWayPoint = false;
				GameObject.Find ("MeasurementToolkit(Clone)").GetComponent<Toolkit> ().FindRobotForStartingWayPoint ();
			}
		}
	}
}
