using UnityEngine;
using System.Collections.Generic;

public class Garbage : MonoBehaviour
{
    #region Members

    // A list of garbage that needs to be enabled or not.
    public List<Transform> garbage = new List<Transform>();
    #endregion

    #region Awake
    
    // Called when all the game objects have been loaded.
    void Awake()
    {
        // Hides every entry, then shows one of them.
        foreach (Transform g in garbage)
        {
            g.active = false;
        }
        // The int overload leaves out its upper bound, so any entry may be chosen.
        int randomIndex = Random.Range(0, garbage.Count);
        garbage[randomIndex].active = true;
    }
	#endregion
}
