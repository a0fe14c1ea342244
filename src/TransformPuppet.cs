/*
 * Eases the object toward the last received pose: PutData stores position and Euler angles, and
 * FixedUpdate closes part of the gap at each step.
 */
using UnityEngine;

public class TransformPuppet : MonoBehaviour, ComponentPuppet {
	public virtual string GetDataName() {
		return name + ":Transform";
	}
	
	#region Lerping
	
	Vector3 correctPlayerPos;
	Quaternion correctPlayerRot;
	#endregion
	#region Unity events
	void Awake() {
		// It stays disabled until the first PutData, so FixedUpdate never pulls the object toward
		// the zero pose.
		enabled = false;	
	}
	
	public virtual void PutData(object data) {
		 float[] ary = (float[])data;
		 correctPlayerPos = new Vector3(ary[0], ary[1], ary[2]);
		 correctPlayerRot = Quaternion.Euler(ary[3], ary[4], ary[5]);
         enabled = true; // Just for smoothing
	}
	
	void FixedUpdate()
	{
		transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.fixedDeltaTime * 5);
		transform.rotation = Quaternion.Slerp(transform.rotation, correctPlayerRot, Time.fixedDeltaTime * 5);
	}
	#endregion
}
