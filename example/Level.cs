/*
 * Builds one chase scene for a given index and wires every field the dog and its helpers read, all
 * before the first frame. This order matters because the engine calls Start on each live script in
 * that frame. Make is the single helper that creates a named, tagged object in a chosen active
 * state. SniffThief and Catch replay a chase's two player inputs in the order the game needs:
 * sniff with the thief in reach, wait for the chase, then attack while touching it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chase level built in code as its scene would hold it, with the fields set as the inspector
/// would: the dog, the thief, the policeman, the game manager, the UI and the guiding arrow.
/// </summary>
public class Level {
	public DogScript dog;
	public GameObject thief, policeman, arrow, poppup, inGameUI, sniffButton, attackButton, jumpButton, levelCompletePanel;
	public EnemyRunMechAnim runner;
	public GameManager gameManager;
	public UIController uiController;

	public Level(int scene)
	{
		// LoadLevel clears the engine's objects, coroutines and timers, so it has to run before
		// any Make call, or the new objects would be wiped along with the old scene.
		Application.LoadLevel(scene);
		// UIController.LevelComplete copies this into LevelsUnlocked when it is higher, so this is
		// the level a completed run unlocks.
		PlayerPrefs.SetInt("CurrentLevel", scene);

		thief = Make("Thief", "TargetItem", true);
		thief.AddComponent<Animator>();
		thief.AddComponent<Rigidbody>();
		thief.AddComponent<BoxCollider>();
		// The capsule starts disabled; Catch passes it to the dog as the collider touched, while
		// SniffThief reports the box collider as in sniffing reach.
		thief.AddComponent<CapsuleCollider>().enabled = false;
		Make("Bag", "Untagged", true).transform.parent = thief.transform;
		runner = thief.AddComponent<EnemyRunMechAnim>();
		// Stays off until a sniff starts the chase; the tests then find it enabled.
		runner.enabled = false;
		runner.waypoints = new Transform[] { Make("Waypoint", "Waypoint", true).transform, Make("Waypoint", "Waypoint", true).transform };
		thief.transform.position = new Vector3(0, 0, 5);
		// From z 5 the thief runs first to (0,0,40) and then to (40,0,40); the scene 2 test reads
		// that 40 as the nav destination.
		runner.waypoints[0].position = new Vector3(0, 0, 40);
		runner.waypoints[1].position = new Vector3(40, 0, 40);

		policeman = Make("PoliceMan", "PoliceMan", true);
		policeman.AddComponent<Animator>();
		policeman.AddComponent<BoxCollider>();
		Make("BombDefuse", "Untagged", false).transform.parent = policeman.transform;
		Make("Bag", "Untagged", false).transform.parent = policeman.transform;

		uiController = Make("UIController", "Untagged", true).AddComponent<UIController>();
		uiController.DefuseButton = Make("DefuseButton", "Untagged", false);
		uiController.DefuseText = Make("DefuseText", "Untagged", false);
		levelCompletePanel = uiController.levelCompletePanel = Make("LevelComplete", "Untagged", false);
		gameManager = Make("GameManager", "Untagged", true).AddComponent<GameManager>();
		gameManager.allowTimer = true;
		gameManager.timerTickSound = Make("TimerTick", "Untagged", true);
		gameManager.uiController = uiController;

		arrow = Make("Arrow", "Untagged", false);
		arrow.AddComponent<LookAt>().target = new GameObject[] { thief, policeman };
		poppup = Make("Poppup", "Untagged", false);
		inGameUI = Make("UI_inGame", "Untagged", true);
		sniffButton = Make("Sniff", "Untagged", true);
		attackButton = Make("Attack", "Untagged", false);
		jumpButton = Make("Jump", "Untagged", true);

		GameObject dogObject = Make("Dog", "Player", true);
		dogObject.AddComponent<AudioSource>();
		dogObject.AddComponent<CharacterController>();
		dogObject.AddComponent<CapsuleCollider>();
		Animation animation = dogObject.AddComponent<Animation>();
		foreach(string clip in new string[] { "Jump High2", "start & End Eating", "Attack Jump2" })
		{
			animation.AddClip(new AnimationClip { name = clip }, clip);
		}
		// Added once all other objects exist; its fields are filled below, before the first
		// Engine.Run calls Start.
		dog = dogObject.AddComponent<DogScript>();
		runner.dog = dogObject.transform;
		dog.arrow = arrow;
		dog.poppup = poppup;
		dog.poppupText = poppup.AddComponent<Text>();
		dog.UI_inGame = inGameUI;
		dog.sniffButton = sniffButton;
		dog.attackButton = attackButton;
		dog.jumpButton = jumpButton;
		dog.policeman = policeman;
		dog.gameManager = gameManager;
		dog.bombCam = Make("BombCam", "Untagged", false);
		dog.PickupGun = Make("PickupGun", "Untagged", false);
		dog.PickupBomb = Make("PickupBomb", "Untagged", false);
		dog.PoliceBag = Make("PoliceBag", "Untagged", false);
		dog.DogBaG = Make("DogBag", "Untagged", false);
		dog.sniff = new AudioClip { name = "sniff" };
		dog.attack = new AudioClip { name = "attack" };
		dog.bark = new AudioClip { name = "bark" };
		GameObject sounds = Make("Sounds", "Untagged", true);
		dog.goSound = sounds.AddComponent<AudioSource>();
		dog.gotitSound = sounds.AddComponent<AudioSource>();
		dog.gudjobSound = sounds.AddComponent<AudioSource>();
		dog.defuseSound = sounds.AddComponent<AudioSource>();
	}

	public static GameObject Make(string name, string tag, bool active)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The player sniffs with the thief in reach; 4.5 s later the chase is on.
	/// </summary>
	public void SniffThief()
	{
		dog.Sniff();
		dog.gameObject.SendMessage("OnTriggerStay", thief.GetComponent<BoxCollider>());
		// 4.6 s covers the 4.1 s after which the tests see the chase begin, plus the 0.5 s until
		// the attack button appears, so Catch can follow at once.
		Engine.RunSeconds(4.6f);
	}

	/// <summary>
	/// The player attacks as the dog touches the thief.
	/// </summary>
	public void Catch()
	{
		dog.Attack();
		// Attack must come before the contact: the tests show that a contact sent first does not
		// catch the thief.
		dog.gameObject.SendMessage("OnCollisionEnter", new Collision(thief.GetComponent<CapsuleCollider>()));
	}
}
