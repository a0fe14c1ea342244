/*
 * Adds a TransformSerializer so this object's pose is recorded.
 */
using UnityEngine;

public class SharedObjectSerializer : GameObjectSerializer {
	void Awake() {
		gameObject.AddComponent<TransformSerializer>();
	}
}
