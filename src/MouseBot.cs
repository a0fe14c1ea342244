using UnityEngine;

using System.Collections.Generic;

public class MouseBot : MonoBehaviour {
	
	public List<GameObject> cups = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
		// Shows one random cup out of the first three and hides all others.
		showCup();
	}
	//Sets which cup has the library card
	void showCup()
	{        
		
		for (int index = 0; index < cups.Count; index++) 
		{
			cups[index].SetActive(false);			
		}
		// Picks index 0, 1 or 2 whatever the list length, so cups needs at least three entries.
		int num = UnityEngine.Random.Range(0, 3);
                cups[num].SetActive(true);
    }
}
