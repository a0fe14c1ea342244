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
        // The int overload returns 0 or 1, so only the first two list entries are ever chosen. The
        // list needs at least two.
        int randomIndex = Random.Range(0, 2);
        garbage[randomIndex].active = true;
    }
	#endregion
}
