using System.Linq; 
using UnityEngine; 
 
/// <summary>
/// Draws lines in GUI space by stretching and rotating one shared 1x1 texture.
/// </summary>
public class Drawing { 
	/// <summary>
	/// Made on the first draw and reused by every later line.
	/// </summary>
	public static Texture2D lineTex;

    /// <summary> 
    /// Draw a solid line on GUI space. 
    /// </summary> 
    /// <param name="rect"> 
    /// Start and End coordinate of the line. 
    /// </param> 
    public static void DrawLine(Rect rect) 
    { 
        // The short overloads default to GUI.contentColor and a width of 1.
        DrawLine(rect, GUI.contentColor, 1.0f); 
    } 
 
    /// <summary> 
    /// Draw a solid color line on GUI space. 
    /// </summary> 
    /// <param name="rect"> 
    /// Start and End coordinate of the line. 
    /// </param> 
    /// <param name="color"> 
    /// The color of line. 
    /// </param> 
    public static void DrawLine(Rect rect, Color color) 
    { 
        DrawLine(rect, color, 1.0f); 
    } 
 
    /// <summary> 
    /// Draw a solid line on GUI space. 
    /// </summary> 
    /// <param name="rect"> 
    /// Start and End coordinate of the line. 
    /// </param> 
    /// <param name="width"> 
    /// The width of the line. 
    /// </param> 
    public static void DrawLine(Rect rect, float width) 
    { 
        DrawLine(rect, GUI.contentColor, width); 
    } 
 
    /// <summary> 
    /// Draw a solid color line on GUI space. 
    /// </summary> 
    /// <param name="rect"> 
    /// Start and End coordinate of the line. 
    /// </param> 
    /// <param name="color"> 
    /// The color of the line. 
    /// </param> 
    /// <param name="width"> 
    /// The width of the line. 
    /// </param> 
    public static void DrawLine(Rect rect, Color color, float width) 
    { 
        // Width and height are offsets to the end point, not a size, and may be negative. Rect(10,
        // 20, 30, -5) draws from (10, 20) to (40, 15).
        Drawing.DrawLine(new Vector2(rect.x, rect.y),  
            new Vector2(rect.x + rect.width, rect.y + rect.height),  
            color, width); 
    } 
 
    /// <summary> 
    /// Draw a solid line on GUI space. 
    /// </summary> 
    /// <param name="pointA"> 
    /// Start coordinate of the line. 
    /// </param> 
    /// <param name="pointB"> 
    /// End coordinate of the line.  
    /// </param> 
    public static void DrawLine(Vector2 pointA, Vector2 pointB) 
    { 
        DrawLine(pointA, pointB, GUI.contentColor, 1.0f); 
    } 
 
    /// <summary> 
    /// Draw a solid color line on GUI space. 
    /// </summary> 
    /// <param name="pointA"> 
    /// Start coordinate of the line. 
    /// </param> 
    /// <param name="pointB"> 
    /// End coordinate of the line. 
    /// </param> 
    /// <param name="color"> 
    /// The color of the line. 
    /// </param> 
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) 
    { 
        DrawLine(pointA, pointB, color, 1.0f); 
    } 
 
    /// <summary> 
    /// Draw a solid line on GUI space. 
    /// </summary> 
    /// <param name="pointA"> 
    /// Start coordinate of the line. 
    /// </param> 
    /// <param name="pointB"> 
    /// End coordinate of the line.  
    /// </param> 
    /// <param name="width"> 
    /// The width of the line. 
    /// </param> 
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) 
    { 
        DrawLine(pointA, pointB, GUI.contentColor, width); 
    } 
 
    /// <summary> 
    /// Draw a solid color line on GUI space, with varying width.  
    /// </summary> 
    /// <param name="pointA"> 
    /// Start coordinate of the line. 
    /// </param> 
    /// <param name="pointB"> 
    /// End coordinate of the line. 
    /// </param> 
    /// <param name="color"> 
    /// The color of the line. 
    /// </param> 
    /// <param name="width"> 
    /// The width of the line. 
    /// </param> 
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width) 
    { 
        // Save the current GUI matrix, since we're going to make changes to it. 
        Matrix4x4 matrix = GUI.matrix; 
 
        // Generate a single pixel texture if it doesn't exist 
		if (!lineTex) { lineTex = new Texture2D(1, 1); } 
 
        // Store current GUI color, so we can switch it back later, 
        // and set the GUI color to the color parameter 
        Color savedColor = GUI.color; 
        // The colour stays set until it is restored at the end. Below, for A = (0, 0) and B = (3,
        // -4), B is above A on screen, so the angle is about -53.1 degrees and the texture is
        // stretched to length 5.
        GUI.color = color; 
 
        // Determine the angle of the line. 
        float angle = Vector3.Angle(pointB - pointA, Vector2.right); 
		
		// Vector3.Angle always returns a positive number. 
        // If pointB is above pointA, then angle needs to be negative. 
        if (pointA.y > pointB.y) { angle = -angle; } 
 
        // Use ScaleAroundPivot to adjust the size of the line. 
        // We could do this when we draw the texture, but by scaling it here we can use 
        //  non-integer values for the width and length (such as sub 1 pixel widths). 
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f)); 
 
        // Set the rotation for the line. 
        //  The angle was calculated with pointA as the origin. 
        GUIUtility.RotateAroundPivot(angle, pointA); 
 
        // Finally, draw the actual line. 
        // We're really only drawing a 1x1 texture from pointA. 
        // The matrix operations done with ScaleAroundPivot and RotateAroundPivot will make this 
        //  render with the proper width, length, and angle. 
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex); 
 
        // We're done.  Restore the GUI matrix and GUI color to whatever they were before. 
        GUI.matrix = matrix; 
        GUI.color = savedColor;

	} 
} 
