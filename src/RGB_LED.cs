using UnityEngine;

/// <summary>
/// The robot's touch LED; its renderer's material shows the LED colour.
/// </summary>
public class RGB_LED : MonoBehaviour
{
	public Renderer ledRenderer;
}
