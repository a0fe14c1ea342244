using UnityEngine;

/// <summary>
/// Map overlay support class.
/// </summary>
public class SelectableOverlay : MonoBehaviour
{
    #region Inspector members
    /// <summary>
    /// Zone to hit to toggle map overlay.
    /// </summary>
    public Rect buttonRect;
    /// <summary>
    /// Hit zone skin.
    /// </summary>
    public GUIStyle button;

	/// <summary>
    /// Screen area for overlay image.
    /// </summary>
    public Rect overlayRect;
	/// <summary>
    /// Overlay image.
    /// </summary>
    public Texture2D overlay;
	
	/// <summary>
	/// Level of item on GUI.
	/// </summary>
	public int depth = -100;
	
	/// <summary>
	/// Show the image over the entire level.
	/// </summary>
	public bool overlayShowing;
    #endregion

	void OnGUI()
	{
		// Lower depth draws on top, so -100 sits above GUI at the default depth.
		GUI.depth = depth;
		
		// The state is held in the public field, so it lasts between frames and can be preset.
		overlayShowing = GUI.Toggle(buttonRect, overlayShowing, GUIContent.none, button);
		
		if (overlayShowing)
			DrawOverlay();
	}
	
	/// <summary>
	/// Virtual so a subclass can draw something other than a single texture.
	/// </summary>
	protected virtual void DrawOverlay()
	{
		GUI.DrawTexture(overlayRect, overlay);
	}
}
