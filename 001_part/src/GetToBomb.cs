/*
 * Walks this character to the bomb and then switches the game into its defuse state. Each frame it
 * either turns the character toward the bomb and plays the walk animation, or, once it is within
 * `distance` and the bomb is not defused, swaps the in-game UI for the defuse button and plays the
 * plant animation. The defuse text and the defuse sound each fire only once.
 */
using UnityEngine;
using System.Collections;

public class GetToBomb : MonoBehaviour {
	public GameObject UI_inGame,UI_defuseButton;
	Animator animator;
	public Transform bomb;
	/// <summary>
	/// Hides the inherited `transform` property and is filled in `Start`, so `Update` relies on
	/// `Start` having run first.
	/// </summary>
	new Transform transform;
	public float distance;
	public GameObject DefuseText;
	public DefuseScript defuseSplash;
	public AudioSource defuseSound;



	bool canDefuseText = true;
	bool canPlayDefuse = true;

	public bool hasReached;
	// Use this for initialization
	void Start () {
		animator= GetComponent<Animator>();
		transform = GetComponent<Transform>();

	}
	IEnumerator DisableDefuseText(){
		yield return new WaitForSeconds(3f);
		DefuseText.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// Once `hasReached` is set it stays true, so walking never resumes even if the bomb later
		// ends up farther away.
		if(Vector3.Distance(transform.position, bomb.position)>distance&&hasReached==false)
		{
			transform.LookAt(bomb.position);
			// Keeps only the yaw, so a bomb above or below the character does not tilt it.
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
			animator.SetFloat("Speed",5f);
		}else if(!defuseSplash.isDefused){
			hasReached = true;
			UI_inGame.SetActive(false);
			UI_defuseButton.SetActive(true);
			if(canDefuseText){
				canDefuseText =  false;
				if(DefuseText){
					DefuseText.SetActive(true);
					StartCoroutine(DisableDefuseText());
				}
			}
			if(canPlayDefuse){
			canPlayDefuse = false;
			defuseSound.Play();
			}
			animator.SetFloat("Speed",0f);
			animator.SetBool("PlantBomb",true);
		}

	}
}
