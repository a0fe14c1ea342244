/*
 * Hands each descendant ComponentPuppet the value stored under its data name in a recorded frame,
 * and skips those with none.
 */
using UnityEngine;
using System.Collections;

public class GameObjectPuppet : MonoBehaviour {
	public string GetDataName() {
		return name + ":GameObject";
	}
	
	// Put the serialized data
	public void PutData(Hashtable data) {
		foreach(ComponentPuppet p in this.FindComponentsInDescendents<ComponentPuppet>()) {
			object d = data[p.GetDataName()];
			if (d != null) {
				p.PutData(d);
			}
		}
	}
}
