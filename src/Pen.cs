/*
 * Keeps the pen on the ItemHolder and decides where the separate Tip object sits. Tip goes onto
 * the surface height taken from sp1 while the pen is drawing. Otherwise it waits 0.3 below the
 * surface at the world origin. For the LEGO REMBot(Clone) camera target, drawing follows the
 * holder's gripped flag. For any other robot, it follows whether the pen is at or below the
 * surface.
 */
using UnityEngine;

public class Pen : MonoBehaviour {
	
	public GameObject tip;
	float surface;
	GameObject itemHolder;
	
	private Transform RemBot;
	private bool Rem;
	private bool grip;
	
	// Use this for initialization
	void Start () 
	{
		// The inspector value is replaced by the scene object named Tip.
		tip = GameObject.Find("Tip");
		// The surface height is read once at Start.
		surface = GameObject.Find("sp1").transform.position.y;
		itemHolder = GameObject.Find("ItemHolder");
		transform.position = itemHolder.transform.position;
		tip.transform.position= new Vector3(0,surface-.3f,0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		itemHolder = GameObject.Find("ItemHolder");
		
		transform.position = itemHolder.transform.position;
		RemBot = GameObject.Find("Camera").GetComponent<FollowBack>().Target;
		// The robot is recognised by the camera target's name.
		if(RemBot.name =="LEGO REMBot(Clone)")
		{			
			// Rem is never cleared in this class, so it stays true even if the camera target
			// changes later.
			Rem = true;
		}		

		if (Rem)
		{
			grip = GameObject.Find("ItemHolder").GetComponent<HoldObject>().gripped;
			if (grip)
			{
				tip.transform.position= new Vector3(transform.position.x,surface,transform.position.z);
				// While gripped, the pen is held at surface height under the holder.
				transform.position = new Vector3(itemHolder.transform.position.x, surface,  itemHolder.transform.position.z);

			}
			else
			{
				transform.position = itemHolder.transform.position;
				tip.transform.position= new Vector3(0,surface-.3f,0);
			}
		}
		else 
		{
			if (transform.position.y<=surface)
			{
				tip.transform.position= new Vector3(transform.position.x,surface,transform.position.z);

			}
			else
			{
				tip.transform.position= new Vector3(0,surface-.3f,0);

			}
		}
	}
}
