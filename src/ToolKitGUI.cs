/*
 * Draws the measurement toolkit's control window with three buttons that drive a Toolkit: an
 * ON/OFF toggle, a MULTIPLE WP mode switch and a Clear. MeasurementToolON mirrors the toolkit's on
 * state, seeded from GlobalVarsMeasurementToolKit._IsON in Start and flipped locally when the
 * toggle is pressed.
 */
using System;
using System.Linq;
using UnityEngine;

public class ToolKitGUI : MonoBehaviour {

    public Rect ToolKitWindowRect = new Rect(542.7f, 516.1f, 300, 50);
    public GUISkin MeasurementKitSkin;
    public bool horizontal = false;
    public Toolkit MeasurementKit;

    public bool MeasurementToolON = false;

    public bool MeasureWindowDraggable = true;

	// Use this for initialization
	private  void Start () {

            MeasurementToolON = GlobalVarsMeasurementToolKit._IsON;
      
    }
	
	// Update is called once per frame
	private void Update () {
	}

	public bool MouseOver () 
	{
        Vector2 mousePos = Input.mousePosition;
        // Input.mousePosition counts y from the bottom of the screen while GUI rects count from
        // the top; with a 600-pixel screen, mouse y 100 becomes 500.
        mousePos.y = Screen.height - Input.mousePosition.y;
		return ToolKitWindowRect.Contains (mousePos);
	}
	void OnGUI () 
	{
		GUI.skin = MeasurementKitSkin;
		GUIStyle tkSkin = MeasurementKitSkin.window;

		// Assigning the returned rect back keeps the position after the window is dragged.
		ToolKitWindowRect = GUI.Window (999, ToolKitWindowRect, MeasurementWindowLoop, "", tkSkin);
	}
	void MeasurementWindowLoop(int id){

		if (MeasurementKit) {

            if (horizontal) {
				GUILayout.BeginHorizontal ();
			}else{
				GUILayout.BeginVertical ();
			}
				// The label names the action the press performs, so it reads OFF while the tool is
				// on.
				if(GUILayout.Button (MeasurementToolON?"OFF":"ON",MeasurementToolON?MeasurementKitSkin.customStyles[0]:MeasurementKitSkin.customStyles[1])){

                MeasurementToolON=!MeasurementToolON;
                MeasurementKit.TurnONOFF (MeasurementToolON);

				}
				GUIStyle rightStyle;
			if (MeasurementToolON) {
				rightStyle = MeasurementKit.GetMode () == Toolkit.WPMode.MULTIPLE ? MeasurementKitSkin.customStyles [4] : MeasurementKitSkin.customStyles [5];
			} else {
				rightStyle = MeasurementKitSkin.customStyles [6];
			}
			if(GUILayout.Button ("MULTIPLE WP",rightStyle)){
				if (MeasurementToolON) {
					// Multiple mode toggles off to NONE; from NONE, waypoints are cleared first
					// only if the mode before was SINGLE; from any other mode they are cleared
					// before switching. Presses are ignored while the tool is off.
					if (MeasurementKit.GetMode () == Toolkit.WPMode.MULTIPLE) {
						MeasurementKit.SetWPModeNone ();
					} else if (MeasurementKit.GetMode () == Toolkit.WPMode.NONE) {
						
						if (MeasurementKit.GetPrevMode () == Toolkit.WPMode.SINGLE) {
							MeasurementKit.ClearWayPoints ();
						}
						MeasurementKit.SetMultipleWPMode ();

					} else {
						MeasurementKit.ClearWayPoints ();
						MeasurementKit.SetMultipleWPMode ();
					}
				}
			}
			GUIStyle ClearStyle;
			if (MeasurementToolON) {
				ClearStyle = MeasurementKit.getUSERTapeCount () > 0 ? MeasurementKitSkin.customStyles [3] : MeasurementKitSkin.customStyles [2];
			} else {
				ClearStyle = MeasurementKitSkin.customStyles [7];
			}
			if(GUILayout.Button ("Clear",ClearStyle)){
				if (MeasurementToolON) {
					    MeasurementKit.ClearWayPoints ();
                }
			}
			if (horizontal) {
				GUILayout.EndHorizontal ();
			}else{
				GUILayout.EndVertical ();
			}
            
            if (MeasureWindowDraggable)
                GUI.DragWindow();
		}
	}
}
