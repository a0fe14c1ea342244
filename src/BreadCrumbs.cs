/*
 * Draws a right-aligned breadcrumb box built from the current level's name, shown only while the
 * camera is in over-the-shoulder mode. Awake splits the level name on '/', replaces the first part
 * with a display title and picks the matching tab style. OnGUI reads the camera mode from the
 * SwitchCamera on the same object or, when there is none, from FollowBackSwitchCam.
 */
using UnityEngine;

public class BreadCrumbs : MonoBehaviour 
{
	public GUIStyle[] tabs;
	public GUIStyle breadCrumbText;
	public GUIStyle breadCrumbStyle;
	public Rect breadCrumbsRect;
	
	private string[] breadCrumbs;
	private GUIContent breadString;
	private int tabIndex;
	private SwitchCamera sc;
	private FollowBackSwitchCam fb;
	
	void Awake()
	{
		sc = GetComponent<SwitchCamera>();
		// fb is looked up only when SwitchCamera is absent, and OnGUI then reads fb without a
		// check, so one of the two components must be present.
		if(sc == null)
			fb = GetComponent<FollowBackSwitchCam>();
		
		breadCrumbs = LevelInfo.current.name.Split('/');
		
		switch(breadCrumbs[0].ToLower())
		{
			case "movement":
			// An unknown category falls back to Basic Movement with tab 0, as the default label
			// shares this case.
			default:
				breadCrumbs[0] = "Basic Movement";
				tabIndex = 0;
				break;
			case "sensing":
				breadCrumbs[0] = "Sensors";
				tabIndex = 1;
				break;
			case "program flow":
				breadCrumbs[0] = "Program Flow";
				tabIndex = 2;
				break;
			case "search and rescue":
				breadCrumbs[0] = "Search and Rescue";
				tabIndex = 3;
				break;
			case "remote control":
				breadCrumbs[0] = "Remote Control";
				tabIndex = 4;
				break;
			case "utility tables":
				breadCrumbs[0] = "Utility Tables";
				tabIndex = 5;
				break;
		}
	}
	
	void OnGUI()
	{
		if(sc != null)
		{
			if(sc.currentCamera == SwitchCamera.eCamera.OverTheShoulder)
			{
				// The level name must have at least two '/'-separated parts, because the second
				// part is read here.
				breadString = new GUIContent(breadCrumbs[0] + " > " + breadCrumbs[1]);
				float x = GUI.skin.label.CalcSize(breadString).x;
				breadCrumbStyle.fixedWidth = x + 45;
				// The box is the text width plus 45, placed 5 pixels inside an 800-wide layout;
				// for example, text 155 wide gives a width of 200 and x = 800 - 200 - 5 = 595.
				breadCrumbsRect.x = 800 - breadCrumbStyle.fixedWidth - 5;
				
				GUILayout.BeginArea(breadCrumbsRect, breadCrumbStyle);
					GUILayout.BeginHorizontal();
						GUILayout.Label(GUIContent.none, tabs[tabIndex]);
						GUILayout.Label(breadString, breadCrumbText);
					GUILayout.EndHorizontal();
				GUILayout.EndArea();
			}
		}
		else if(fb.currentCamera == FollowBackSwitchCam.eCamera.OverTheShoulder)
		{
			breadString = new GUIContent(breadCrumbs[0] + " > " + breadCrumbs[1]);
			float x = GUI.skin.label.CalcSize(breadString).x;
			breadCrumbStyle.fixedWidth = x + 45;
			breadCrumbsRect.x = 800 - breadCrumbStyle.fixedWidth - 5;
			
			GUILayout.BeginArea(breadCrumbsRect, breadCrumbStyle);
				GUILayout.BeginHorizontal();
					GUILayout.Label(GUIContent.none, tabs[tabIndex]);
					GUILayout.Label(breadString, breadCrumbText);
				GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}
}
