using UnityEngine;

public class LightIndicator : MonoBehaviour
{
    #region Members

    // Array of material for green and red indicators.
    public Material[] greenLight;
    public Material[] redlight;

    // Trigger member.
    public LightIndicatorTrigger lightTrigger;
    #endregion

    #region Private members

    private bool once;
    #endregion

    #region Awake

    // Called when game loads.
    void Awake()
    {
        // Initializing variables.
        renderer.materials = redlight;
        once = false;
    }
    #endregion
    #region Update

    // Called once per frame.
    void Update()
    {
        // The once flag stops the materials array being reassigned on every frame.
        if (lightTrigger.triggered && !once)
        {
            renderer.materials = greenLight;
            once = true;     
        }
    }
    #endregion
}
