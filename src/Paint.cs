/*
 * Each frame, puts this trail object under the object named Pen. It goes at height 0 while the
 * pen's lowest render bound is at or below 0.054, and at -0.5 otherwise.
 */
using UnityEngine;

public class Paint : MonoBehaviour {
	
	float table = 0.054f;
	GameObject Pen;
	private float midPen;
	private float minPen;
	float penX;
	float penZ;
	private Transform robot;

	void Awake()
	{
		
		GetComponent<TrailRenderer>().enabled = true;
		

	}

	void Update()
	{
		
		// The pen is looked up by name every frame.
		Pen = GameObject.Find("Pen");
		
		midPen = Pen.transform.position.y;
		penX = Pen.transform.position.x;
		penZ = Pen.transform.position.z;
		minPen = Pen.renderer.bounds.min.y;
		if(minPen<=table)
		
		{
			transform.position = new Vector3(penX, 0f, penZ);
		}
		else 
		{
			transform.position = new Vector3(penX,-0.5f,penZ);
		}
	}
}
