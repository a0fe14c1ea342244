/*
 * At Start, hides every ball and then shows five picks from indices 0..5; because repeats are
 * allowed, fewer than five may appear.
 */
using UnityEngine;
using System.Collections.Generic;
public class Classic : MonoBehaviour
{
	public List<GameObject> balls = new List<GameObject>();
	
	void Start()
	{
		showCup();
	}
	
	void showCup(){
		//disable all children
		for (int i=0; i < balls.Count; i++){
			balls[i].SetActive(false);
		}
		
		//enable random children
		for (int i = 0; i < 5; i++){
			int x = Random.Range(0,6);
			balls[x].SetActive(true);
		}
	}
}
