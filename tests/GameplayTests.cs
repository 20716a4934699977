/*
 * Drives the game's scripts scene by scene, with each case building a Level or a bare runner or
 * policeman and running one frame so every Start runs. It then presses buttons through the dog's
 * methods, delivers contacts with SendMessage and advances frames or seconds. Finally it asserts
 * on active states, animator flags, arrow targets and PlayerPrefs. Frames last 1/60 s, and the
 * RunSeconds values sit a little past each timed step so the check lands just after it. A new
 * Level within a case unloads the previous scene's objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and AlternateAdCall hold static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameplayTests {
	/// <summary>
	/// xUnit builds a fresh instance for each test, so every case starts with LevelsUnlocked at 0
	/// and with Debug.Log output discarded.
	/// </summary>
	public GameplayTests()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(TextWriter.Null);
	}

	/// <summary>
	/// The BoxCollider is the object's only Collider, so GetComponent&lt;Collider&gt;() in Touch
	/// returns it.
	/// </summary>
	static GameObject Touchable(string name, string tag)
	{
		GameObject g = Level.Make(name, tag, true);
		g.AddComponent<BoxCollider>();
		return g;
	}

	/// <summary>
	/// SendMessage reaches every MonoBehaviour on the dog, enabled or not.
	/// </summary>
	static void Touch(Level level, GameObject g)
	{
		level.dog.gameObject.SendMessage("OnTriggerEnter", g.GetComponent<Collider>());
	}

	[Fact]
	public void SniffFindsNothingTheThiefOrTheBag()
	{
		Level level = new Level(1);
		Engine.Run(1);
		level.dog.Sniff();
		// With nothing in reach, a sniff ends after about 4 s with the "Nothing found" popup.
		Engine.RunSeconds(4.1f);
		Assert.True(level.poppup.activeSelf);
		Assert.Equal("Nothing found", level.poppup.GetComponent<Text>().text);
		// While "Jump High2" plays, Sniff does nothing and isSniffing stays false.
		level.dog.animation.Play("Jump High2");
		level.dog.Sniff();
		Assert.False(level.dog.isSniffing);

		level = new Level(1);
		// With the thief at (10,0,0) and the arrow at the origin, LookAt gives atan2(10, 0) = 90
		// degrees of yaw.
		level.thief.transform.position = new Vector3(10, 0, 0);
		Engine.Run(1);
		level.dog.Sniff();
		level.dog.gameObject.SendMessage("OnTriggerStay", level.thief.GetComponent<BoxCollider>());
		Engine.RunSeconds(4.1f);
		Assert.True(level.runner.enabled);
		Assert.True(level.arrow.activeSelf);
		Assert.Equal(90, level.arrow.transform.eulerAngles.y, 3);
		Assert.Equal("Follow and catch the criminal.", level.poppup.GetComponent<Text>().text);
		Assert.True(level.dog.goSound.isPlaying);
		Assert.Null(level.thief.transform.FindChild("Bag"));
		Assert.False(level.attackButton.activeSelf);
		// The attack button appears only 0.5 s after the chase starts; the sniff and jump buttons
		// stay hidden.
		Engine.RunSeconds(0.5f);
		Assert.True(level.attackButton.activeSelf);
		Assert.False(level.sniffButton.activeSelf || level.jumpButton.activeSelf);

		// In scene 2 the nav agent and NavAgentMove start disabled; the sniff enables them, aiming
		// at waypoint 0 at z 40, and a catch plus one frame disables both again.
		level = new Level(2);
		NavMeshAgent agent = level.thief.AddComponent<NavMeshAgent>();
		NavAgentMove steer = level.thief.AddComponent<NavAgentMove>();
		agent.enabled = steer.enabled = false;
		Engine.Run(1);
		level.SniffThief();
		Assert.True(agent.enabled && steer.enabled);
		Assert.Equal(40, agent.destination.z);
		level.Catch();
		Engine.Run(1);
		Assert.False(agent.enabled || steer.enabled);

		// Sniffing a BagItem puts the bag on the dog, hides the original, and turns the arrow to
		// index 1, the policeman.
		level = new Level(1);
		GameObject bag = Touchable("DrugBag", "BagItem");
		Engine.Run(1);
		level.dog.Sniff();
		level.dog.gameObject.SendMessage("OnTriggerStay", bag.GetComponent<Collider>());
		Engine.RunSeconds(4.1f);
		Assert.True(level.dog.DogBaG.activeSelf);
		Assert.False(bag.activeSelf);
		Assert.Equal(1, level.arrow.GetComponent<LookAt>().i);
	}

	[Fact]
	public void AttackingTheThiefCatchesItAndCompletesTheLevel()
	{
		Level level = new Level(1);
		Engine.Run(1);
		level.SniffThief();
		// A contact before Attack is ignored, so runner.caught stays false.
		level.dog.gameObject.SendMessage("OnCollisionEnter", new Collision(level.thief.GetComponent<CapsuleCollider>()));
		Assert.False(level.runner.caught);
		level.Catch();
		// One frame lets the runner's Update react to caught, making the thief kinematic and
		// setting its Fall flag.
		Engine.Run(1);
		Assert.True(level.thief.rigidbody.isKinematic);
		Assert.True(level.thief.GetComponent<Animator>().GetBool("Fall"));
		Assert.False(level.gameManager.allowTimer || level.inGameUI.activeSelf || level.gameManager.timerTickSound.activeSelf);
		Assert.False(level.levelCompletePanel.activeSelf);
		// 2.1 s passes the 2 s wait in GameManager.LevelComplete; LevelsUnlocked becomes 1 because
		// CurrentLevel 1 > 0.
		Engine.RunSeconds(2.1f);
		Assert.True(level.levelCompletePanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));

		// Attacking while already touching counts too, and a higher LevelsUnlocked stays.
		level = new Level(4);
		// This is set after the constructor, which only writes CurrentLevel; 4 > 7 fails, so the 7
		// is kept.
		PlayerPrefs.SetInt("LevelsUnlocked", 7);
		Engine.Run(1);
		level.SniffThief();
		level.dog.Attack();
		// OnCollisionStay after Attack also catches the thief.
		level.dog.gameObject.SendMessage("OnCollisionStay", new Collision(level.thief.GetComponent<CapsuleCollider>()));
		Engine.RunSeconds(2.1f);
		Assert.True(level.levelCompletePanel.activeSelf);
		Assert.Equal(7, PlayerPrefs.GetInt("LevelsUnlocked"));

		// In scene 6 the same sniff-and-catch does not count as a catch.
		level = new Level(6);
		Engine.Run(1);
		level.SniffThief();
		level.Catch();
		Assert.False(level.runner.caught);

		// In scene 10 the catch enables the bomb's collider and turns the arrow to the bomb. The
		// timer keeps running and no level-complete panel follows.
		level = new Level(10);
		GameObject bomb = Touchable("Bomb", "Bomb");
		bomb.GetComponent<Collider>().enabled = false;
		level.dog.bomb = bomb.transform;
		Engine.Run(1);
		level.SniffThief();
		level.Catch();
		Engine.RunSeconds(2.1f);
		Assert.True(level.runner.caught && bomb.GetComponent<Collider>().enabled);
		Assert.Same(bomb, level.arrow.GetComponent<LookAt>().target[0]);
		Assert.True(level.gameManager.allowTimer);
		Assert.False(level.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void BombGunThiefZoneAndHandover()
	{
		// In scene 6, carrying the bomb to the policeman shows the police bag, and the level
		// completes about 2 s later.
		Level level = new Level(6);
		GameObject bomb = Touchable("Bomb", "Bomb");
		Engine.Run(1);
		Touch(level, bomb);
		Assert.False(bomb.activeSelf);
		Assert.True(level.dog.PickupBomb.activeSelf);
		Assert.Same(level.policeman, level.arrow.GetComponent<LookAt>().target[0]);
		Touch(level, level.policeman);
		Assert.True(level.dog.PoliceBag.activeSelf);
		Engine.RunSeconds(2.1f);
		Assert.True(level.levelCompletePanel.activeSelf);

		level = new Level(3);
		// The policeman is inactive and sits under a car; touching the bomb activates him,
		// unparents him and shows the bomb camera. It also stops the timer, disables the bomb's
		// collider and hides the in-game UI.
		level.policeman.transform.parent = Level.Make("PoliceCar", "Untagged", true).transform;
		level.policeman.SetActive(false);
		bomb = Touchable("Bomb", "Bomb");
		Engine.Run(1);
		Touch(level, bomb);
		Assert.True(level.dog.bombCam.activeSelf && level.policeman.activeSelf);
		Assert.Null(level.policeman.transform.parent);
		Assert.False(level.gameManager.allowTimer || bomb.GetComponent<Collider>().enabled || level.inGameUI.activeSelf);

		level = new Level(1);
		GameObject gun = Touchable("Gun", "Gun");
		GameObject bombDefuse = level.policeman.transform.FindChild("BombDefuse").gameObject;
		Engine.Run(1);
		// Touching the policeman without the gun shows no defuse button.
		Touch(level, level.policeman);
		Assert.False(level.uiController.DefuseButton.activeSelf);
		Touch(level, gun);
		Assert.True(level.dog.PickupGun.activeSelf);
		Assert.Equal(1, level.arrow.GetComponent<LookAt>().i);
		// After the gun, a second touch detaches and shows BombDefuse, detaches the Bag, sets
		// PlantBomb and shows the defuse UI.
		Touch(level, level.policeman);
		Assert.True(bombDefuse.activeSelf);
		Assert.Null(level.policeman.transform.FindChild("BombDefuse"));
		Assert.Null(level.policeman.transform.FindChild("Bag"));
		Assert.True(level.policeman.GetComponent<Animator>().GetBool("PlantBomb"));
		Assert.True(level.uiController.DefuseButton.activeSelf && level.uiController.DefuseText.activeSelf);

		// With Enemy set, entering a ThiefZone clears the thief's PlantBomb flag and restarts its
		// run.
		level = new Level(1);
		level.dog.Enemy = level.thief.transform;
		level.thief.GetComponent<Animator>().SetBool("PlantBomb", true);
		Engine.Run(1);
		Touch(level, Touchable("Zone", "ThiefZone"));
		Assert.False(level.thief.GetComponent<Animator>().GetBool("PlantBomb"));
		Assert.True(level.runner.enabled);

		level = new Level(6);
		level.dog.Enemy = level.thief.transform;
		level.dog.drugBag = Level.Make("DrugBag", "Untagged", true);
		level.dog.drugBag.transform.parent = level.thief.transform;
		level.dog.drugBag.AddComponent<Rigidbody>().isKinematic = true;
		Engine.Run(1);
		Touch(level, Touchable("Zone", "ThiefZone"));
		Assert.True(level.runner.enabled);
		// In scene 6 the drug bag stays on the thief at 2.9 s and is released by 3.1 s. Once
		// released it is non-kinematic, and the arrow targets it.
		Engine.RunSeconds(2.9f);
		Assert.NotNull(level.dog.drugBag.transform.parent);
		Engine.RunSeconds(0.2f);
		Assert.Null(level.dog.drugBag.transform.parent);
		Assert.False(level.dog.drugBag.rigidbody.isKinematic);
		Assert.Same(level.dog.drugBag, level.arrow.GetComponent<LookAt>().target[0]);
	}

	[Fact]
	public void DistanceSliderFollowsTheBombForTenSeconds()
	{
		Level level = new Level(3);
		level.dog.distanceSlider = Level.Make("Slider", "Untagged", true).AddComponent<Slider>();
		level.dog.distanceSlider.maxValue = 10;
		level.dog.bomb = Level.Make("Bomb", "Bomb", true).transform;
		// Bomb at z 1430 with the slider capped at 10: one frame after the sniff the value is 8,
		// and with the dog at z 715 it is 9.
		level.dog.bomb.position = new Vector3(0, 0, 1430);
		Engine.Run(1);
		Assert.Equal(0, level.dog.distanceSlider.value);
		level.dog.Sniff();
		Engine.Run(1);
		Assert.Equal(8, level.dog.distanceSlider.value, 3);
		level.dog.transform.position = new Vector3(0, 0, 715);
		Engine.RunSeconds(10);
		Assert.Equal(9, level.dog.distanceSlider.value, 3);
		// After ten seconds the slider no longer follows the dog, so moving to the origin leaves
		// it at 9.
		level.dog.transform.position = new Vector3(0, 0, 0);
		Engine.Run(1);
		Assert.Equal(9, level.dog.distanceSlider.value, 3);
	}

	[Fact]
	public void RunnersFollowWaypointsAndFallOnceCaught()
	{
		Application.LoadLevel(1);
		GameObject g = Level.Make("Runner", "Enemy", true);
		g.AddComponent<Animator>();
		g.AddComponent<Rigidbody>();
		AudioSource scream = g.AddComponent<AudioSource>();
		EnemyRunMechAnim runner = g.AddComponent<EnemyRunMechAnim>();
		runner.waypoints = new Transform[] { Level.Make("A", "Waypoint", true).transform, Level.Make("B", "Waypoint", true).transform };
		runner.waypoints[0].position = new Vector3(10, 0, 0);
		Engine.Run(1);
		// The runner at the origin turns toward waypoint A at (10,0,0), giving 90 degrees of yaw.
		Assert.Equal(90, g.transform.eulerAngles.y, 3);
		GameObject waypoint = Touchable("Waypoint", "Waypoint");
		GameObject last = Touchable("Last", "LastWaypoint");
		GameObject escape = Touchable("Escape", "EscapePoint");
		g.SendMessage("OnTriggerEnter", waypoint.GetComponent<Collider>());
		Assert.Equal(1, runner.curretTargetNumber);
		// With two waypoints, a second Waypoint trigger wraps the index from 1 back to 0.
		g.SendMessage("OnTriggerEnter", waypoint.GetComponent<Collider>());
		Assert.Equal(0, runner.curretTargetNumber);
		// LastWaypoint sets the index to 1 and disables its own collider so it fires only once.
		g.SendMessage("OnTriggerEnter", last.GetComponent<Collider>());
		Assert.Equal(1, runner.curretTargetNumber);
		Assert.False(last.GetComponent<Collider>().enabled);
		g.SendMessage("OnTriggerEnter", escape.GetComponent<Collider>());
		Assert.True(runner.escaped);
		runner.caught = true;
		Engine.Run(1);
		Assert.True(g.rigidbody.isKinematic && scream.isPlaying);
		Assert.True(g.GetComponent<Animator>().GetBool("Fall"));
		// The fall is applied once: clearing isKinematic afterwards is not undone on the next
		// frame.
		g.rigidbody.isKinematic = false;
		Engine.Run(1);
		Assert.False(g.rigidbody.isKinematic);

		Application.LoadLevel(2);
		g = Level.Make("Runner", "Enemy", true);
		g.AddComponent<Rigidbody>();
		Animation animation = g.AddComponent<Animation>();
		animation.AddClip(new AnimationClip(), "run");
		animation.AddClip(new AnimationClip(), "fall");
		EnemyRun run = g.AddComponent<EnemyRun>();
		run.cam = Level.Make("CatchCam", "Untagged", false);
		run.waypoints = new Transform[] { Level.Make("A", "Waypoint", true).transform };
		run.waypoints[0].position = new Vector3(0, 0, 100);
		Engine.RunSeconds(1);
		// The EnemyRun runner covers about 8 units toward the waypoint in 1 s while playing "run".
		Assert.Equal(8, g.transform.position.z, 1);
		Assert.True(animation.IsPlaying("run"));
		run.caught = true;
		Engine.RunSeconds(1.9f);
		// After the catch, "fall" plays and the body turns kinematic by 1.9 s; the catch camera
		// shows between 1.9 and 2.1 s.
		Assert.True(animation.IsPlaying("fall") && g.rigidbody.isKinematic);
		Assert.False(run.cam.activeSelf);
		Engine.RunSeconds(0.2f);
		Assert.True(run.cam.activeSelf);
	}

	[Fact]
	public void PolicemanFollowsTheDogBeyondFifteenUnits()
	{
		Application.LoadLevel(5);
		GameObject police = Level.Make("PoliceMan", "PoliceMan", true);
		Animator animator = police.AddComponent<Animator>();
		FollowDog follow = police.AddComponent<FollowDog>();
		follow.dog = Level.Make("Dog", "Player", true).transform;
		follow.dog.position = new Vector3(0, 0, 20);
		Engine.Run(1);
		// With the dog 20 units away the policeman walks at speed 0.3, moving 0.1 in one frame; at
		// 10 units he stops.
		Assert.Equal(0.3f, animator.GetFloat("speed"));
		Assert.Equal(0.1f, police.transform.position.z, 3);
		follow.dog.position = new Vector3(0, 0, 10);
		Engine.Run(1);
		Assert.Equal(0, animator.GetFloat("speed"));
		Assert.Equal(0.1f, police.transform.position.z, 3);
	}

	[Fact]
	public void PolicemanReachesTheBombAndDefusesIt()
	{
		Level level = new Level(8);
		UIController ui = level.uiController;
		GameObject bomb = Level.Make("Bomb", "Bomb", true);
		bomb.transform.position = new Vector3(20, 5, 0);
		GameObject splash = Level.Make("DefuseSplash", "Untagged", false);
		AudioSource sound = splash.AddComponent<AudioSource>();
		DefuseScript defuse = splash.AddComponent<DefuseScript>();
		defuse._image = Level.Make("Fill", "Untagged", true).AddComponent<Image>();
		defuse._image.fillAmount = 0;
		defuse.defuseButton = ui.DefuseButton;
		defuse.uiController = ui;
		defuse.PoliceMan = level.policeman;
		defuse.Bomb = bomb;
		GetToBomb walk = level.policeman.AddComponent<GetToBomb>();
		walk.bomb = bomb.transform;
		walk.distance = 3;
		walk.UI_inGame = level.inGameUI;
		walk.UI_defuseButton = ui.DefuseButton;
		walk.DefuseText = ui.DefuseText;
		walk.defuseSplash = defuse;
		walk.defuseSound = sound;
		Animator animator = level.policeman.GetComponent<Animator>();
		Engine.Run(1);
		// The bomb is 5 units up, yet only yaw changes: the policeman faces it at 90 degrees with
		// no pitch.
		Assert.Equal(5, animator.GetFloat("Speed"));
		Assert.Equal(new Vector3(0, 90, 0).ToString(), level.policeman.transform.eulerAngles.ToString());
		// At 2 units from the bomb, inside the distance of 3, the in-game UI swaps for the defuse
		// button, text and sound.
		level.policeman.transform.position = new Vector3(18, 5, 0);
		Engine.Run(1);
		Assert.False(level.inGameUI.activeSelf);
		Assert.True(ui.DefuseButton.activeSelf && ui.DefuseText.activeSelf && sound.isPlaying);
		Assert.True(animator.GetBool("PlantBomb"));
		Engine.RunSeconds(3.1f);
		Assert.False(ui.DefuseText.activeSelf);

		splash.SetActive(true);
		// Defusing completes between 195 and 205 frames, about 3.3 s, and then hides the bomb, the
		// button and the sound and shows level complete.
		Engine.Run(195);
		Assert.False(defuse.isDefused);
		Engine.Run(10);
		Assert.True(defuse.isDefused && level.levelCompletePanel.activeSelf);
		Assert.False(bomb.activeSelf || ui.DefuseButton.activeSelf || sound.isPlaying);
		Assert.True(level.policeman.GetComponent<Animator>());
		// The policeman's Animator is destroyed within 1.1 s after the defuse, so its implicit
		// bool turns false.
		Engine.RunSeconds(1.1f);
		Assert.False(level.policeman.GetComponent<Animator>());
	}
}
