using UnityEngine;

public class GenerateCube : MonoBehaviour
{
	public GameObject objectToSpawn;
	public GameObject currentRobot { get; private set; }
	
	// Use this for initialization
	void Start ()
	{
		currentRobot = ((RobotControl) FindObjectOfType(typeof(RobotControl))).gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown ("space"))
		{
			// Spawns the object 0.65 units in front of the robot, facing the same way.
			Instantiate (objectToSpawn, currentRobot.transform.position + (currentRobot.transform.forward * 0.65f), currentRobot.transform.rotation);
		}
	}
}
