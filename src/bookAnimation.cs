/*
 * A coroutine sweeps this object along x, up past 0.4 and then down past -0.4, and repeats. On
 * each frame it starts a small coroutine that nudges the shared deltaX by 0.01 times the frame
 * time, then shifts the position by deltaX. This makes the speed build up within each sweep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bookAnimation : MonoBehaviour
{	
	Transform myBook;
	private float deltaX;

	void Start ()
	{
		myBook = transform;
		StartCoroutine(moveAnimation());
	}
	
	IEnumerator moveAnimation()
	{
		deltaX = 0;
		while(myBook.position.x < 0.4f)
		{
			yield return 10;
			StartCoroutine(this.count("right"));
			myBook.position += new Vector3(deltaX,0,0);
		}
		
		// Resetting deltaX here makes each sweep start from rest.
		deltaX = 0;
		while(myBook.position.x > -0.4f)
		{
			yield return 10;
			StartCoroutine(this.count("left"));
			myBook.position += new Vector3(deltaX,0,0);
		}
		
		StartCoroutine(moveAnimation());
	}
	
	IEnumerator count (string side)
	{
		switch (side) {
		case "left":
			deltaX -= (0.01f * Time.deltaTime);
			yield return 5;
			break;
		case "right":
			deltaX += (0.01f * Time.deltaTime);
			yield return 5;
			break;
		}
	}
}
