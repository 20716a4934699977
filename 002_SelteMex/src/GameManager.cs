using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	public bool allowTimer;
	public GameObject timerTickSound;
	public UIController uiController;

	/// <summary>
	/// Started by name from DogScript; waits 2 s so the catch is seen before the level-complete panel.
	/// </summary>
	IEnumerator LevelComplete()
	{
		yield return new WaitForSeconds(2);
		uiController.LevelComplete();
	}
}
