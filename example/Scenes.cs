// The scenes, built in code: each holds the objects and inspector values that its scripts use,
// as the engine's scene files would. Art is left out.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Registers a builder for each scene name, which "load" then loads by that name. Normal levels
	/// "1" to "36" and insane levels "1_Insane" to "36_Insane" all use the same Level builder, so
	/// every level has the same layout.
	/// </summary>
	public static void Register()
	{
		EngineHost.AddScene("MainMenu", MainMenu);
		for (int i = 1; i <= 36; i++) EngineHost.AddScene(i.ToString(), Level);
		for (int i = 1; i <= 36; i++) EngineHost.AddScene(i + "_Insane", Level);
		// Scene 37 holds one button whose click runs GoToMainMenu on a FinishedGameSceneScript.
		EngineHost.AddScene("37", () => Button(Obj("MainMenuButton"), Obj("FinishedGame").AddComponent<FinishedGameSceneScript>().GoToMainMenu));
		EngineHost.AddScene("GravityPrototype", GravityPrototype);
		EngineHost.AddScene("Inventory", Inventory);
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates. SetActive comes
	/// last, after the object is placed.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The collider is w by h and centred on the object; tag "Ground" is the default, so plain
	/// boxes count as ground.
	/// </summary>
	static GameObject Box(string name, float x, float y, float w, float h, string tag = "Ground", bool trigger = false, GameObject parent = null)
	{
		var g = Obj(name, x, y, parent, true, tag);
		var box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return g;
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		var g = EngineHost.Prefab(name);
		// Each listed type is added once, in the given order, to the object EngineHost.Prefab
		// returns.
		foreach (var t in components) g.AddComponent(t);
		return g;
	}

	static UILabel Label(string name, GameObject parent = null) { return Obj(name, 0, 0, parent).AddComponent<UILabel>(); }

	/// <summary>
	/// The sprite's alpha starts at 0. A duration of 0.5 s is 30 of Host's frames.
	/// </summary>
	static TweenAlpha Fader(GameObject g, float from, float to)
	{
		g.AddComponent<UISprite>().alpha = 0;
		var tween = g.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.tweenFactor = from; // hidden: at the start of a fade-in, or at the end of a fade-out
		tween.duration = 0.5f;
		return tween;
	}

	static UIButton Button(GameObject g, EventDelegate.Callback onClick)
	{
		var b = g.AddComponent<UIButton>();
		b.onClick.Add(new EventDelegate(onClick));
		return b;
	}

	/// <summary>
	/// The floor's top is at y 0 and the ceiling's bottom at y 8. The right wall spans y 2 to 9,
	/// which leaves an opening from y 0 to 2 on the right; the Exit box in Level sits there.
	/// </summary>
	static void Room()
	{
		Box("Floor", 0, -0.5f, 21, 1);
		Box("Ceiling", 0, 8.5f, 21, 1);
		Box("LeftWall", -10.5f, 4, 1, 10);
		Box("RightWall", 10.5f, 5.5f, 1, 7);
	}

	static void MainMenu()
	{
		var cam = Obj("MenuCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		var cameraTween = cam.AddComponent<TweenTransform>();
		cameraTween.duration = 0.5f;
		var arcade = cam.AddComponent<CameraFilterPack_TV_ARCADE>();

		var services = Obj("GameServices");
		var gameServices = services.AddComponent<MyGameServices>();
		services.AddComponent<GPconnector>();

		// StartPlace and LevelsPlace are 20 units apart along x; GUIController gets both along
		// with the camera's tween.
		var gui = Obj("GUIController").AddComponent<GUIController>();
		gui.startTransform = Obj("StartPlace").transform;
		gui.levelsTransform = Obj("LevelsPlace", 20).transform;
		gui.cameraTween = cameraTween;
		gui.myGameServices = gameServices;

		var s = Obj("Settings").AddComponent<SettingsMenu>();
		s.listener = cam.AddComponent<AudioListener>();
		s.soundToggle = Obj("SoundToggle").AddComponent<UIToggle>();
		s.soundToggle.onChange.Add(new EventDelegate(s.ToggleSound));
		s.everyplayToggle = Obj("EveryplayToggle").AddComponent<UIToggle>();
		s.everyplayToggle.onChange.Add(new EventDelegate(s.ToggleEveryplay));
		s.controlsLabel = Label("ControlsLabel");
		// Each popup shows its choice in its own label before the settings callback runs.
		s.controlsPopupList = Popup("ControlsPopup", s.controlsLabel, s.ControlsChanged, "BUTTONS", "SWIPES");
		s.qualityLabel = Label("QualityLabel");
		s.qualityPopupList = Popup("QualityPopup", s.qualityLabel, s.QualityChanged, "LOW", "HIGH");
		s.firstLaunchTweener = Fader(Obj("FirstLaunchMessage"), 0, 1);
		s.cameraFilter = arcade;

		var normal = Obj("NormalLevels");
		var insane = Obj("InsaneLevels", active: false);
		var buttons = new List<UIButton>();
		// Three worlds of 12 buttons give 36 per mode. For w = 1 and i = 3 the name is "Level15",
		// but its levelNumber is the local 3. Insane buttons sit under the inactive InsaneLevels,
		// and only normal buttons go into the list, so buttons[0] is Level1.
		for (int w = 0; w < 3; w++) {
			var world = Obj("World" + (w + 1), parent: normal);
			var insaneWorld = Obj("World" + (w + 1) + "_Insane", parent: insane);
			world.AddComponent<LevelBase>().worldNumber = w;
			insaneWorld.AddComponent<LevelBase>().worldNumber = w;
			for (int i = 1; i <= 12; i++) {
				buttons.Add(LevelButton(world, "Level" + (w * 12 + i), i, false));
				LevelButton(insaneWorld, "Level" + (w * 12 + i) + "_Insane", i, true);
			}
		}

		var nav = Obj("LevelsNavigator").AddComponent<LevelsPageNavigator>();
		nav.levelsScrollBar = Obj("LevelsScrollBar").AddComponent<UIScrollBar>();
		nav.bNext = Button(Obj("NextPageButton"), nav.GoToNextPage);
		nav.bPrev = Button(Obj("PrevPageButton"), nav.GoToPrevPage);
		nav.bDefaultFocusButton = buttons[0];
		// These two buttons switch which level set is active; only one of the two parents is
		// active at a time.
		nav.bGoToHell = new[] { Button(Obj("HellLevelsButton"), () => { normal.SetActive(false); insane.SetActive(true); }).gameObject };
		nav.bGoToNormal = new[] { Button(Obj("NormalLevelsButton"), () => { insane.SetActive(false); normal.SetActive(true); }).gameObject };
		nav.myGUIController = gui;

		// Starts fully shown and fades out.
		Fader(Obj("TransitionPanel"), 1, 0);
		Obj("GamePadNavigator").AddComponent<GamePadNGUINavigator>();
	}

	/// <summary>A popup list whose label shows the chosen value before onChange runs, as NGUI's inspector wires it.</summary>
	static UIPopupList Popup(string name, UILabel label, EventDelegate.Callback onChange, params string[] items)
	{
		var popup = Obj(name).AddComponent<UIPopupList>();
		popup.items.AddRange(items);
		// This callback is added before onChange, so the label already holds the new value when
		// onChange runs.
		popup.onChange.Add(new EventDelegate(() => label.text = popup.value));
		popup.onChange.Add(new EventDelegate(onChange));
		return popup;
	}

	static UIButton LevelButton(GameObject world, string name, int localNumber, bool isInsane)
	{
		var g = Obj(name, parent: world);
		var r = g.AddComponent<LevelRatingChecker>();
		r.levelNumber = localNumber;
		r.isInsane = isInsane;
		r.levelNumberLabel = Label(name + ".Label", g);
		// The lock and the A+ mark start hidden, and all three stars start shown.
		r.locker = Obj(name + ".Lock", parent: g, active: false);
		r.star1 = Obj(name + ".Star1", parent: g);
		r.star2 = Obj(name + ".Star2", parent: g);
		r.star3 = Obj(name + ".Star3", parent: g);
		r.aPlus = Obj(name + ".APlus", parent: g, active: false);
		return Button(g, r.LoadSelectedLevel);
	}

	static void Level()
	{
		Room();
		Box("Ledge", -5, 2.5f, 4, 1);
		Box("Crate", -2, 0.5f, 1, 1, "Movable");

		var easyTouch = Obj("EasyTouch");
		// The names match Host's easyTouchMessages keys, so hold and release work on these
		// buttons.
		var buttons = new[] { "ButtonLeft", "ButtonRight", "ButtonRotLeft", "ButtonRotRight", "ButtonRotUp", "ButtonJump" }
			.ToDictionary(n => n, n => Obj(n, parent: easyTouch).AddComponent<EasyButton>());

		// A 1 by 1 box centred at y 0.5 rests on the floor's top at y 0; the feet marker at y 0.1
		// and the wall checkers at 0.2 and 0.8 lie inside it.
		var player = Box("Player", 0, 0.5f, 1, 1, "Player");
		player.layer = 9;
		player.AddComponent<Rigidbody2D>();
		var c = player.AddComponent<My2DGravityController>();
		var sprite = Obj("PlayerSprite", 0, 0.5f, player);
		sprite.AddComponent<SpriteRenderer>();
		c.playerSpriteTransform = sprite.transform;
		c.playerAnimator = sprite.AddComponent<Animator>();
		c.playerFeets = Obj("Feet", 0, 0.1f, player).transform;
		c.gravityWallCheckers = new[] { Obj("WallCheckerTop", 0, 0.8f, player).transform, Obj("WallCheckerBottom", 0, 0.2f, player).transform };
		// Head and Torso start inactive, with their colliders disabled.
		c.playerBodyParts = new[] { "Head", "Torso" }.Select(n => {
			var part = Box(n, 0, 0.5f, 0.3f, 0.3f, "Untagged", false, player);
			part.GetComponent<BoxCollider2D>().enabled = false;
			part.SetActive(false);
			return part;
		}).ToArray();
		c.phantomSprite = Obj("PhantomSprite", 0, 0.5f, player);
		c.spawnEffect = Effect("SpawnEffect");
		c.deathEffect = Effect("DeathEffect");
		c.butRotLeft = buttons["ButtonRotLeft"];
		c.butRotRight = buttons["ButtonRotRight"];
		c.butRotUp = buttons["ButtonRotUp"];
		// PlayerSounds hooks these sources to the controller's events in its Start.
		var sounds = player.AddComponent<PlayerSounds>();
		sounds.jumpSound = Obj("JumpSound", parent: player).AddComponent<AudioSource>();
		sounds.rotationSound = Obj("RotationSound", parent: player).AddComponent<AudioSource>();
		sounds.rotationFailSound = Obj("RotationFailSound", parent: player).AddComponent<AudioSource>();
		sounds.dieSound = Obj("DieSound", parent: player).AddComponent<AudioSource>();
		sounds.pickupSound = Obj("PickupSound", parent: player).AddComponent<AudioSource>();

		var cam = Obj("PlayerCamera", 0, 1.5f);
		cam.AddComponent<Camera>();
		cam.AddComponent<TweenRotation>();
		cam.AddComponent<CameraFollow>().playerTransform = player.transform;
		cam.AddComponent<CameraZoom>().zoomedOutSize = 10f;

		var gm = Obj("GameManager").AddComponent<GameManager>();
		gm.gravityController = c;
		gm.playerCcamera = cam.GetComponent<Camera>();
		gm.energySlider = Obj("EnergySlider").AddComponent<UISlider>();
		gm.firstLive = Obj("Live1").AddComponent<UISprite>();
		gm.secondLive = Obj("Live2").AddComponent<UISprite>();
		gm.lblTime = Label("TimeLabel");
		gm.lblBestTime = Label("BestTimeLabel");
		gm.lblJewels = Label("PillsPickedLabel");
		gm.lblLevel = Label("LevelLabel");
		gm.lblCurTime = Label("CurrentTimeLabel");
		gm.lblCurPills = Label("CurrentPillsLabel");
		gm.attemptCounterLabel = Label("AttemptLabel");
		gm.filterName = Label("FilterLabel");
		// The game panel starts hidden and fades in; the transition panel starts shown and fades
		// out.
		gm.gameOnPanel = Fader(Obj("GameOnPanel"), 0, 1).gameObject;
		gm.transitionPanel = Fader(Obj("TransitionPanel"), 1, 0).gameObject;
		// The stars and the A+ mark are children of this inactive panel, so they stay hidden until
		// it is shown.
		gm.gameFinishedPanel = Obj("GameFinishedPanel", active: false);
		gm.firstStar = Obj("Star1", parent: gm.gameFinishedPanel);
		gm.secondStar = Obj("Star2", parent: gm.gameFinishedPanel);
		gm.thirdStar = Obj("Star3", parent: gm.gameFinishedPanel);
		gm.aPlusMark = Obj("APlusMark", parent: gm.gameFinishedPanel, active: false);
		gm.bGoToHell = Button(Obj("HellButton", parent: gm.gameFinishedPanel, active: false), gm.GoToHellLevel).gameObject;
		gm.helperPanel = Obj("HelperPanel", 0, 5);
		gm.goldSprites = new[] { new Sprite { name = "RedPill" }, new Sprite { name = "GreenPill" }, new Sprite { name = "BluePill" } };
		// Filters are given as type names; each of them names a component class of the camera
		// filter pack.
		gm.cameraFilters = new List<string> { "CameraFilterPack_Blur_Focus", "CameraFilterPack_Distortion_Wave", "CameraFilterPack_Color_Invert", "CameraFilterPack_FX_Ascii" };
		gm.tutorialCameraFilters = new List<string> { "CameraFilterPack_Color_Invert", "CameraFilterPack_Blur_Focus" };
		gm.cameraLQFilters = new List<string> { "CameraFilterPack_Color_Invert", "CameraFilterPack_Distortion_Wave", "CameraFilterPack_FX_Ascii" };
		gm.tutorialLQCameraFilters = new List<string> { "CameraFilterPack_Color_Invert" };
		gm.PillEffect = Obj("PillEffect");
		// The pill effect both fades from 1 to 0 and scales toward twice its size.
		gm.pillEffectAlpha = Fader(gm.PillEffect, 1, 0);
		gm.pillEffectScale = gm.PillEffect.AddComponent<TweenScale>();
		gm.pillEffectScale.to = new Vector3(2, 2, 1);
		gm.myGameServices = Obj("GameServices").AddComponent<MyGameServices>();
		gm.everyplayHelper = Obj("EveryplayHelper").AddComponent<EveryplayEnabler>();
		gm.everyplayHelper.everyplayMessage = Fader(Obj("EveryplayMessage"), 0, 1).gameObject;
		gm.pillsGUIAnimator = Obj("PillsGUI").AddComponent<Animator>();

		for (int i = 1; i <= 3; i++) {
			// Pills sit at x -3, 0 and 3, at y 6, as trigger boxes; PickableGold removes each one
			// on contact with the player.
			var pill = Box("Pill" + i, -6 + 3 * i, 6, 0.5f, 0.5f, "Untagged", true);
			pill.AddComponent<SpriteRenderer>();
			pill.AddComponent<PickableGold>();
		}
		Box("Battery", 2.5f, 0.5f, 0.5f, 0.5f, "Untagged", true).AddComponent<PickableBattery>();
		Box("Spikes", 4.5f, 0.25f, 1, 0.5f, "Untagged", true).AddComponent<Spikes>();

		var shooter = Obj("Shooter", 9, 7);
		shooter.AddComponent<AudioSource>();
		var shooting = shooter.AddComponent<ShootingObject>();
		shooting.bullet = Prefab("ElectroBullet", typeof(ElectroBullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		shooting.bullet.GetComponent<BoxCollider2D>().isTrigger = true;
		shooting.shootingSpeed = 2f;
		shooting.startDelay = 1f;
		shooting.shootingStartTransform = Obj("ShootStart", 8.5f, 7, shooter).transform;
		// The direction point is one unit left of the start point, so shots head toward -x.
		shooting.shootindDirectionTransform = Obj("ShootDirection", 7.5f, 7, shooter).transform;

		// Both enemies share one sight prefab and one bullet prefab.
		var sight = Prefab("EnemySight", typeof(SightFollow));
		var enemyBullet = Prefab("EnemyBullet", typeof(Bullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		enemyBullet.GetComponent<BoxCollider2D>().isTrigger = true;
		Enemy("Enemy", -3.5f, 4, EnemyState.Warned, sight, enemyBullet);
		Enemy("GuardEnemy", 1.5f, 1, EnemyState.AttackingRange, sight, enemyBullet);

		var door = Obj("Door").AddComponent<Door>();
		door.key = Box("Key", 8, 0.5f, 0.5f, 0.5f, "Untagged", true).AddComponent<DoorKey>();
		door.closedDoor = Box("ClosedDoor", 9.5f, 6.5f, 1, 3);
		// The opened-door box starts with its collider disabled; only the closed door is solid.
		door.openedDoorEffect = Box("OpenedDoor", 9.5f, 6.5f, 1, 3, "Untagged", true);
		door.openedDoorEffect.GetComponent<BoxCollider2D>().enabled = false;

		Box("PressureButton", -8, 0.1f, 1, 0.2f, "Untagged", true).AddComponent<OpeningButton>().obstacle = Box("Obstacle", -9, 6, 1, 2);
		Box("DeadZone", -6, 1, 1, 2, "Untagged", true).AddComponent<DeadZone>();

		var mover = Obj("PlatformMover", 5, 4);
		// The platform is a child of the mover, and its tween works between PlatformStart at x 3
		// and PlatformEnd at x 7, both at y 4.
		var platform = Box("MovingPlatform", 3, 4, 2, 0.5f, "Ground", false, mover);
		platform.AddComponent<MovingPlatform>();
		var platformScript = mover.AddComponent<MyMovingPlatformSccript>();
		platformScript.platformTween = platform.AddComponent<TweenPosition>();
		platformScript.transform1 = Obj("PlatformStart", 3, 4, mover).transform;
		platformScript.transfrom2 = Obj("PlatformEnd", 7, 4, mover).transform;
		platformScript.speed = 2f;
		platformScript.offset = 0.5f;

		var fading = Box("FadingTile", 5, 2, 1, 0.5f);
		fading.AddComponent<SpriteRenderer>();
		fading.AddComponent<EasySprite_HSV>();
		fading.AddComponent<FadingOutTile>();
		Obj("Tile", -1, 7).AddComponent<EasySprite_HSV>().gameObject.AddComponent<TileColorer>();
		Obj("BGTile", 1, 7).AddComponent<EasySprite_HSV>().gameObject.AddComponent<TileBGColorer>();
		Obj("FGTile", 3, 7).AddComponent<EasySprite_HSV>().gameObject.AddComponent<TileFGColorer>();

		var sign = Box("TutorialSign", -4, 0.5f, 1, 1, "Untagged", true).AddComponent<TutorialSign>();
		sign.dialog = Prefab("Dialog");
		sign.swipeDialog = Prefab("SwipeDialog");
		Fader(sign.dialog, 0, 1);
		Fader(sign.swipeDialog, 0, 1);
		var switcher = Obj("TutorialSwitcher").AddComponent<TutorialControlSwitcher>();
		switcher.touchControlHelpers = new[] { Obj("TouchHelper") };
		switcher.swipeControlHelpers = new[] { Obj("SwipeHelper") };
		var checker = Obj("ControlsChecker").AddComponent<ControlsChecker>();
		checker.rotLeftGO = buttons["ButtonRotLeft"].gameObject;
		checker.rotRightGO = buttons["ButtonRotRight"].gameObject;
		checker.rotUpGO = buttons["ButtonRotUp"].gameObject;

		Obj("GamepadHelper").AddComponent<GamepadHelper>();
		Obj("Hologram").AddComponent<HoloFollow>();
		Obj("SmoothCamera", 0, 3).AddComponent<CameraSmoothFollow>().target = player.transform;
		Obj("Spinner", -7, 5).AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
		var sparks = Obj("Sparks", 6, 6);
		sparks.AddComponent<ParticleSystem>();
		sparks.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		var smoke = Obj("Smoke", 7, 6);
		smoke.AddComponent<CFX_AutodestructWhenNoChildren>();
		Obj("SmokePuff", 7, 6, smoke).AddComponent<CFX_AutoDestructShuriken>().GetComponent<ParticleSystem>().duration = 1.5f;
		Obj("Barrel", -8, 3).AddComponent<DestructableObject>().deathEffect = Effect("BarrelDebris");
		Obj("FPS").AddComponent<FPSDisplay>();
		Obj("Sharing").AddComponent<SocialSharing>();
		// A 1 by 2 trigger centred at (9, 1) covers y 0 to 2, which is the opening under the right
		// wall.
		var exit = Box("Exit", 9, 1, 1, 2, "Untagged", true);
		exit.AddComponent<AudioSource>();
		exit.AddComponent<GoToNextLevel>();
	}

	static GameObject Effect(string name) { return Prefab(name, typeof(CFX_AutoDestructShuriken)); }

	static void Enemy(string name, float x, float y, EnemyState state, GameObject sight, GameObject bullet)
	{
		// Enemies are 1 by 2 boxes tagged Enemy on layer 8; the eye and the gun sit 0.5 above the
		// centre.
		var g = Box(name, x, y, 1, 2, "Enemy");
		g.layer = 8;
		g.AddComponent<Rigidbody2D>();
		var e = g.AddComponent<SimpleEnemy>();
		e.enemyState = state;
		e.enemyAnimator = g.AddComponent<Animator>();
		e.enemySightObject = sight;
		e.eyeTransform = Obj(name + "Eye", x, y + 0.5f, g).transform;
		e.bullet = bullet;
		e.shootTransform = Obj(name + "Gun", x, y + 0.5f, g).transform;
		// Mask 1 selects layer 0 alone, so neither the enemy layer 8 nor the player layer 9 is in
		// it.
		e.rayCastingLayers = 1;
	}

	static void GravityPrototype()
	{
		Room();
		var body = Box("Body", 0, 0.5f, 1, 1, "Player");
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		body.layer = 2;
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<MyGravityController>();
	}

	static void Inventory()
	{
		var db = Obj("ItemDatabase").AddComponent<InvDatabase>();
		var slots = new[] { InvBaseItem.Slot.Head, InvBaseItem.Slot.Body, InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield };
		var names = new[] { "Helmet", "Armor", "Sword", "Buckler" };
		// Items go in slot order: Helmet, Armor, Sword, then Buckler.
		for (int i = 0; i < slots.Length; i++)
			db.items.Add(new InvBaseItem { name = names[i], slot = slots[i], minItemLevel = 1, maxItemLevel = 10, attachment = Prefab(names[i] + "Model") });

		var character = Obj("Character");
		var equipment = character.AddComponent<InvEquipment>();
		character.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 7 };
		// An enum value prints its own name, so the points are HeadPoint, BodyPoint, WeaponPoint
		// and ShieldPoint.
		foreach (var slot in slots) Obj(slot + "Point", parent: character).AddComponent<InvAttachmentPoint>().slot = slot;
		Obj("EquipRandomButton").AddComponent<EquipRandomItem>().equipment = equipment;
		var weaponSlot = Obj("WeaponSlot").AddComponent<UIEquipmentSlot>();
		weaponSlot.equipment = equipment;
		weaponSlot.slot = InvBaseItem.Slot.Weapon;
		var storageSlot = Obj("StorageSlot").AddComponent<UIStorageSlot>();
		storageSlot.storage = Obj("Storage").AddComponent<UIItemStorage>();
	}
}
