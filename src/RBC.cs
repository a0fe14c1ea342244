/*
 * Reads the process command line once the session is online and uses it to choose the platform,
 * robot and product table, and optionally a level and start point, then loads that level's scene.
 * Update polls each frame and calls parseRBCData a single time, guarded by a static flag.
 * parseRBCData first collects the arguments into local selections, then resolves them in order:
 * platform, robot, product table, level and start point. Each step reads the global current value
 * set by the step before, so the order of the blocks matters. Two static strings record the raw
 * arguments and the resolved level key for inspection elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RBC : MonoBehaviour {

	/// <summary>
	/// Collects every command-line argument, each with a leading space. It is appended to and never
	/// cleared.
	/// </summary>
	public static string inputStringforDebugging = string.Empty;
	/// <summary>
	/// Holds the loaded product's name, then the combined "area/title" level key when a level was
	/// requested. It stays empty if no product table was loaded.
	/// </summary>
	public static string inputStringforDebugging2 = string.Empty;
	/// <summary>
	/// Static, so it is shared by every RBC instance and keeps its value across scene loads in the
	/// same run. Once it is set, no later RBC parses the arguments again, so a level scene that
	/// contains an RBC does not trigger another load of itself.
	/// </summary>
	static bool bHasRBCAlreadyRun = false;
	/// <summary>
	/// Unity calls this each frame; after the single parse it only tests the flag.
	/// </summary>
	void Update()
	{
		// Parsing waits until Session.current.IsOnline() is true and is retried each frame until
		// then. The flag is set only after parseRBCData returns.
		if(!bHasRBCAlreadyRun && Session.current.IsOnline())
		{
			parseRBCData();
			//Force Level if Command Line Passed - RBC
			bHasRBCAlreadyRun = true;
		}
	}

	/// <summary>
	/// Within each group, later arguments override earlier ones because every match simply
	/// reassigns its variable: "ev3 vex" ends with platform "VEXIQ". Arguments that match no case
	/// are ignored.
	/// </summary>
	void parseRBCData()
	{
		// Null means the group was not given. Area and title are always assigned together, so they
		// are either both null or both set.
		string platform = null, robot = null, area = null, title = null;
		// -1 means no start point was requested; the sp cases map sp1..sp9 to zero-based indexes
		// 0..8.
		int startpoint = -1;

		// GetCommandLineArgs returns the executable name as its first element, so that entry is
		// scanned as well. It only matters if it equals one of the keys.
		string[] args = System.Environment.GetCommandLineArgs();
		for( int i = 0; i < args.Length; i++ )
		{
			// Recorded before matching, so unrecognized arguments also appear in the debug string.
			inputStringforDebugging += " " + args[i];
			
			// Lowered without the current culture, so an "I" matches under every culture.
			switch(args[i].ToLowerInvariant())
			{
			//platforms
			case "-vex":
			// Platforms accept both dashed and bare forms, and "vex" selects the same entry as
			// "vexiq". The value is a name looked up in PlatformInfo.List later, not an enum.
			case "vex":
			case "-vexiq":
			case "vexiq":
				platform = "VEXIQ";
				break;
			case "-nxt":
			case "nxt":
				platform = "NXT";
				break;
			case "-ev3":
			case "ev3":
				platform = "EV3";
				break;
			
			//robots
				//VEX IQ
			case "vexiqclawbot":
				// Robot keys map to display names that are looked up in RobotInfo.List. A name
				// missing from that list falls back to a platform-based default below.
				robot = "Clawbot IQ";
				break;
			case "vexiqclawbotarm":
				robot = "Clawbot IQ - Arm Up";
				break;
			case "vexiqclawbotline":
				robot = "Clawbot IQ - Line Tracking";
				break;
			case "vexiqclawbotobstacle":
				robot = "VEX IQ Clawbot - Obstacle Detection";
				break;
			case "mammalbot":
				robot = "Mammal Bot";
				break;
			case "buggybot":
				robot = "Buggy Bot";
				break;
			case "anemobot":
				robot = "AnemoBot";
				break;
				//EV3
			case "ev3bot":
				robot = "EV3";
				break;
			case "ev3botarmtouch":
				robot = "EV3 - Arm Touch";
				break;
			case "ev3botcolorfront":
				robot = "EV3 - Color Front";
				break;
			case "ev3dualcolor":
				robot = "EV3 - Dual Color";
				break;
			
			//guide sections
				//VEXIQ
			case "iqfirstprogram":
				// Each guide key sets both area and title. The pair is later joined as
				// "AREA/Title" to find the level, so the title text must match the level name in
				// the product table exactly.
				area = "MOVEMENT";
				title = "First Program";
				break;
			case "iqmovingforward":
				area = "MOVEMENT";
				title = "Moving Forward";
				break;
			case "iq50cm":
				area = "MOVEMENT";
				title = "50 cm Challenge";
				break;
			case "iqtryitmovement":
				area = "MOVEMENT";
				title = "Try It: Moving Forward";
				break;
			case "iqarmcontrol":
				area = "MOVEMENT";
				title = "Arm Control";
				break;
			case "iqgrippercontrol":
				area = "MOVEMENT";
				title = "Gripper Control Challenge";
				break;
			case "iqcargotransport":
				area = "MOVEMENT";
				title = "Cargo Transport Challenge";
				break;
			case "iqsensabot":
				area = "MOVEMENT";
				title = "Sensabot Challenge";
				break;
			case "iqturning":
				area = "MOVEMENT";
				title = "Turning";
				break;
			case "iqtryitturning":
				area = "MOVEMENT";
				title = "Try It: Turning";
				break;
			case "iq90degree":
				area = "MOVEMENT";
				title = "90 Degree Turn Challenge";
				break;
			case "iqorchard1":
				area = "MOVEMENT";
				title = "Orchard Challenge";
				break;
			case "iqrobomatchchallenge":
				area = "MOVEMENT";
				title = "Robomatch Challenge";
				break;
			case "iqmoveuntiltouch":
				area = "SENSING";
				title = "Move Until Touch";
				break;
			case "iqtryittouchset":
				area = "SENSING";
				title = "Try It: Forward Until Touch";
				break;
			case "iqvacuum":
				area = "SENSING";
				title = "Vacuum";
				break;
			case "iqarmposition":
				area = "SENSING";
				title = "Arm Position Challenge";
				break;
			case "iqtouchsensorchallenge":
				area = "SENSING";
				title = "Touch Sensor Challenge";
				break;
			case "iqforwarduntilnear":
				area = "SENSING";
				title = "Forward Until Near";
				break;
			case "iqthresholdvalue":
				area = "SENSING";
				title = "Threshold Value";
				break;
			case "iqtryitsonarset":
				area = "SENSING";
				title = "Try It: Forward Until Near";
				break;
			case "iqmoveuntilfar":
				area = "SENSING";
				title = "Move Until Far";
				break;
			case "iqmaze":
				area = "SENSING";
				title = "Maze Challenge";
				break;
			case "iqturnforanglepart1":
				area = "SENSING";
				title = "Turn For Angle Part 1";
				break;
			case "iqturnforanglepart2":
				area = "SENSING";
				title = "Turn For Angle Part 2";
				break;
			case "iqtunrright":
				area = "SENSING";
				title = "Turn Right";
				break;
			case "iqtryitgyroset":
				area = "SENSING";
				title = "Try It: Turn for Angle";
				break;
			case "iqgyrosensorchallenge":
				area = "SENSING";
				title = "Gyro Lap";
				break;
			case "iqmower":
				area = "SENSING";
				title = "Mower Challenge";
				break;
			case "iqmoveuntilcolor":
				area = "SENSING";
				title = "Forward Until Red";
				break;
			case "iqtryitcolorset":
				area = "SENSING";
				title = "Try It: Forward Until Color";
				break;
			case "iqstopandgo":
				area = "SENSING";
				title = "Stop And Go";
				break;
			case "iqtrafficlights":
				area = "SENSING";
				title = "Traffic Lights Challenge";
				break;
			case "iqforwardtostopline":
				area = "SENSING";
				title = "Forward To Stop Line";
				break;
			case "iqmoveloop":
				area = "PROGRAM FLOW";
				title = "Move Loop";
				break;
			case "iqsquaredance":
				area = "PROGRAM FLOW";
				title = "Square Dance";
				break;
			case "iqmoveloopcount":
				area = "PROGRAM FLOW";
				title = "Move Loop Count";
				break;
			case "iqtryitloopsset":
				area = "PROGRAM FLOW";
				title = "Try It: Loops";
				break;
			case "iqsquaredance2":
				area = "PROGRAM FLOW";
				title = "Square Dance 2";
				break;
			case "iqloopswithsensorcontrol":
				area = "PROGRAM FLOW";
				title = "Move Loop Proximity";
				break;
			case "iqsquaredance3":
				area = "PROGRAM FLOW";
				title = "Square Dance 3";
				break;
			case "iqcontainerhandling":
				area = "PROGRAM FLOW";
				title = "Container Handling";
				break;
			case "iqmoveifclear":
				area = "PROGRAM FLOW";
				title = "Move If Blocked";
				break;
			case "iqcolorsensorcomparison":
				area = "PROGRAM FLOW";
				title = "Color Sensor Comparison";
				break;
			case "iqmazerunner":
				area = "PROGRAM FLOW";
				title = "Looped Decisions";
				break;
			case "iqtryitswitchset":
				area = "PROGRAM FLOW";
				title = "Try It: If/Else";
				break;
			case "iqmazerunner2":
				area = "PROGRAM FLOW";
				title = "Tiled Maze";
				break;
			case "iqstrawberryplantchallenge":
				area = "PROGRAM FLOW";
				title = "Strawberry Plant Challenge";
				break;
			case "iqobstacleattempts":
				area = "PROGRAM FLOW";
				title = "Obstacle Detection";
				break;
			case "iqobsticaldetection":
				area = "PROGRAM FLOW";
				title = "Obstacle Detection Until Black";
				break;
			case "iqorchard2":
				area = "PROGRAM FLOW";
				title = "Obstacle Orchard Challenge";
				break;
			case "iqlinetracking":
				area = "PROGRAM FLOW";
				title = "Line Tracking";
				break;
			case "iqtryitlineset":
				area = "PROGRAM FLOW";
				title = "Try It: Line Tracking";
				break;
			case "iqlinetrackforrotations":
				area = "PROGRAM FLOW";
				title = "Line Track for Rotations";
				break;
			case "iqlinetrackingchallenge":
				area = "PROGRAM FLOW";
				title = "Line Tracking Challenge";
				break;
			case "iqtryitsearchandrescue":
				area = "SEARCH AND RESCUE";
				title = "Try It: Search and Rescue";
				break;
			case "iqsearchandrescue":
				area = "SEARCH AND RESCUE";
				title = "Search and Rescue";
				break;
			case "iqdrivingcontrol":
				area = "REMOTE CONTROL";
				title = "Driving Control";
				break;
			case "iqtryitdirectset":
				area = "REMOTE CONTROL";
				title = "Try It: Direct Control";
				break;
			case "iqremotearmcontrol":
				area = "REMOTE CONTROL";
				title = "Remote Arm Control";
				break;
			case "iqclawcontrol":
				area = "REMOTE CONTROL";
				title = "Claw Control";
				break;
			case "iqwaitforbutton":
				area = "REMOTE CONTROL";
				title = "Wait For Button Press";
				break;
			case "iqcubedisposalchallenge":
				area = "REMOTE CONTROL";
				title = "Cube Disposal Challenge";
				break;
			case "iqdrivingassistance":
				area = "REMOTE CONTROL";
				title = "Driving Assistance";
				break;
			case "iqtryitassistanceset":
				area = "REMOTE CONTROL";
				title = "Try It: Operator Assistance";
				break;
			case "iqbackwardsdrivingassistance":
				area = "REMOTE CONTROL";
				title = "Backwards Assistance";
				break;
			case "iqfullbuttoncontrol":
				area = "REMOTE CONTROL";
				title = "Full Button Control";
				break;
			case "iqautopickup":
				area = "REMOTE CONTROL";
				title = "Automatic Pickup";
				break;
			case "iqadvancedautopickup":
				area = "REMOTE CONTROL";
				title = "Adv. Automatic Pickup";
				break;
			case "iqcubedisposalchallenge2":
				area = "REMOTE CONTROL";
				title = "Cube Disposal Challenge 2";
				break;
				
				//EV3
			case "ev3firstprogram":
				// EV3 keys reuse some of the same area and title strings as VEX IQ keys; both
				// iqfirstprogram and ev3firstprogram give "MOVEMENT/First Program". Which level
				// that finds depends on the product table loaded for the platform.
				area = "MOVEMENT";
				title = "First Program";
				break;
			case "ev3movingforward":
				area = "MOVEMENT";
				title = "Moving Forward";
				break;
			case "ev385cmchallenge":
				area = "MOVEMENT";
				title = "85 cm Challenge";
				break;
			case "ev3tryitmovementset":
				area = "MOVEMENT";
				title = "Try It: Moving Forward";
				break;
			case "ev3armcontrol":
				area = "MOVEMENT";
				title = "Arm Control";
				break;
			case "ev3cargoretrieval":
				area = "MOVEMENT";
				title = "Cargo Retrieval";
				break;
			case "ev3sensabotchallenge":
				area = "MOVEMENT";
				title = "Sensabot Challenge";
				break;
			case "ev3turninginplace":
				area = "MOVEMENT";
				title = "Turning In Place";
				break;
			case "ev3tryitturningset":
				area = "MOVEMENT";
				title = "Try It: Turning";
				break;
			case "ev390degreeturnchallenge":
				area = "MOVEMENT";
				title = "90 Degree Turn Challenge";
				break;
			case "ev3dizzydrill":
				area = "MOVEMENT";
				title = "Dizzy Drill";
				break;
			case "ev3orchardchallenge":
				area = "MOVEMENT";
				title = "Orchard Challenge";
				break;
			case "ev3robomatchchallenge":
				area = "MOVEMENT";
				title = "Robomatch Challenge";
				break;
			case "ev3forwarduntiltouch":
				area = "SENSING";
				title = "Forward Until Touch";
				break;
			case "ev3tryittouchset":
				area = "SENSING";
				title = "Try It: Forward Until Touch";
				break;
			case "ev3vacuum":
				area = "SENSING";
				title = "Vacuum";
				break;
			case "ev3armpositionchallenge":
				area = "SENSING";
				title = "Arm Position Challenge";
				break;
			case "ev3moveuntilnear":
				area = "SENSING";
				title = "Move Until Near";
				break;
			case "ev3thresholdvalue":
				area = "SENSING";
				title = "Threshold Value";
				break;
			case "ev3tryitsonarset":
				area = "SENSING";
				title = "Try It: Forward Until Near";
				break;
			case "ev3backwarduntilfar":
				area = "SENSING";
				title = "Backward Until Far";
				break;
			case "ev3mazechallenge":
				area = "SENSING";
				title = "Maze Challenge";
				break;
			case "ev3turnforablge1":
				area = "SENSING";
				title = "Turn For Angle Part 1";
				break;
			case "ev3turnforangle2":
				area = "SENSING";
				title = "Turn For Angle Part 2";
				break;
			case "ev3tryitgyroset":
				area = "SENSING";
				title = "Try It: Turn For Angle";
				break;
			case "ev3squareboxchallenge":
				area = "SENSING";
				title = "Square Lap";
				break;
			case "ev3mowerchallenge":
				area = "SENSING";
				title = "Mower Challenge";
				break;
			case "ev3tryitcolorset":
				area = "SENSING";
				title = "Try It: Forward Until Color";
				break;
			case "ev3forwarduntilred":
				area = "SENSING";
				title = "Forward Until Red";
				break;
			case "ev3forwarduntilstopline":
				area = "SENSING";
				title = "Forward To Stop Line";
				break;
			case "ev3trafficlightschallenge":
				area = "SENSING";
				title = "Traffic Lights Challenge";
				break;
			case "ev3loopedmovements":
				area = "PROGRAM FLOW";
				title = "Looped Movements";
				break;
			case "ev3squaredance":
				area = "PROGRAM FLOW";
				title = "Square Dance";
				break;
			case "ev3loopswithcountcontrol":
				area = "PROGRAM FLOW";
				title = "Loops With Count Control";
				break;
			case "ev3tryitloopsset":
				area = "PROGRAM FLOW";
				title = "Try It: Loops";
				break;
			case "ev3squarelap2":
				area = "PROGRAM FLOW";
				title = "Square Dance 2";
				break;
			case "ev3loopswithsensors":
				area = "PROGRAM FLOW";
				title = "Loops With Sensor Control";
				break;
			case "ev3squaredance3":
				area = "PROGRAM FLOW";
				title = "Square Dance 3";
				break;
			case "ev3containerhandling":
				area = "PROGRAM FLOW";
				title = "Container Handling Challenge";
				break;
			case "ev3moveifclear":
				area = "PROGRAM FLOW";
				title = "Move If Clear";
				break;
			case "ev3colorsensorcomparison":
				area = "PROGRAM FLOW";
				title = "Color Sensor Comparison";
				break;
			case "ev3mazerunner":
				area = "PROGRAM FLOW";
				title = "Maze Runner";
				break;
			case "ev3tryitifelseset":
				area = "PROGRAM FLOW";
				title = "Try It: If-Else";
				break;
			case "ev3mazerunner2":
				area = "PROGRAM FLOW";
				title = "Maze Runner 2";
				break;
			case "ev3strawberrysorter":
				area = "PROGRAM FLOW";
				title = "Strawberry Plant Challenge";
				break;
			case "ev3obstacledetection":
				area = "PROGRAM FLOW";
				title = "Obstacle Detection";
				break;
			case "ev3obstacledetectionuntilblack":
				area = "PROGRAM FLOW";
				title = "Obstacle Detection Until Black Line";
				break;
			case "ev3orchard2":
				area = "PROGRAM FLOW";
				title = "Obstacle Orchard Challenge";
				break;
			case "ev3linetracking":
				area = "PROGRAM FLOW";
				title = "Line Tracking";
				break;
			case "ev3tryitlineset":
				area = "PROGRAM FLOW";
				title = "Try It: Line Tracking";
				break;
			case "ev3linetrackforrotations":
				area = "PROGRAM FLOW";
				title = "Line Track For Rotations";
				break;
			case "ev3linetrackingchallenge":
				area = "PROGRAM FLOW";
				title = "Line Tracking Challenge";
				break;
			case "ev3tryitsearchandrescue":
				area = "SEARCH AND RESCUE";
				title = "Try It: Search and Rescue";
				break;
			case "ev3searchandrescue":
				area = "SEARCH AND RESCUE";
				title = "Search and Rescue";
				break;
				
			//UTILITY TABLES
			case "rvw_metric":
				// Utility tables go through the same area/title lookup as guide sections, under
				// the "UTILITY TABLES" area.
				area = "UTILITY TABLES";
				title = "Metric Distance Utility";
				break;
			case "rvw_imperial":
				area = "UTILITY TABLES";
				title = "Imperial Distance Utility";
				break;
			case "rvw_turn":
				area = "UTILITY TABLES";
				title = "Turn Utility";
				break;
			case "rvw_colorline":
				area = "UTILITY TABLES";
				title = "Color Sensor Table";
				break;
			case "rvw_huge":
				area = "UTILITY TABLES";
				title = "Huge Table";
				break;
			case "rvw_theme_color":
				area = "UTILITY TABLES";
				title = "Themed Sensor Calibration Table";
				break;
			case "rvw_line_calibration1":
				area = "UTILITY TABLES";
				title = "Line Tracking Calibration 1";
				break;
			case "rvw_line_calibration2":
				area = "UTILITY TABLES";
				title = "Line Tracking Calibration 2";
				break;
			case "rvw_line_calibration3":
				area = "UTILITY TABLES";
				title = "Line Tracking Calibration 3";
				break;
			case "rvw_line_calibration4":
				area = "UTILITY TABLES";
				title = "Line Tracking Calibration 4";
				break;
				
			//start point
			case "sp1":
				// Only the index is stored here. It is checked against the chosen level's start
				// points after that level is found.
				startpoint = 0;
				break;
			case "sp2":
				startpoint = 1;
				break;
			case "sp3":
				startpoint = 2;
				break;
			case "sp4":
				startpoint = 3;
				break;
			case "sp5":
				startpoint = 4;
				break;
			case "sp6":
				startpoint = 5;
				break;
			case "sp7":
				startpoint = 6;
				break;
			case "sp8":
				startpoint = 7;
				break;
			case "sp9":
				startpoint = 8;
				break;
			}
		}
		
		// A platform argument takes effect only while BinderData reports an Unknown platform.
		// Otherwise the argument is ignored and the existing PlatformInfo.current is kept.
		if(platform != null && BinderData.PlatformType == TPlatformType.Unknown)
			PlatformInfo.current = PlatformInfo.List.Lookup(platform);
		
		
		if(robot != null)
		{
			// The lookup is by display name; a null result means the name is not in the list.
			RobotInfo.current = RobotInfo.List.Lookup(robot);
			// An unknown robot name logs a warning and falls back to a default rather than leaving
			// RobotInfo.current null.
			if(RobotInfo.current == null)
			{
				Debug.LogWarning("Could not find robot named " + robot);
				
				// This fallback is decided by the current platform, which the arguments above may
				// have set.
				if(PlatformInfo.current.id == TPlatformType.NXT || PlatformInfo.current.id == TPlatformType.NXT_ONLY || PlatformInfo.current.id == TPlatformType.EV3 )
				{
					// NXT, NXT_ONLY and EV3 platforms default to the "EV3" robot; every other
					// platform gets "Clawbot IQ".
					RobotInfo.current = RobotInfo.List.Lookup("EV3");
				}
				else
				{
					RobotInfo.current = RobotInfo.List.Lookup("Clawbot IQ");
				}
			}
		}
		else
		{
			//no robot
			if(PlatformInfo.current.id == TPlatformType.NXT || PlatformInfo.current.id == TPlatformType.NXT_ONLY || PlatformInfo.current.id == TPlatformType.EV3 )
			{
				// With no robot argument, the same platform-based default is used as for an
				// unknown robot name.
				RobotInfo.current = RobotInfo.List.Lookup("EV3");
			}
			else
			{
				RobotInfo.current = RobotInfo.List.Lookup("Clawbot IQ");
			}
		}
		
		
		// The product table is chosen from the platform id, so the platform must be resolved
		// first: EV3 loads Tables/lego and VEX_IQ loads Tables/vex.
		switch(PlatformInfo.current.id)
		{
		// Only EV3, NXT_EDU_NINJABOT and NXT_ONLY select the lego table; any other id not listed
		// in these cases reaches the default branch.
		case TPlatformType.EV3:
		case TPlatformType.NXT_EDU_NINJABOT:
		case TPlatformType.NXT_ONLY:
			ProductInfo.current = ProductInfo.ReadFromResource("Tables/lego");
			break;
			
		case TPlatformType.VEX_IQ:
		case TPlatformType.VEX_EDR:
			ProductInfo.current = ProductInfo.ReadFromResource("Tables/vex");
			break;
			
		// Without a product table the menu data cannot be loaded, so the application is asked to
		// exit.
		default:
			Debug.LogError("Unknown product type; cannot load menu product data!");
			// Application.Quit only requests the exit and this method keeps running, so the
			// ProductInfo.current check below still executes.
			Application.Quit();
			break;
		}


		// Everything after this depends on a product table, because levels are looked up in
		// ProductInfo.current.levels.
		if(ProductInfo.current != null)
		{
			// The product name is recorded first, so the string shows which table loaded even when
			// no level was requested.
			inputStringforDebugging2 = ProductInfo.current.name;
			if(area != null && title != null)
			{
				// Area "SENSING" and title "Maze Challenge" give the key "SENSING/Maze Challenge",
				// which is both looked up and stored for debugging.
				title = area + "/" + title;
				inputStringforDebugging2 = title;
				
				LevelInfo.current = ProductInfo.current.levels.Lookup(title);
				if(LevelInfo.current != null)
				{
					// A negative value means no start point was requested, which leaves
					// LevelInfo.currentStartingPoint as it was. For sp2 (index 1), the level needs
					// at least two start points.
					if(startpoint >= 0)
					{
						// An out-of-range index only logs a warning; the level still loads with
						// whatever starting point was already set.
						if(startpoint < LevelInfo.current.startpoints.Length)
							LevelInfo.currentStartingPoint = LevelInfo.current.startpoints[startpoint];
						else
							Debug.LogWarning("Invalid start point for this level");
					}
					
					// The starting point is assigned before this call, so it is already in place
					// when the scene loads.
					LevelInfo.current.scene.Load();
				}
				else
				{
					// An unmatched key leaves the current scene as it is; no fallback level is
					// loaded.
					Debug.LogWarning("Could not find level called " + title);
				}
			}
		}
		else
		{
			// Reached when ProductInfo.current is null after the table read, for example when the
			// default branch above left it unset.
			Debug.LogWarning("Could not load product info");
		}
	}
}
