/*
 * Records this transform as six floats, position then Euler angles, in the order TransformPuppet
 * reads them.
 */
using UnityEngine;

public class TransformSerializer : MonoBehaviour, ComponentSerializer {
    #region Data checking
    Vector3 puppetPosition;
    Quaternion puppetRotation;

	public bool HasData() {
		return (Vector3.Distance(puppetPosition, transform.position) > 0.001) || (Quaternion.Angle(puppetRotation, transform.rotation) > 0.01);
    }
	
	public string GetDataName() {
		return name + ":Transform";
	}
	#endregion	
	
	#region GetData
	public object GetData() {
		// Keeping the sent pose makes HasData true only after a move of over 0.001 units or a turn
		// of over 0.01 degrees since the last send.
		puppetPosition = transform.position;
		puppetRotation = transform.rotation;
		Vector3 euler = puppetRotation.eulerAngles;
		return new float[] {puppetPosition.x, puppetPosition.y, puppetPosition.z, euler.x, euler.y, euler.z};
	}
	#endregion
}
