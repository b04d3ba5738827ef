/*
 * Exercises play inside rooms. World.LoadRoom builds each room without a server: it creates
 * GameData, a disabled ServerConnector preset with player data, and AdsController, then loads
 * "Room N" and runs two frames. Extra objects come from Scenes.Make or World.Place, which sets
 * fields on an inactive object before activating it. Contacts are simulated through Scenes.Touch,
 * Scenes.Stomp and World.Hit, and time through Engine.Frame and Engine.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	[Fact]
	public void J9_DieAndLose()
	{
		World.LoadRoom(1);
		GameObject ninja = World.Find("Ninja");
		GameObject lose = World.Find("Canvas Lose");
		// Moving the ninja away first lets the assertion below show that a death returns it to the
		// origin.
		ninja.transform.position = new Vector3(6f, 1f, 0f);
		for (int i = 0; i < 4; i++)
		{
			Scenes.Touch(World.Find("Fire"));
		}
		// Four deaths leave 1 life, so the room starts with 5.
		Assert.Equal("1", World.Find<Text>("Lives").text);
		Assert.Equal(new Vector3(0f, 0f, 0f), ninja.transform.position);
		Assert.False(lose.activeSelf);

		Scenes.Touch(World.Find("Fire"));
		Assert.True(lose.activeSelf);
		Assert.False(ninja.activeSelf);
		Assert.Equal("WATCH VIDEO AND GET 3 LIVES!", World.Find<Text>("Watch Video").text);
		// The freeze comes after a delay: time scale is still 1 at 1.4 s and 0 by 1.6 s.
		Engine.Run(1.4f);
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(0.2f);
		Assert.Equal(0f, Time.timeScale);

		// Watching the video revives the ninja with 3 lives and restores time.
		lose.GetComponent<CanvasLoose>().Action_WatchVideo();
		Assert.True(ninja.activeSelf);
		Assert.False(lose.activeSelf);
		Assert.Equal("3", World.Find<Text>("Lives").text);
		Assert.Equal(1f, Time.timeScale);

		// Three more deaths use up those lives, and the next offer drops to 2 lives.
		for (int i = 0; i < 3; i++)
		{
			Scenes.Touch(World.Find("Fire"));
		}
		Assert.True(lose.activeSelf);
		Assert.Equal("WATCH VIDEO AND GET 2 LIVES!", World.Find<Text>("Watch Video").text);
	}

	[Fact]
	public void J12_Pause()
	{
		World.LoadRoom(2);
		UserInterface_Room1 ui = World.Find<UserInterface_Room1>("UI");
		GameObject pause = World.Find("Canvas Pause");
		ui.Action_Pause();
		Assert.True(pause.activeSelf);
		// As with losing, pausing freezes time only after a delay, here between 0.7 s and 0.9 s.
		Engine.Run(0.7f);
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(0.2f);
		Assert.Equal(0f, Time.timeScale);

		ui.Action_Continue();
		Assert.False(pause.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// Continued before the freeze: time keeps running.
		ui.Action_Pause();
		ui.Action_Continue();
		Engine.Run(1f);
		Assert.Equal(1f, Time.timeScale);

		// Escape also opens the pause canvas; Home after the freeze loads Entry with time scale
		// back at 1.
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(pause.activeSelf);
		Engine.Run(1f);
		ui.Action_Home();
		Engine.Frame();
		Assert.Equal("Entry", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J14_TutorialRoom()
	{
		World.LoadRoom(0);
		// The panels start inactive so the test can see the triggers show them.
		GameObject tutorial = Scenes.Make("Panel Tutorial", null, false);
		GameObject info3 = Scenes.Make("Panel Tutorial 3", null, false);
		GameObject info6 = Scenes.Make("Panel Tutorial 6", null, false);
		GameObject buttonJump = World.Find("Button Jump");
		Touch_BTN_Arrows arrows = World.Find<Touch_BTN_Arrows>("Arrows");
		TriggerTutorial3 trigger3 = World.Place<TriggerTutorial3>("Trigger Tutorial 3", t => { t.tutorial = tutorial; t.tutorialInfo3 = info3; t.buttonJump = buttonJump; });
		Enemy_FlyingA enemy = World.Place<Enemy_FlyingA>("Enemy Tutorial 6", e => e.speed = 3f);
		TriggerTutorial6 trigger6 = World.Place<TriggerTutorial6>("Trigger Tutorial 6", t => { t.tutorial = tutorial; t.tutorialInfo6 = info6; t.buttonJump = buttonJump; t.enemyFlyingA = enemy; });
		UserInterface_Tutorial ui = World.Place<UserInterface_Tutorial>("UI Tutorial", u => { u.buttonJump = buttonJump; u.tutorial = tutorial; u.tutorial3 = info3; u.tutorial6 = info6; u.enemyFlyingAtutorial6 = enemy; });

		// Pressing right first lets the test check that the tutorial trigger resets the arrows'
		// direction to 0.
		arrows.OnPress_IE(1);
		// A collider named Rock entering the trigger does not open the tutorial; only the touch
		// below does.
		trigger3.SendMessage("OnTriggerEnter2D", Scenes.Make<Collider2D>("Rock"));
		Assert.False(tutorial.activeSelf);
		Scenes.Touch(trigger3.gameObject);
		Assert.True(tutorial.activeSelf);
		Assert.True(info3.activeSelf);
		Assert.False(buttonJump.activeSelf);
		Assert.False(arrows.gameObject.activeSelf);
		Assert.Equal(0, arrows.Direction);
		// Ok3 undoes each change: the panels hide, and the jump button and arrows show again.
		ui.Action_Ok3();
		Assert.False(tutorial.activeSelf);
		Assert.False(info3.activeSelf);
		Assert.True(buttonJump.activeSelf);
		Assert.True(arrows.gameObject.activeSelf);

		// Trigger 6 halts the enemy placed at speed 3; Ok6 then sets its speed to 1, not back to
		// 3.
		Scenes.Touch(trigger6.gameObject);
		Assert.Equal(0f, enemy.speed);
		Assert.True(info6.activeSelf);
		ui.Action_Ok6();
		Assert.Equal(1f, enemy.speed);
		Assert.False(info6.activeSelf);

		GameObject receiving = World.Find("Canvas Receiving");
		// Two stomps leave the receiving canvas hidden even after 0.2 s; the third opens it.
		Scenes.Stomp(World.Find("Enemy 1"));
		Scenes.Stomp(World.Find("Enemy 2"));
		Engine.Run(0.2f);
		Assert.False(receiving.activeSelf);
		Scenes.Stomp(World.Find("Enemy 3"));
		Engine.Run(0.2f);
		Assert.True(receiving.activeSelf);
	}

	[Fact]
	public void J15_RoomMechanics()
	{
		World.LoadRoom(1);
		GameObject door1 = Scenes.Make("Door 1");
		Animator door2 = Scenes.Make<Animator>("Door 2");
		door2.enabled = false;
		// Touching the green button hides door 1 and enables both door 2's Animator and the
		// button's own Animator, each of which was added disabled.
		ButtonGreen green = World.Place<ButtonGreen>("Button Green", b => { b.gameObject.AddComponent<Animator>().enabled = false; b.door1 = door1; b.animatorDoor2 = door2; b.activatedObjects = new GameObject[0]; });
		Scenes.Touch(green.gameObject);
		Assert.False(door1.activeSelf);
		Assert.True(door2.enabled);
		Assert.True(green.GetComponent<Animator>().enabled);

		GameObject platform = Scenes.Make("Crushed Platform");
		platform.AddComponent<Animator>();
		platform.AddComponent<CrushedPlatform>();
		platform.transform.position = new Vector3(4f, 1f, 0f);
		// The platform sits at (4, 1) when the restart trigger is placed and is moved only
		// afterwards, so the restored position is the one it had then, not where it was disabled.
		TriggerCrushedPlatformsRestart restart = World.Place<TriggerCrushedPlatformsRestart>("Trigger Platforms Restart", t => t.crushedPlatforms = new[] { platform });
		platform.transform.position = new Vector3(4f, -6f, 0f);
		platform.SendMessage("_Disable");
		Assert.False(platform.activeSelf);
		Scenes.Touch(restart.gameObject);
		Assert.True(platform.activeSelf);
		Assert.Equal(new Vector3(4f, 1f, 0f), platform.transform.position);

		// The platform starts disabled and stays at the origin for 0.5 s until the wait object is
		// touched. It then moves at speed 2 for 1 s, ending between x 1.5 and 10, and the stop
		// trigger disables it and sends it back to the origin.
		MovingPlatform moving = World.Place<MovingPlatform>("Moving Platform", m => { m.endPoint = new Vector3(10f, 0f, 0f); m.speed = 2f; m.enabled = false; });
		WaitForPlayer wait = World.Place<WaitForPlayer>("Wait For Player", w => w.mp = moving);
		TriggerFlyingPlatform stop = World.Place<TriggerFlyingPlatform>("Trigger Flying Platform", t => t.movingPlatform = moving);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(0f, 0f, 0f), moving.transform.position);
		Scenes.Touch(wait.gameObject);
		Engine.Run(1f);
		Assert.True(moving.transform.position.x > 1.5f && moving.transform.position.x < 10f);
		Scenes.Touch(stop.gameObject);
		Assert.False(moving.enabled);
		Assert.Equal(new Vector3(0f, 0f, 0f), moving.transform.position);

		// Kept under an inactive parent, the prefab template is not counted by FindObjectsOfType,
		// which skips inactive objects.
		GameObject prefabs = Scenes.Make("Prefabs", null, false);
		Enemy_FlyingARestarted prefab = Scenes.Make<Enemy_FlyingARestarted>("Enemy Restarted", prefabs);
		prefab.gameObject.AddComponent<Rigidbody2D>();
		prefab.AnimatorController = prefab.gameObject.AddComponent<Animator>();
		prefab.ParticleTrail = prefab.gameObject.AddComponent<ParticleSystem>();
		prefab.MySpriteOBJ = Scenes.Make("Sprite", prefab.gameObject);
		TriggerEnemyRestart respawn = World.Place<TriggerEnemyRestart>("Trigger Enemy Restart", t => { t.prefabEnemy = prefab.gameObject; t.transformToRestart = Scenes.Make("Spawn").transform; });
		// One live copy sits at x 30 and is woken by the next frame.
		Enemy_FlyingARestarted first = Object.Instantiate(prefab.gameObject, new Vector3(30f, 0f, 0f), new Quaternion()).GetComponent<Enemy_FlyingARestarted>();
		Engine.Frame();
		// Touching the respawn trigger while a copy lives adds none; after that copy is stomped
		// and removed, two touches still yield only one.
		Scenes.Touch(respawn.gameObject);
		Assert.Single(Object.FindObjectsOfType<Enemy_FlyingARestarted>());
		Scenes.Stomp(first.gameObject);
		Engine.Run(0.2f);
		Assert.Empty(Object.FindObjectsOfType<Enemy_FlyingARestarted>());
		Scenes.Touch(respawn.gameObject);
		Scenes.Touch(respawn.gameObject);
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType<Enemy_FlyingARestarted>());

		// A coin counts once, however often it is touched.
		Scenes.Touch(World.Find("Coin 1"));
		Scenes.Touch(World.Find("Coin 1"));
		Assert.Equal("1", World.Find<Text>("Coins").text);
	}

	[Fact]
	public void J16_BossRoom()
	{
		World.LoadRoom(3);
		GameObject stoneOnBoss = Scenes.Make("Stone On Boss");
		stoneOnBoss.tag = "Stone On Boss";
		HeadBoss3 head4 = World.Place<HeadBoss3>("Head 4", h => h.headIndex = 4);
		HeadBoss3 head5 = World.Place<HeadBoss3>("Head 5", h => h.headIndex = 5);
		// Only the tagged stone hitting head 5 removes both; a rock on head 5 and the stone on
		// head 4 remove nothing.
		World.Hit(head4, stoneOnBoss);
		World.Hit(head5, Scenes.Make("Rock"));
		Engine.Frame();
		Assert.True(head4 != null && head5 != null);
		World.Hit(head5, stoneOnBoss);
		Engine.Frame();
		// Destroyed objects compare equal to null through Unity's overloaded ==, which is how the
		// destruction after the frame is seen.
		Assert.True(head5 == null && stoneOnBoss == null && head4 != null);

		Enemy_FlyingABoss3 enemy = World.Find<Enemy_FlyingABoss3>("Enemy 1");
		// Rock sets 1 to 5 and inactive groups 2 to 5 are handed to the weigh before it wakes.
		Rigidbody2D[] rocks = Enumerable.Range(1, 5).Select(i => Scenes.Make<Rigidbody2D>("Rocks " + i)).ToArray();
		GameObject[] groups = Enumerable.Range(2, 4).Select(i => Scenes.Make("Group " + i, null, false)).ToArray();
		Boss3Weigh weigh = World.Place<Boss3Weigh>("Boss Weigh", w =>
		{
			w.gameObject.AddComponent<Animator>();
			w.cameraTransform = Scenes.Make("Camera").transform;
			w._rigidbodies1 = new[] { rocks[0] };
			w._rigidbodies2 = new[] { rocks[1] };
			w._rigidbodies3 = new[] { rocks[2] };
			w._rigidbodies4 = new[] { rocks[3] };
			w._rigidbodies5 = new[] { rocks[4] };
			w.group2 = groups[0];
			w.group3 = groups[1];
			w.group4 = groups[2];
			w.group5 = groups[3];
			w.enemy = enemy;
		});
		// Each shake makes the next rock set dynamic while the following set stays kinematic, and
		// about 1.05 s later it shows the matching group with the camera at the origin; the fifth
		// shake only drops the last set.
		for (int i = 0; i < 5; i++)
		{
			weigh.API_ShakeWorld();
			Assert.Equal(RigidbodyType2D.Dynamic, rocks[i].bodyType);
			if (i == 4) break;
			Assert.Equal(RigidbodyType2D.Kinematic, rocks[i + 1].bodyType);
			Assert.False(groups[i].activeSelf);
			Engine.Run(1.05f);
			Assert.True(groups[i].activeSelf);
			Assert.Equal(new Vector3(0f, 0f, 0f), weigh.cameraTransform.position);
		}
		// A sixth shake speeds the enemy up to 10.
		weigh.API_ShakeWorld();
		Assert.Equal(10f, enemy.speed);

		Animator[] pipes = Enumerable.Range(1, 5).Select(i => Scenes.Make<Animator>("Pipe " + i)).ToArray();
		foreach (Animator pipe in pipes) pipe.enabled = false;
		Boss3 boss = World.Place<Boss3>("Boss", b =>
		{
			b.transform.position = new Vector3(40f, 0f, 0f);
			b.gameObject.AddComponent<Rigidbody2D>();
			MainEnemyBoss3 main = b.gameObject.AddComponent<MainEnemyBoss3>();
			main.enabled = false;
			main.ParticleTrail = b.gameObject.AddComponent<ParticleSystem>();
			b.fires = Scenes.Make("Boss Fires", null, false);
			b.bottomFires = Scenes.Make("Boss Bottom Fires", null, false);
			b.littleEnemyAnimator1 = pipes[0];
			b.littleEnemyAnimator2 = pipes[1];
			b.littleEnemyAnimator3 = pipes[2];
			b.littleEnemyAnimator4 = pipes[3];
			b.littleEnemyAnimator5 = pipes[4];
		});
		// Timeline from placement: only pipe 1 by 13 s, all five by 85 s, and at 96 s the boss is
		// still at (40, 0) with its main enemy disabled.
		Engine.Run(13f);
		Assert.True(pipes[0].enabled);
		Assert.False(pipes[1].enabled);
		Engine.Run(18f * 4);
		Assert.True(pipes.All(p => p.enabled));
		Engine.Run(11f);
		Assert.Equal(new Vector3(40f, 0f, 0f), boss.transform.position);
		Assert.False(boss.GetComponent<MainEnemyBoss3>().enabled);

		StoneWithEnemy stone = World.Place<StoneWithEnemy>("Stone With Enemy", s => s.enemy = enemy);
		enemy.transform.parent = stone.transform;
		enemy.speed = 0f;
		// A plain rock leaves the enemy at speed 0; a body tagged Stone destroys the stone, keeps
		// its child enemy alive and sets its speed to 5.
		World.Hit(stone, Scenes.Make("Rock"));
		Assert.Equal(0f, enemy.speed);
		GameObject falling = Scenes.Make("Falling Stone");
		falling.tag = "Stone";
		World.Hit(stone, falling);
		Engine.Frame();
		Assert.True(stone == null && enemy != null);
		Assert.Equal(5f, enemy.speed);

		// Stomping that enemy opens the receiving canvas and hides the fire.
		Scenes.Stomp(enemy.gameObject);
		Assert.True(World.Find("Canvas Receiving").activeSelf);
		Assert.False(World.Find("Fire").activeSelf);
	}
}
