using UnityEngine;

/// <summary>
/// The guiding arrow: faces target[i], both set by DogScript as the level goes on.
/// </summary>
public class LookAt : MonoBehaviour {
	public GameObject[] target;
	public int i;

	// Update is called once per frame
	void Update () {
		transform.LookAt(target[i].transform);
	}
}
