/*
 * Lays out the room types. It optionally shuffles the rooms list, swaps firstRoom into slot 0,
 * then moves each roomTypes[i] to the pose of rooms[i]. When the robot loads, it mounts
 * rearPayLoad on the robot's rear tray attachment. In random mode the endzone is activated once
 * all Checkpoints are passed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SearchAndRescue : MonoBehaviour
{
	public Transform endzone;
	public List<Transform> rooms = new List<Transform>();
	public List<Transform> roomTypes = new List<Transform>();
	public bool randomRooms;
	public int firstRoom;

	private int i;
	public Transform robot;
	private Transform backTray;
	public Transform rearPayLoad;

	void Awake()
	{
		ChallengeManager challengeManager = (ChallengeManager)FindObjectOfType (typeof(ChallengeManager));
		if (challengeManager != null) {
			challengeManager.RobotLoaded += OnRobotLoad;
		}

		if (randomRooms) {
			ShuffleArray (rooms);
		}

		// The swap runs after the shuffle, so firstRoom indexes the shuffled order.
		if (firstRoom != 0) {
			Transform temp = rooms [firstRoom];
			rooms [firstRoom] = rooms [0];
			rooms [0] = temp;
		}

		foreach (Transform trans in rooms) {
			Debug.Log (trans.name);
			// roomTypes needs at least as many entries as rooms; i is a field starting at 0.
			roomTypes[i].position = trans.position;
			roomTypes[i].rotation = trans.rotation;
			++i;
		}

	}

	void OnRobotLoad(Transform robot)
	{
		this.robot = robot;

		if (rearPayLoad != null) {
			backTray = robot.FindInChildren ("iqAttachment_rearTray");
			backTray.active = true;
			rearPayLoad.parent = backTray;
			rearPayLoad.localEulerAngles = new Vector3 (16f, 0f, -180f);
			rearPayLoad.localPosition = new Vector3 (.0017f, .016f, .0651f);
			rearPayLoad.localScale = new Vector3 (.06f, .035f, .07f);
		}
	}

	void Update()
	{
		if (FindObjectsOfType (typeof(Checkpoint)).Cast<Checkpoint> ().All (x => x.passed == true) && randomRooms) {
			endzone.active = true;
		}
	}

	static void ShuffleArray<T>(List<T> array)
	{
		System.Random r = new System.Random ();
		// Fisher–Yates: each step swaps slot i with a random j in 0..i. Next excludes its upper
		// bound, hence i + 1.
		for (int i = array.Count - 1; i > 0; i--) {
			int j = r.Next (0, i + 1);
			T tmp = array [j];
			array [j] = array [i];
			array [i] = tmp;
		}
	}
}
