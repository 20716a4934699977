/*
 * Controls the player's dog. Sniff and Attack play an animation and open a timed window:
 * isSniffing lasts 4 s and isAttacking lasts 0.5 s, and the sniff and attack checks in the trigger
 * and collision callbacks rely on these windows. What a contact does depends on
 * Application.loadedLevel. In scenes 6 and 9 the dog carries the bomb to the policeman. Elsewhere,
 * sniffing out a target turns it into a fleeing enemy to attack, except that scene 10 reveals the
 * bomb instead of ending. isItemPicked gates the handover to the policeman, and ended stops
 * LevelComplete from starting twice.
 */
using UnityEngine;
using System.Collections;

public class DogScript : MonoBehaviour {
	private TouchController leftStick;
	/// <summary>
	/// Checked before starting gameManager's LevelComplete, because OnCollisionStay repeats every
	/// physics step.
	/// </summary>
	public bool ended;
	public GameObject arrow;
	public GameObject sniffButton;
	public GameObject attackButton;
	public GameObject jumpButton;
	public GameObject UI_inGame;
	public GameObject bombCam;
	public GameObject policeman;
	public AudioClip sniff;
	public AudioClip attack;
	public AudioClip bark;
	public GameObject poppup;
	
	public UnityEngine.UI.Text poppupText;
	private Transform _transform;
	
	public UnityEngine.UI.Slider distanceSlider;
	/// <summary>
	/// True for 10 s after a sniff in scenes 3 and 7; SliderUpdate reads it each frame.
	/// </summary>
	private bool updateSlider;
	
	public bool isAttacking;
	public bool isSniffing;
	public bool itemFound;
	public Transform Enemy;
	public EnemyRunMechAnim enemyRun;
	public Transform bomb;

	public GameObject PickupGun;
	public GameObject PickupBomb;
	Vector3 vel;
	public GameManager gameManager;
	
	private bool isItemPicked;
	
	public GameObject drugBag;
	public GameObject PoliceBag;
	public GameObject DogBaG;
	GameObject tempBag;
	GameObject tempEnemy;

	public AudioSource goSound;
	public AudioSource gotitSound;
	public AudioSource gudjobSound;
	public AudioSource defuseSound;

	// Use this for initialization
	void Start () {
		ended =false;
		_transform = GetComponent<Transform>();
		updateSlider= false;
		isAttacking = false;
		itemFound = false;
		isSniffing = false;
		
		// Enemy may be unset here; OnTriggerStay assigns it and enemyRun when a target is sniffed
		// out.
		if(Enemy)
		{
			enemyRun = Enemy.gameObject.GetComponent<EnemyRunMechAnim>();
						
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		SliderUpdate();
	}
	
	
	/// <summary>
	/// After 3 s, points the arrow at the bag, detaches the bag from its carrier and lets it fall
	/// under physics.
	/// </summary>
	IEnumerator DropDrugs()
	{
		yield return new WaitForSeconds(3);	
		arrow.GetComponent<LookAt>().target[0] = drugBag.gameObject;
		
		drugBag.transform.parent = null;
		drugBag.rigidbody.isKinematic = false;
		drugBag.rigidbody.useGravity = true;

	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Bomb"))
		{
			// In scenes 6 and 9 the bomb is picked up and the arrow retargets the policeman. In
			// the other scenes, touching it ends the run: the view switches to bombCam and the
			// timer stops.
			if(Application.loadedLevel==6 || Application.loadedLevel==9)
			{
				gotitSound.Play();
				
				PickupBomb.SetActive(true);
				arrow.SetActive(true);
				arrow.GetComponent<LookAt>().target[0] = policeman;
				col.gameObject.SetActive(false);
				isItemPicked = true;
			}else{
			gudjobSound.Play();
			ended = true;
			GetComponent<CapsuleCollider>().enabled = false;
			UI_inGame.SetActive(false);
			bombCam.SetActive(true);
			policeman.transform.parent = null;
			policeman.SetActive(true);
			col.collider.enabled = false;
			gameManager.allowTimer = false;
			}
		}
			
		if(col.CompareTag("EnemySight"))
		{
			Debug.Log("trig");
			enemyRun.dogSpotted = true;
		}
		
		// The zone deactivates itself, so this runs once. Outside scenes 6 and 9 it stops the
		// enemy's planting, inside them it drops the bag, and in every case it enables the enemy's
		// run script.
		if(col.CompareTag("ThiefZone"))
		{
			col.gameObject.SetActive(false);
			print ("YEHI HAI ");
			if(Application.loadedLevel!=6 && Application.loadedLevel !=9){
			
			Enemy.GetComponent<Animator>().SetBool("PlantBomb",false);
			
			}else{
			
			StartCoroutine(DropDrugs());
			
			}
		Enemy.GetComponent<EnemyRunMechAnim>().enabled = true;			
			
		}
		
		if(col.CompareTag("Gun"))
		{
			col.gameObject.SetActive(false);
			PickupGun.SetActive(true);
			isItemPicked = true;
			
			arrow.GetComponent<LookAt>().i = 1;
		}
		
		
		// isItemPicked gates the handover; the gun, the bomb or a found bag sets it.
		if(col.CompareTag("PoliceMan") &&  isItemPicked)
		{
			gudjobSound.Play();
			// The defuse sound is optional and starts 2 s after the praise clip.
			if(defuseSound)
			{
			StartCoroutine(PlayDefuseSound());
			}
			
			
			
				// Scenes 6 and 9 finish here. Elsewhere, the policeman's BombDefuse and Bag
				// children are shown and unparented so they stay put, the planting animation
				// starts, and the defuse button and text appear.
				if(Application.loadedLevel==6 || Application.loadedLevel==9)
			{
			
				UI_inGame.SetActive(false);
				PickupBomb.SetActive(false);
				PoliceBag.SetActive(true);
				gameManager.timerTickSound.SetActive(false);
				gotitSound.Play();
				if(!ended){
				// Lerp with 0.05 moves the dog 5% of the gap: from 20 units away it ends up 19
				// units from the policeman.
				transform.position = Vector3.Lerp( transform.position,col.transform.position, 0.05f);
				gameManager.StartCoroutine("LevelComplete");
				ended=true;}
			}else{
			arrow.SetActive(false);
			// Each child is found and shown before it is unparented, because FindChild searches
			// only current children.
			col.gameObject.transform.FindChild("BombDefuse").gameObject.SetActive(true);
			col.gameObject.transform.FindChild("BombDefuse").transform.parent = null;
			col.gameObject.transform.FindChild("Bag").gameObject.SetActive(true);
			col.gameObject.transform.FindChild("Bag").transform.parent = null;	
			ended =true;
			gameManager.allowTimer = false;
			DogBaG.SetActive(false);	
			UI_inGame.SetActive(false);	

			col.gameObject.GetComponent<Animator>().SetBool("PlantBomb", true);
			
			GameObject.Find("UIController").GetComponent<UIController>().DefuseButton.SetActive(true);
			GameObject.Find("UIController").GetComponent<UIController>().DefuseText.SetActive(true);
			}
			
			

		}	
		
		
	}
	
	IEnumerator PlayDefuseSound()
	{
	yield return new WaitForSeconds(2);	
	defuseSound.Play();
	}
	
	/// <summary>
	/// Runs on every physics step the dog stays inside, so while isSniffing is true this body and
	/// the coroutine it starts repeat each step.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if(col.CompareTag("TargetItem"))
		{
			Debug.Log("Mil Gaya?");
			if(isSniffing)
			{
				Debug.Log("Ek Minute");
				itemFound = true;
				StartCoroutine(ItemFoundBool());
				if(Application.loadedLevel!=2)
				{
				col.transform.FindChild("Bag").transform.parent = null;
				}
				tempEnemy = col.gameObject;
				col.GetComponent<CapsuleCollider>().enabled = true;
				col.gameObject.rigidbody.constraints = RigidbodyConstraints.None;
				// This assignment replaces the one above, leaving only rotation frozen.
				col.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
				Enemy = col.gameObject.transform;
				// Retagging it "Enemy" lets the collision handlers treat it as the one to catch.
				Enemy.gameObject.tag = "Enemy";
				enemyRun = Enemy.GetComponent<EnemyRunMechAnim>();
			}
		}
		else if(col.CompareTag("BagItem"))
		{
			Debug.Log("Bag Gaya?");
			if(isSniffing)
			{
				Debug.Log("Ek Minute");
		
				tempBag = col.gameObject;
				
				StartCoroutine(BagFound());
				
			
				
			}
		}
	}
	
	
	IEnumerator BagFound()
	{
		yield return new WaitForSeconds(4);
		gotitSound.Play();
			DogBaG.SetActive(true);
				tempBag.SetActive(false);
		isItemPicked = true;
		arrow.SetActive(true);
		arrow.GetComponent<LookAt>().i = 1;

	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.CompareTag("Enemy"))
		{
			// Scenes 6 and 9 ignore enemy contact; elsewhere a contact counts only inside the 0.5
			// s attack window.
			if(Application.loadedLevel==6 || Application.loadedLevel==9)
			{
			return;
			}
			Debug.Log("coll");
			if(isAttacking)
			{
				Debug.Log("coll2");
				// Scene 10 marks the enemy caught, enables the bomb's collider and points the
				// arrow at the bomb, without ending the level.
				if(Application.loadedLevel == 10)
				{
				bomb.GetComponent<BoxCollider>().enabled = true;
				enemyRun.caught = true;
				arrow.GetComponent<LookAt>().target[0] = bomb.gameObject;
				gotitSound.Play();
				print("DONT END");
				}
				else
				{
				print ("END");
				enemyRun.caught =true;
				gameManager.allowTimer = false;
				
				
				tempEnemy = col.gameObject;
				StartCoroutine("lookAtEnemy");
				UI_inGame.SetActive(false);
				gameManager.timerTickSound.SetActive(false);
				gotitSound.Play();
				if(!ended){
				transform.position = Vector3.Lerp( transform.position,col.transform.position, 0.05f);
				gameManager.allowTimer = false;
				gameManager.StartCoroutine("LevelComplete");
				ended=true;}
				}
				
			
	
			}
			
		}
		
		
		// Same bomb pickup as the trigger path, for a bomb with a solid collider.
		if(col.gameObject.CompareTag("Bomb"))
		{
			if(Application.loadedLevel==6 || Application.loadedLevel==9)
			{
				gotitSound.Play();
				PickupBomb.SetActive(true);
				arrow.SetActive(true);
				arrow.GetComponent<LookAt>().target[0] = policeman;
				col.gameObject.SetActive(false);
				isItemPicked = true;
			}
		}
	}
	
	/// <summary>
	/// Repeats the OnCollisionEnter enemy logic, so an attack made while already touching the enemy
	/// still counts.
	/// </summary>
	void OnCollisionStay(Collision col)
	{
			
		if(col.gameObject.CompareTag("Enemy"))
		{
			
			
			if(Application.loadedLevel==6 || Application.loadedLevel==9)
			{
			return;
			}
			Debug.Log("collstay");
			if(isAttacking)
			{
				
				if(Application.loadedLevel == 10)
				{
				bomb.GetComponent<BoxCollider>().enabled = true;
				enemyRun.caught = true;
				arrow.GetComponent<LookAt>().target[0] = bomb.gameObject;
				gotitSound.Play();
				print("DONT END");
				}
				else
				{					

				Debug.Log("collstay2");
			enemyRun.caught =true;
				gameManager.allowTimer = false;
				StartCoroutine("lookAtEnemy");
				UI_inGame.SetActive(false);
				tempEnemy = col.gameObject;
				if(!ended){
				transform.position = Vector3.Lerp( transform.position,col.transform.position, 0.05f);
				gameManager.StartCoroutine("LevelComplete");
				ended=true;}
				}
			}
			
		}
	}
	
	/// <summary>
	/// After 2 s, turns to face tempEnemy, then zeroes pitch and roll so only yaw remains.
	/// </summary>
	IEnumerator lookAtEnemy()
	{
		yield return new WaitForSeconds(2);
		print ("LOOOKIINNANGG ATTTTT");
		gameObject.transform.LookAt(tempEnemy.gameObject.transform);
		gameObject.transform.eulerAngles = new Vector3(0,gameObject.transform.eulerAngles.y,0);
	}
	 IEnumerator LvlComp()
	{
		yield return new WaitForSeconds(5);
		gameManager.StartCoroutine("LevelComplete");
	}
	
	
	
	public void Sniff()
	{
	
	// Ignored while "Jump High2" plays; the eating clip at 3x speed serves as the sniff animation.
	if( !animation.IsPlaying (animation["Jump High2"].name) )
		{
			if(Application.loadedLevel==3 || Application.loadedLevel==7)
			{
				updateSlider = true;
				StartCoroutine(SliderUpdateBool());
			}
			
			audio.clip = sniff;
			audio.Play();
			isSniffing = true;
			animation.clip = animation["start & End Eating"].clip;
			animation["start & End Eating"].speed = 3;
			animation.Play();
			StartCoroutine(SniffBool());
		}
	}
	
	public void Attack()
	{
		
		if( !animation.IsPlaying(animation["Jump High2"].name) )
		{
			vel = GetComponent<CharacterController>().velocity;
		Debug.Log(vel);
		isAttacking = true;
		audio.clip = attack;
		audio.Play();
		
		animation.clip = animation["Attack Jump2"].clip;
		animation["Attack Jump2"].speed = 1;
		animation.Play();
			
	
		StartCoroutine(AttackBool());
		}
	}
	
	public void SliderUpdate()
	{
		if(updateSlider)
		{
			
			// Distance is divided by 715 and subtracted from maxValue. With maxValue 10 and the
			// bomb 1430 units away, the value is 8, and the slider clamps any result below its
			// minimum.
			distanceSlider.value = distanceSlider.maxValue - (Vector3.Distance(_transform.position, bomb.position)/715);
		}
	}
	
	IEnumerator SliderUpdateBool()
	{
		yield return new WaitForSeconds(10);
		updateSlider = false;
	}
	
	IEnumerator AttackBool()
	{
		yield return new WaitForSeconds(.5f);
		Debug.Log("Kha liya");
		isAttacking = false;
	}
	
	/// <summary>
	/// After 4 s, ends the sniff window; in scenes 1 and 4, a sniff that found nothing shows
	/// "Nothing found".
	/// </summary>
	IEnumerator SniffBool()
	{
	yield return new WaitForSeconds(4);
		Debug.Log("Done");
		isSniffing = false;
		
		if(Application.loadedLevel==1 || Application.loadedLevel==4)
		{
			if(!itemFound)
			{
			poppupText.text = "Nothing found";
			poppup.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// At 4.5 s, just after ItemFoundBool's 4 s step, clears itemFound and swaps the buttons so
	/// only attack stays.
	/// </summary>
	IEnumerator ItemFoundBark()
	{
			yield return new WaitForSeconds(4.5f);
			itemFound = false;
				
			sniffButton.SetActive(false);
			attackButton.SetActive(true);
			jumpButton.SetActive(false);
	}
	
	IEnumerator ItemFoundBool()
	{
		
		// Started first so both delays count from the same moment.
		StartCoroutine(ItemFoundBark());
		yield return new WaitForSeconds(4);
		Debug.Log("Han Mil Gaya?");

		// In scene 2 the enemy's navigation components are enabled; EnemyRunMechAnim turns them
		// off again when the enemy is caught.
		if(Application.loadedLevel==2)
		{
		Enemy.GetComponent<NavMeshAgent>().enabled =true;
		Enemy.GetComponent<NavAgentMove>().enabled = true;
		}
	
		Enemy.gameObject.GetComponent<EnemyRunMechAnim>().enabled = true;
		Enemy.GetComponent<BoxCollider>().enabled = false;
		
		
		arrow.GetComponent<LookAt>().target[0] = tempEnemy.gameObject;
		arrow.SetActive(true);
		
		poppupText.text = "Follow and catch the criminal.";
		poppup.SetActive(true);
		
		if(Application.loadedLevel==1 || Application.loadedLevel==4)
		{
			poppupText.text = "Follow and catch the criminal.";
			poppup.SetActive(true);
		}
		
		goSound.Play();
	}
	
	
}
