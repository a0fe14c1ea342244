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
			GameObject projectileInstance = Instantiate (objectToSpawn, new Vector3 (currentRobot.transform.position.x, currentRobot.transform.position.y, currentRobot.transform.position.z) + (currentRobot.transform.forward * 0.65f), currentRobot.transform.rotation) as GameObject;
		}
	}
}
