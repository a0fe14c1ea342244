/*
 * Adds a TransformPuppet so recorded poses move this object.
 */
using UnityEngine;

public class SharedObjectPuppet : GameObjectPuppet {
	void Awake() {
		gameObject.AddComponent<TransformPuppet>();
	}
}
