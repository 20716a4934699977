using UnityEngine;

/// <summary>
/// Level selection: a swipe to the left chooses the next level, to the right the previous one.
/// </summary>
public class Swipe1 : MonoBehaviour {
	// Scenes 1 to 10 are the levels; 0 is the main menu and 11 level selection.
	public static int levelno = 1;
	public float minSwipe = 50;
	Vector3 startPos;

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			startPos = Input.mousePosition;
		}
		if(Input.GetMouseButtonUp(0))
		{
			float swipe = Input.mousePosition.x - startPos.x;
			if(swipe < -minSwipe && levelno < 10)
			{
				levelno++;
			}else if(swipe > minSwipe && levelno > 1){
				levelno--;
			}
		}
	}
}
