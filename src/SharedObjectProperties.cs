using UnityEngine;

public class SharedObjectProperties : MonoBehaviour {
	/// <summary>
	/// Serialized per instance and zero by default.
	/// </summary>
	public int ID = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
