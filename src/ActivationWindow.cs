using UnityEngine;
using com.softwarekey.Client.RVW;

public class ActivationWindow : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Close() {
	}
}
