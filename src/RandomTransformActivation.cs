using UnityEngine;

/// <summary>
/// Activates a random subset of objsToActivate by shrinking the candidate range and swapping each
/// pick out to the end.
/// </summary>
public class RandomTransformActivation : MonoBehaviour {
	public Transform[] objsToActivate;
	public int amountToActivate = 1;

	void Awake() {
		foreach(Transform transform in objsToActivate) {
			transform.active = false;
		}

		// It becomes a zero-based last index, so the loop runs amountToActivate times.
		amountToActivate--;

		for(int i = 0; i <= amountToActivate; i++) {
			int x = objsToActivate.Length - (i + 1);
			int y = Random.Range((0), x);


			Debug.Log(y + "   " + x);
			objsToActivate[y].active = true;
			if(x == amountToActivate) {
				break;
			}
			Transform temp = objsToActivate[x];

			objsToActivate[x] = objsToActivate[y];
			objsToActivate[y] = temp;
		}
	}
}
