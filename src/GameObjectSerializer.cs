using UnityEngine;
using System.Collections;
using System.Linq;

public class GameObjectSerializer : MonoBehaviour {
	public bool HasData() {
        // True when any descendant serializer reports a change.
        return this.FindComponentsInDescendents<ComponentSerializer>().Any(s => s.HasData());
    }
	
	public string GetDataName() {
		return name + ":GameObject";
	}
	
	// Get only the data that has changed since launch
	public Hashtable GetData() {
		Hashtable data = new Hashtable();
		foreach(ComponentSerializer s in this.FindComponentsInDescendents<ComponentSerializer>()) {
			if (s.HasData()) {
				// Hashtable.Add throws on a duplicate key, so two descendant serializers with the
				// same name fail here.
				data.Add(s.GetDataName(), s.GetData());	
			}
		}
		return data;
	}
	
	// Get all data, even if it hasn't changed
	public Hashtable GetFullState() {
		Hashtable data = new Hashtable();
		foreach(ComponentSerializer s in this.FindComponentsInDescendents<ComponentSerializer>()) {
			data.Add(s.GetDataName(), s.GetData());	
		}
		return data;
	}
}
