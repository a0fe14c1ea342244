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
			// The int Range leaves out its upper bound, so x + 1 keeps candidate x in the draw.
			int y = Random.Range(0, x + 1);


			Debug.Log(y + "   " + x);
			objsToActivate[y].active = true;
			// The last pick needs no swap.
			if(i == amountToActivate) {
				break;
			}
			Transform temp = objsToActivate[x];

			objsToActivate[x] = objsToActivate[y];
			objsToActivate[y] = temp;
		}
	}
}
