/*
 * Activates one to all of the listed lines at random, hides the others, and shows the chosen count
 * on screen as the number of repairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PipeBotNXT : MonoBehaviour
{
    public List<GameObject> lines = new List<GameObject>();
	
	private int countLines;

    void Start()
    {
        showLines();
    }

    void showLines()
    {
		int num = UnityEngine.Random.Range(1,lines.Count+1);
		// Saved before the loop, because num counts down as lines are kept.
		countLines = num;

		Debug.Log("Num Lines: " + num);
		for(int index =0;index<lines.Count;index++)
		{
			// Selection sampling: with 2 picks among 4 lines, the first is kept at chance 2/4; if
			// kept, the second is kept at 1/3.
			if(UnityEngine.Random.value <= (float)num/(lines.Count-index))
			{
				lines[index].SetActive(true);
				num--;
			}
			else
			{
				lines[index].SetActive(false);
			}

		}
    }
	
	void OnGUI()
	{
		GUI.Label(new Rect(10,10,200,20), "Number of Repairs : " + countLines);
	}
}
