// The host's scenes: what the engine's scene files hold, built in code. Scene 0 is "Entry",
// 1 to 6 are "Room 0" to "Room 5". Missing art is a blank placeholder object. A canvas, or a panel
// with a background Image, is drawn over what was made before it under the same parent.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Public because Program.PrintScreen prints a star as lit only when its image color equals
	/// this exact value. It is also handed to Entry and CanvasComplete as their complete color, so
	/// a star those scripts light shows as lit.
	/// </summary>
	public static readonly Color StarComplete = new Color(1f, 0.85f, 0f);
	/// <summary>
	/// Used for failed stars and, in the room's complete canvas, for failed text as well.
	/// </summary>
	private static readonly Color StarFailed = new Color(0.3f, 0.3f, 0.3f);

	/// <summary>Registers every scene in build order; the server connector is pointed at serverUrl.</summary>
	public static void Register(string serverUrl)
	{
		// The builder closes over serverUrl, so the command-line URL is given to ServerConnector
		// every time Entry is built, not only the first.
		Engine.RegisterScene("Entry", () => BuildEntry(serverUrl));
		for (int room = 0; room < 6; room++)
		{
			// A C# for loop shares one variable across all iterations, so capturing room directly
			// would leave every builder with 6 once the loop ends; the copy gives each builder its
			// own number.
			int number = room;
			Engine.RegisterScene("Room " + number, () => BuildRoom(number));
		}
	}

	/// <summary>Sets a serialized private field, as the inspector does.</summary>
	private static void SetField(object target, string name, object value)
	{
		// Only instance fields that the target's own type declares are found, since private fields
		// of base classes are not returned. A name that matches nothing gives null, and SetValue
		// on it then throws.
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// An object made with active false is skipped by PrintScreen and by touch and stomp, which
	/// look only at activeInHierarchy, until a script shows it.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the new component, not the object; reach the object through its gameObject.
	/// </summary>
	public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	private static Text MakeText(string name, GameObject parent, string text = "")
	{
		Text t = Make<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A button with the listeners that the scene file gives its onClick.</summary>
	private static Button MakeButton(string name, GameObject parent, params UnityAction[] listeners)
	{
		// Every listener is added to onClick, so one typed press runs them all.
		Button button = Make<Button>(name, parent);
		foreach (UnityAction listener in listeners) button.onClick.AddListener(listener);
		// Every button gets an Image, whose sprite PrintScreen reads, and an Animator, which the
		// daily buttons and the double-reward button fetch afterwards.
		button.gameObject.AddComponent<Image>();
		button.gameObject.AddComponent<Animator>();
		return button;
	}

	/// <summary>
	/// What the physics engine reports when the ninja meets target: the target gets the contact
	/// with normal, the ninja gets it reversed.
	/// </summary>
	public static void Contact(GameObject target, Vector2 normal)
	{
		// The ninja is found by the "Player" tag that BuildRoom gives it.
		GameObject ninja = GameObject.FindGameObjectWithTag("Player");
		// Enemy_FlyingA treats contacts[0].normal.y below -0.35 as a stomp. Stomp's (0, -1) kills
		// the enemy, while Touch's (1, 0) makes the ninja die.
		target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ninja, rigidbody = ninja.GetComponent<Rigidbody2D>(), contacts = new[] { new ContactPoint2D { normal = normal } } });
		// The ninja's half is sent only while target still tests true after its own handler has
		// run. With Stomp the ninja gets (0, 1), and because NinjaMovementScript counts a normal.y
		// above 0.5 as ground, its jumps are given back; Touch's (-1, 0) gives nothing back.
		if (target) ninja.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target, rigidbody = target.GetComponent<Rigidbody2D>(), contacts = new[] { new ContactPoint2D { normal = normal * -1f } } });
	}

	/// <summary>The ninja touches target: it enters its trigger and meets it side on.</summary>
	public static void Touch(GameObject target)
	{
		// The trigger message goes before the contact and carries the ninja's Collider2D, which
		// BuildRoom adds.
		target.SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>());
		Contact(target, new Vector2(1f, 0f));
	}

	/// <summary>The ninja lands on target from above.</summary>
	public static void Stomp(GameObject target)
	{
		// No trigger message is sent, only the contact from above.
		Contact(target, new Vector2(0f, -1f));
	}

	private static void BuildEntry(string serverUrl)
	{
		Make<GameData>("GameData");
		ServerConnector server = Make<ServerConnector>("ServerConnector");
		// ServerConnector's URL and market are private serialized fields, so they are set by
		// reflection; renaming either field makes SetField throw.
		SetField(server, "_serverUrl", serverUrl);
		SetField(server, "_market", "GooglePlay");
		Make<AdsController>("AdsController");
		PurchaseManager purchases = Make<PurchaseManager>("PurchaseManager");
		Make<IapProcessor>("IapProcessor");

		// The "Canvas" prefix makes Program print this object as a heading.
		GameObject canvas = Make("Canvas Entry");
		UserInterface_Entry ui = canvas.AddComponent<UserInterface_Entry>();
		Entry entry = Make<Entry>("Entry");
		entry.starCompleteColor = StarComplete;
		entry.starFailedColor = StarFailed;
		entry.userInterface_Entry = ui;

		ui.rooms = new GameObject[6];
		for (int i = 0; i < ui.rooms.Length; i++)
		{
			// Each room panel starts hidden and sits in ui.rooms at the index equal to its
			// roomNumber, matching the six rooms registered.
			Room_UI room = Make<Room_UI>("Panel Room " + i, canvas, false);
			room.roomNumber = i;
			room.gameObject.AddComponent<Image>();
			room.imageStar1 = Make<Image>("Star 1", room.gameObject);
			room.imageStar2 = Make<Image>("Star 2", room.gameObject);
			room.imageStar3 = Make<Image>("Star 3", room.gameObject);
			room.buttonSelectRoom = MakeButton("Button Select Room " + i, room.gameObject, ui.Action_Select);
			// This panel has no Image, so it never counts as a cover.
			room.lockImage = Make("Panel Locked", room.gameObject);
			ui.rooms[i] = room.gameObject;
		}
		ui.buttonLeft = MakeButton("Button Left", canvas, ui.Action_Left);
		ui.buttonRight = MakeButton("Button Right", canvas, ui.Action_Right);

		ui.textCoins = MakeText("Coins", canvas);
		ui.textRedCoins = MakeText("Red Coins", canvas);
		// The activated and not-activated skill panels have no Image, so showing one never covers
		// the buttons made before it.
		ui.activatedJumpObjects = Make("Panel Jump Activated", canvas);
		ui.deactivatedJumpObjects = Make("Panel Jump Not Activated", canvas);
		ui.buttonJumpSkill = MakeButton("Button Jump Skill", ui.deactivatedJumpObjects, ui.Action_ActivateJump);
		ui.textSkillJumpCost = MakeText("Jump Cost", ui.deactivatedJumpObjects);
		ui.activatedInvisibleObjects = Make("Panel Invisible Activated", canvas);
		ui.deactivatedInvisibleObjects = Make("Panel Invisible Not Activated", canvas);
		ui.buttonInvisibleSkill = MakeButton("Button Invisible Skill", ui.deactivatedInvisibleObjects, ui.Action_ActivateInvisible);
		ui.textSkillInvisibleCost = MakeText("Invisible Cost", ui.deactivatedInvisibleObjects);

		ui.buttonFiftyCoins = MakeButton("Button Fifty Coins", canvas, ui.Action_WatchVideo);
		ui.buttonDailyCoins = MakeButton("Button Daily Coins", canvas, ui.Action_WatchVideoDaily);
		ui.animatorDailyCoinsButton = ui.buttonDailyCoins.GetComponent<Animator>();
		ui.textDailyCoins = MakeText("Daily Coins", ui.buttonDailyCoins.gameObject);
		ui.buttonDailyRedCoins = MakeButton("Button Daily Red Coins", canvas, ui.Action_RedCoinsDaily);
		ui.animatorDailyRedCoinsButton = ui.buttonDailyRedCoins.GetComponent<Animator>();
		ui.textDailyRedCoins = MakeText("Daily Red Coins", ui.buttonDailyRedCoins.gameObject);
		ui.dailyGifts = MakeText("Daily Gifts", canvas);

		ui.buttonIap1 = MakeButton("Button Iap 1", canvas, () => purchases.BuyNonConsumable("iap_1"));
		ui.buttonIap2 = MakeButton("Button Iap 2", canvas, () => purchases.BuyNonConsumable("iap_2"));
		ui.buttonIap3 = MakeButton("Button Iap 3", canvas, () => purchases.BuyNonConsumable("iap_3"));
		ui.imageBoughtIap1 = Make("Panel Iap 1 Bought", canvas, false);
		ui.imageBoughtIap2 = Make("Panel Iap 2 Bought", canvas, false);
		ui.imageBoughtIap3 = Make("Panel Iap 3 Bought", canvas, false);
		// This panel gets an Image and is made after the Iap buttons under the same canvas, so
		// while it is active it covers them. For example, "press Button Iap 1" then answers
		// "covered by 'Panel Iap'" until its Ok button hides it again.
		ui.panelBeginIap = Make("Panel Iap", canvas, false);
		ui.panelBeginIap.AddComponent<Image>();
		ui.panelLoadingIap = Make("Panel Iap Loading", ui.panelBeginIap, false);
		ui.panelCompleteIap = Make("Panel Iap Complete", ui.panelBeginIap, false);
		ui.panelFailedIap = Make("Panel Iap Failed", ui.panelBeginIap, false);
		MakeButton("Button Iap Ok", ui.panelBeginIap, () => ui.panelBeginIap.SetActive(false));

		ui.go_AudioMenu = Make("Panel Audio Menu", canvas);
		ui.go_AudioMenu.AddComponent<AudioSource>();
		ui.buttonAudio = MakeButton("Button Audio", canvas, ui.Action_Sound);
		ui.spriteAudioOn = new Sprite { name = "Audio On" };
		ui.spriteAudioOff = new Sprite { name = "Audio Off" };
		// The button starts with the Audio On sprite, so PrintScreen lists it as "<Button Audio>
		// Audio On" until Action_Sound swaps the sprite.
		ui.buttonAudio.image.sprite = ui.spriteAudioOn;
		ui.imageIsFirstLaunch = Make("Panel First Launch", canvas, false);
		MakeButton("Button First Launch Ok", ui.imageIsFirstLaunch, () => ui.imageIsFirstLaunch.SetActive(false));
		// Root canvases made after Canvas Entry cover everything inside it while they are active.
		// CoveredBy climbs from a button up to Canvas Entry, whose parent is null, and finds the
		// later root canvas.
		ui.canvasQuit = Make("Canvas Quit", null, false);
		MakeButton("Button Yes Quit", ui.canvasQuit, ui.Action_YesQuit);
		MakeButton("Button No Quit", ui.canvasQuit, ui.Action_NoQuit);

		ui.watchVideo_Canvas = Make("Canvas Video", null, false);
		MakeButton("Button Video Ok", ui.watchVideo_Canvas, ui.Action_WatchVideoOk);
		// Only the loading panel starts shown; the complete and failed panels wait hidden under
		// the same canvas.
		ui.watchVideo_LoadingAward = Make("Panel Video Loading", ui.watchVideo_Canvas);
		ui.watchVideo_Complete = Make("Panel Video Complete", ui.watchVideo_Canvas, false);
		ui.watchVideo_Faild = Make("Panel Video Failed", ui.watchVideo_Canvas, false);
		ui.watchVideoAward_Info = Make("Panel Video Award", ui.watchVideo_Complete, false);
		ui.watchVideoDailyAward_Info = Make("Panel Video Daily Award", ui.watchVideo_Complete, false);
		ui.textRewardDaily = MakeText("Reward Daily", ui.watchVideoDailyAward_Info);
		ui.redCoinsDailyAward_Info = Make("Panel Red Coins Daily Award", ui.watchVideo_Complete, false);

		// This canvas starts active at the root after Canvas Entry, so every Entry button reads as
		// covered until something hides it.
		WaitingForServer waiting = Make<WaitingForServer>("Canvas Waiting");
		waiting.imageProgress = Make<Image>("Progress Bar", waiting.gameObject);
		waiting.textProgress = MakeText("Progress", waiting.gameObject);

		// Its name has no Canvas or Panel prefix, so it is neither printed as a heading nor
		// counted as a cover.
		ServerTime time = Make<ServerTime>("Server Time", canvas);
		time.textServerDate = MakeText("Server Date", time.gameObject);
		time.textServerTime = MakeText("Server Clock", time.gameObject);
	}

	private static void BuildRoom(int number)
	{
		GameObject roomObject = Make("Room");
		Room room = roomObject.AddComponent<Room>();
		// The type is found by name in Room's assembly; room 3, for example, gets Room3, whose
		// This Enemy_FlyingABoss3 calls. It is dynamic, so fields such as audioGame and
		// canvasComplete are bound when they are assigned, and a field that class lacks throws
		// there.
		dynamic roomN = roomObject.AddComponent(typeof(Room).Assembly.GetType("Room" + number));

		// Every hidden root canvas below is made after this HUD, so showing any of them covers the
		// HUD's buttons.
		GameObject hud = Make("Canvas Game");
		room.textLives = MakeText("Lives", hud);
		room.textCurrentCoins = MakeText("Coins", hud);
		room.textMaxCoins = MakeText("Max Coins", hud);
		room.textCurrentRedCoins = MakeText("Red Coins", hud);
		room.textMaxRedCoins = MakeText("Max Red Coins", hud);
		room.audioSourceGame = Make<AudioSource>("Audio Game");
		room.audioSourceWin = Make<AudioSource>("Audio Win", null, false);
		roomN.audioGame = room.audioSourceGame.gameObject;
		roomN.audioWin = room.audioSourceWin.gameObject;

		GameObject controls = Make("Mobile Controls", hud);
		room.mobileControls = controls;
		Make<Touch_BTN_Arrows>("Arrows", controls);
		// The jump button has no listeners yet; JumpOn and JumpOff are added to it later, so a
		// single typed press runs both.
		Button jump = MakeButton("Button Jump", controls);
		ButtonSkillJump skillJump = MakeButton("Button Skill Jump", controls).gameObject.AddComponent<ButtonSkillJump>();
		// OnClick is wired here because the skill component is added only after MakeButton has
		// returned.
		skillJump.GetComponent<Button>().onClick.AddListener(skillJump.OnClick);
		skillJump.leadTimeSec = 5;
		// The same lead time goes to the button and to its block.
		skillJump.buttonSkillJumpBlock = MakeSkillBlock("Block Skill Jump", skillJump.gameObject, skillJump.leadTimeSec);
		room.buttonSkillJump = skillJump.gameObject;
		ButtonSkillInvisible skillInvisible = MakeButton("Button Skill Invisible", controls).gameObject.AddComponent<ButtonSkillInvisible>();
		skillInvisible.GetComponent<Button>().onClick.AddListener(skillInvisible.OnClick);
		skillInvisible.leadTimeSec = 5;
		skillInvisible.buttonSkillInvisibleBlock = MakeSkillBlock("Block Skill Invisible", skillInvisible.gameObject, skillInvisible.leadTimeSec);
		room.buttonSkillInvisible = skillInvisible.gameObject;

		UserInterface_Room1 ui = Make<UserInterface_Room1>("UI");
		jump.onClick.AddListener(ui.Action_JumpOn);
		jump.onClick.AddListener(ui.Action_JumpOff);
		MakeButton("Button Pause", hud, ui.Action_Pause);
		ui.canvasPause = Make("Canvas Pause", null, false);
		MakeButton("Button Pause Continue", ui.canvasPause, ui.Action_Continue);
		MakeButton("Button Pause Restart", ui.canvasPause, ui.Action_Restart);
		MakeButton("Button Pause Home", ui.canvasPause, ui.Action_Home);
		CanvasComplete complete = Make<CanvasComplete>("Canvas Complete", null, false);
		complete.completeStarColor = StarComplete;
		complete.failedStarColor = StarFailed;
		complete.completeTextColor = new Color(1f, 1f, 1f);
		complete.failedTextColor = StarFailed;
		complete.star2 = Make<Image>("Star 2", complete.gameObject);
		complete.star3 = Make<Image>("Star 3", complete.gameObject);
		complete.text2 = MakeText("Star 2 Text", complete.gameObject, "Less Than 3 Deaths");
		complete.text3 = MakeText("Star 3 Text", complete.gameObject);
		complete.textCoins = MakeText("Award Coins", complete.gameObject);
		complete.textRedCoins = MakeText("Award Red Coins", complete.gameObject);
		complete.buttonDoubleReward = MakeButton("Button Double Reward", complete.gameObject, ui.Action_DoubleReward);
		MakeButton("Button Complete Next", complete.gameObject, complete.Action_Next);
		MakeButton("Button Complete Home", complete.gameObject, complete.Action_Home);
		MakeButton("Button Complete Restart", complete.gameObject, complete.Action_Restart);
		// The Animator fetched here is the one MakeButton added.
		complete.animatorDoubleReward = complete.buttonDoubleReward.GetComponent<Animator>();
		roomN.canvasComplete = complete.gameObject;

		GameObject receiving = Make<CanvasWaitForAward>("Canvas Receiving", null, false).gameObject;
		GameObject failedReceiving = Make("Canvas Failed Receiving", null, false);
		// The lambda captures the dynamic roomN, so OpenReceivingCanvas is bound when the button
		// is clicked, after both canvases have been hidden.
		MakeButton("Button Try Again", failedReceiving, () => receiving.SetActive(false), () => failedReceiving.SetActive(false), () => roomN.OpenReceivingCanvas());
		roomN.receivingCanvas = receiving;
		roomN.failedReceivingCanvas = failedReceiving;
		roomN.doubleCanvas = Make("Canvas Double", null, false);
		GameObject failedDouble = Make("Canvas Failed Double", null, false);
		// Asking again reuses the same double-reward action as the complete canvas.
		MakeButton("Button Ask Again", failedDouble, ui.Action_DoubleReward);
		roomN.failedDoubleCanvas = failedDouble;

		CanvasLoose lose = Make<CanvasLoose>("Canvas Lose", null, false);
		lose.textWatchVideo = MakeText("Watch Video", lose.gameObject);
		MakeButton("Button Lose Watch Video", lose.gameObject, lose.Action_WatchVideo);
		MakeButton("Button Lose Home", lose.gameObject, lose.Action_Home);
		MakeButton("Button Lose Restart", lose.gameObject, lose.Action_Restart);
		lose.pauseCanvas = ui.canvasPause;
		room.canvasLoose = lose.gameObject;

		// Room and the arrow pad already exist by now, and the ninja's Awake looks up both with
		// FindObjectOfType.
		GameObject ninja = Make("Ninja");
		ninja.tag = "Player";
		ninja.AddComponent<Rigidbody2D>();
		ninja.AddComponent<Collider2D>();
		ninja.AddComponent<NinjaMovementScript>();

		// Names such as "Coin 1" and "Red Coin" are what the touch command searches for.
		for (int i = 1; i <= 2; i++)
		{
			Coin coin = Make<Coin>("Coin " + i);
			coin.sprite = Make("Sprite", coin.gameObject);
			coin.particle = coin.gameObject.AddComponent<ParticleSystem>();
		}
		RedCoin redCoin = Make<RedCoin>("Red Coin");
		redCoin.sprite = Make("Sprite", redCoin.gameObject);
		redCoin.particle = redCoin.gameObject.AddComponent<ParticleSystem>();
		Live live = Make<Live>("Live");
		live.sprite = Make("Sprite", live.gameObject);
		live.particle = live.gameObject.AddComponent<ParticleSystem>();
		GameObject fire = Make("Fire");
		fire.AddComponent<Fire>();

		if (number == 0)
		{
			for (int i = 1; i <= 3; i++)
			{
				FinalTutorialEnemy enemy = MakeEnemy<FinalTutorialEnemy>("Enemy " + i, i);
				enemy.speed = 1f;
				enemy.AnimatorController = enemy.gameObject.AddComponent<Animator>();
				enemy.MySpriteOBJ = Make("Sprite", enemy.gameObject);
				enemy.ParticleTrail = enemy.gameObject.AddComponent<ParticleSystem>();
			}
		}
		else if (number == 3)
		{
			roomN.fires = new[] { fire };
			MakeEnemy<Enemy_FlyingABoss3>("Enemy 1", 1).speed = 1f;
		}
		else
		{
			// The loop bound is 6 for room 2 and 5 for rooms 1, 4 and 5.
			for (int i = 1; i <= (number == 2 ? 6 : 5); i++)
			{
				MakeEnemy<Enemy_FlyingA>("Enemy " + i, i).speed = 1f;
			}
		}
	}

	private static GameObject MakeSkillBlock(string name, GameObject button, int leadTimeSec)
	{
		// The block starts hidden, and its name has no cover prefix, so showing it never counts as
		// covering.
		ButtonBlockSkill block = Make<ButtonBlockSkill>(name, button, false);
		block.leadTimeSec = leadTimeSec;
		block.reloadingTimeSec = 10;
		block.image = block.gameObject.AddComponent<Image>();
		block.buttonSkill = button.GetComponent<Button>();
		return block.gameObject;
	}

	private static T MakeEnemy<T>(string name, int index) where T : Component
	{
		T enemy = Make<T>(name);
		enemy.gameObject.AddComponent<Rigidbody2D>();
		// Enemies are placed at x = 12 + 4 × index: Enemy 1 at 16 and Enemy 6 at 36. From a ninja
		// at the origin even Enemy 1 lies about 16.1 away, beyond Enemy_FlyingA's wake distance of
		// 10.
		enemy.transform.position = new Vector3(12f + 4f * index, 2f, 0f);
		return enemy;
	}
}
