using UnityEngine;
using System.Collections.Generic;

public class LegoCrateSwitch : MonoBehaviour {
    #region Members
    public List<Transform> crates = new List<Transform>();
    #endregion

    #region ChangeGreen

    // Toggle a crate to color green.
    public void ChangeGreen()
    {
        // Each method shows one crate by list position: 0 green, 1 red, 2 yellow, 3 blue. The list
        // needs four entries.
        crates[0].active = true;
    }
    #endregion
    
    #region ChangeRed

    // Toggle a crate to color red.
    public void ChangeRed()
    {
        crates[1].active = true;
    }
    #endregion
    #region ChangeYellow

    // Toggle a crate to color yellow.
    public void ChangeYellow()
    {
        crates[2].active = true;
    }
    #endregion
    #region ChangeBlue
    
    // Toggle a crate to color blue.
    public void ChangeBlue()
    {
        crates[3].active = true;
    }
    #endregion
}
