using UnityEngine;

public static class VectorHelper
{
	/// <summary>
	/// The angle from one vector to the other, signed by its turn about up.
	/// </summary>
	public static float Angle(Vector3 from, Vector3 to, Vector3 up)
	{
		return Vector3.Angle(from, to) * Mathf.Sign(Vector3.Dot(up, Cross(from, to)));
	}

	public static Vector3 Cross(Vector3 a, Vector3 b)
	{
		return Vector3.Cross(a, b);
	}

	/// <summary>
	/// The part of the rotation about the axis, dropping any tilt away from it.
	/// </summary>
	public static Quaternion AlignedComponent(Quaternion rotation, Vector3 axis)
	{
		Vector3 n = axis.normalized;
		Vector3 p = n * Vector3.Dot(new Vector3(rotation.x, rotation.y, rotation.z), n);
		float length = Mathf.Sqrt(p.sqrMagnitude + rotation.w * rotation.w);
		if (length < 1e-6f)
			return Quaternion.identity;
		return new Quaternion(p.x / length, p.y / length, p.z / length, rotation.w / length);
	}
}
