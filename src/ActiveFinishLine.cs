/*
 * Activates only the finish marker that matches the level's starting point, which is sp1Finish for
 * "sp1" and sp2Finish for anything else.
 */
using UnityEngine;

public class ActiveFinishLine : MonoBehaviour {
	public Transform sp1Finish;
	public Transform sp2Finish;
	
	void Awake() {
		sp1Finish.active = false;
		sp2Finish.active = false;
		
		if ( LevelInfo.currentStartingPoint.name == "sp1" )
			sp1Finish.active = true;
		else
			sp2Finish.active = true;
	}
}
