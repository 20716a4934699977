/*
 * Fills a progress image by a fixed step each frame. When the image is full, it ends the level,
 * hides the button, the bomb and this object, and stops the policeman's planting animation.
 */
using UnityEngine;
using System.Collections;
using SelteMex;
using UnityEngine.UI;
public class DefuseScript : MonoBehaviour {
	// Use this for initialization
	public GameObject defuseButton;
	public Image _image;
	public UIController uiController;
	public bool isDefused;
	public GameObject PoliceMan;
	public GameObject Bomb;	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
if(!isDefused)
_image.fillAmount+=.005f;



// fillAmount rises by 0.005 per frame, so it is full after about 200 frames, and the Image clamps
// it at 1.
if(_image.fillAmount==1f)
{
isDefused=true;	
	defuseButton.SetActive(false);
	uiController.LevelComplete();
	this.gameObject.SetActive(false);
	PoliceMan.GetComponent<Animator>().SetBool("PlantBomb",false);
	// The coroutine runs on uiController because this object was just deactivated and cannot keep
	// running it.
	uiController.StartCoroutine(RemoveAnimator());
	Bomb.SetActive(false);
	this.gameObject.GetComponent<AudioSource>().Stop();
}

}



    IEnumerator RemoveAnimator()
    {
	yield return new WaitForSeconds(1f);	
	Destroy(PoliceMan.GetComponent<Animator>());	
	}

}
