using UnityEngine;

public class Measurements {

    /// <summary>
    /// This function calculates the 3D distance between point A and point B.
    /// </summary>
    /// <param name="A">
    /// A Reference point.
    /// </param>
    /// <param name="B">
    /// Second Point.
    /// </param>
    /// <returns>
    /// Returns the distance between two points.
    /// </returns>
    public static float Distance3D(Vector3 A, Vector3 B)
    {
        return Vector3.Distance(A, B);
    }

    public static float Distance2D(Vector3 A, Vector3 B)
    {
        // Height (y) is ignored; only ground-plane x and z count. (0, 5, 0) to (3, 0, 4) gives 5.
        return Vector2.Distance(new Vector2(A.x,A.z), new Vector2(B.x,B.z));
    }

    public static float Distance2D(Vector2 A, Vector2 B)
    {
        return Vector2.Distance(A,B);
    }

    public static bool IsInFieldOfVision(Vector3 StartPoint, Vector3 EndPoint, Vector3 Headingdir, float angleRange)
    {
        Vector3 dirToTarget = EndPoint - StartPoint;

        float angle = Vector3.Angle(Headingdir, dirToTarget);

        // Vector3.Angle is unsigned and between 0 and 180 degrees, so angleRange is a half-angle
        // either side of the heading, and the edge counts as inside. A range of 90 covers the
        // whole front half.
        if (angle <= angleRange)
            return true;
        else
            return false;
    }

    public static float AngleWithDirection(Vector3 Headingdir, Vector3 TargetDir, Vector3 up) {
       
       return VectorHelper.Angle(Headingdir,TargetDir,up);
    }
}
