using UnityEngine;

/// <summary>
/// Shows only the EV3 set of objects on EV3 and the VEX set on every other platform.
/// </summary>
public class ColorSensorUtilityTable : MonoBehaviour
{
	public GameObject vexObjects;
	public GameObject ev3Objects;

	void Awake()
	{
		// Both are hidden first so exactly one set ends up active.
		vexObjects.active = false;
		ev3Objects.active = false;
		if(PlatformInfo.current.id == TPlatformType.EV3)
		{
			ev3Objects.active = true;
		}
		else
		{
			vexObjects.active = true;
		}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
