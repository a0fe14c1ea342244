/*
 * Randomly shows at least two of the listed books when the scene starts and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoAttendance : MonoBehaviour
{
	public List<GameObject> books = new List<GameObject>();

	void Start()
	{
		showBooks();
	}

	void showBooks()
	{
		int num = UnityEngine.Random.Range(2,books.Count+1);

		Debug.Log("Num Books: " + num);
		for(int index =0;index<books.Count;index++)
		{
			// Selection sampling: a book is kept with chance picks left over books left. With 2 of
			// 4, the first is kept at 2/4.
			if(UnityEngine.Random.value <= (float)num/(books.Count-index))
			{
				books[index].SetActive(true);
				num--;
			}
			else
			{
				books[index].SetActive(false);
			}

		}
	}
}
