// The host's part, as Unity would do it: builds each scene out of the game's scripts and wires their fields
// before any Awake. Art and sounds are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's objects in code. Start registers one builder method for each scene name and
/// then loads the menu. Each builder creates its objects, assigns the scripts' references by hand,
/// and ends with Fill, which gives every reference still empty a blank placeholder.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These names must match the strings the game's scripts load, such as "LoadingScene",
		// "GamePlay" and "LevelSelectScene" in CharacterSelectionHandler.
		Engine.RegisterScene("MenuScene", Menu);
		Engine.RegisterScene("LoadingScene", Loading);
		Engine.RegisterScene("LevelSelectScene", LevelSelect);
		Engine.RegisterScene("CharacterSelection", CharacterSelection);
		Engine.RegisterScene("GamePlay", GamePlay);
	}

	/// <summary>Makes the services object, kept across scenes, then loads the menu.</summary>
	public static void Start()
	{
		// Registration comes first so that the LoadScene call at the end can find "MenuScene" by
		// name.
		Register();
		GameObject services = new GameObject("Services");
		UnityEngine.Object.DontDestroyOnLoad(services);
		// All of these scripts share the one Services object, and AchievementHandler and
		// ExternalInterfaceHandler also call DontDestroyOnLoad on it in their own Awake. Scene
		// scripts hold no fields for them and reach several of them through static references,
		// such as AdsManager.myScript and ExternalInterfaceHandler.Instance.
		foreach (Type t in new[] { typeof(AdsManager), typeof(BtnAct_AdsRelated), typeof(AchievementUnlocker), typeof(GSConfig),
			typeof(ExternalInterfaceHandler), typeof(AchievementHandler), typeof(InAppPurchaseManager), typeof(gameConfigs),
			typeof(GameConfigs2015), typeof(NativePopUp), typeof(GoogleMobileAdsDemoScript), typeof(PlusButtonsAPIExample) })
			services.AddComponent(t);
		Engine.LoadScene("MenuScene");
	}

	#region Scenes
	static void Menu()
	{
		GameObject canvas = Obj("MenuCanvas");
		// Each builder adds its own SoundManager, which scene scripts such as
		// CharacterSelectionHandler reach through SoundManager.staticscript_soundMgr in their
		// Start.
		Obj("SoundManager").AddComponent<SoundManager>();
		Obj("DailyBonus").AddComponent<DailyBonusScript>();
		Obj("SnowFlakes").AddComponent<SnowFlakesRotation>();
		canvas.AddComponent<TiltWindow>();
		MenuHandler menu = Obj("MenuHandler").AddComponent<MenuHandler>();
		menu._SoundSpr = Sprites(2, "Sound");
		menu._GPGSSpr = Sprites(2, "SignIn");
		menu._SnowParticleCamera = Obj("SnowCamera").AddComponent<Camera>();

		GameObject page = Obj("MenuPage", canvas);
		MenuPageAnimations anim = page.AddComponent<MenuPageAnimations>();
		// Img adds the Image before ButtonClickEffect is added, which matters because
		// ButtonClickEffect's Awake reads the Image on its own object.
		anim._TitleAnimation = Many(4, i => Img("Title" + i, page).gameObject);
		anim._TitleAnimation[0].AddComponent<ButtonClickEffect>();
		anim._SpriteAnimation = Many(2, i => Img("Stripe" + i, page));
		foreach (Image stripe in anim._SpriteAnimation) stripe.gameObject.AddComponent<ButtonClickEffect>();
		string[] buttons = { "Play", "Shop", "Settings", "MoreGames", "RemoveAds", "SignIn", "Leaderboard", "Achievements", "Share", "DailyBonus" };
		// Each label's object name and its text are the same word, so a click command can name the
		// button by that word; the order of this array fixes the indices used below.
		anim._ScaleAnimation = Many(buttons.Length, i => Label(buttons[i], page, buttons[i]).gameObject);
		anim._ScaleAnimation[0].AddComponent<ButtonScalingAnimationScript>().StartOnEnable = true;
		// Index 4 is "RemoveAds" and index 5 is "SignIn"; reordering the buttons array would hand
		// these fields the wrong objects.
		menu._RemoveAdsButton = anim._RemoveAdsBtn = anim._ScaleAnimation[4];
		menu._GPGSSignInBtn = anim._ScaleAnimation[5].AddComponent<Image>();
		menu._MenuUI = page;

		// Popups start hidden, and the strings after the title become child labels, each named
		// after its own text.
		menu._DailyBonusUI = MenuPopup("DailyBonusPopup", canvas, "Daily bonus", "1", "2", "3", "4", "5", "6", "Close");
		GameObject settings = menu._SettingsUI = MenuPopup("SettingsPopup", canvas, "Settings", "Sounds", "Credits", "Menu");
		// Find looks only among the popup's direct children, so "Sounds" must be one of the button
		// names passed to MenuPopup just above, or Find returns null.
		menu._soundImg = Find(settings, "Sounds").AddComponent<Image>();
		CreditsText credits = settings.AddComponent<CreditsText>();
		credits._creditsText = new[] { Label("CreditsText", settings, "Made by the game's team") };
		credits._CreditsImages = Sprites(2, "SettingsBackground");
		menu._StoreUI = Shop(canvas);
		menu._RateUI = MenuPopup("RatePopup", canvas, "Rate us", "Rate", "Close");
		// MenuPopup has already added the MenuPopUpEffects that this reads.
		menu._RateUI.GetComponent<MenuPopUpEffects>().isRateUI = true;
		menu._ExitUI = MenuPopup("ExitPopup", canvas, "Do you want to exit?", "Exit", "Feedback", "Close");
		// Fill runs last so that it only touches references the code above left empty.
		Fill();
	}

	static void Loading()
	{
		GameObject canvas = Obj("LoadingCanvas");
		Obj("SoundManager").AddComponent<SoundManager>();
		LoadingPage page = canvas.AddComponent<LoadingPage>();
		page._LoadingText = Label("LoadingText", canvas, "Loading");
		page._Instruction = Label("Tip", canvas);
		// Ten stunt images, named Stunt0 to Stunt9.
		page._StuntImgs = Many(10, i => Img("Stunt" + i, canvas));
		Fill();
	}

	static void LevelSelect()
	{
		GameObject canvas = Obj("LevelSelectCanvas");
		Obj("SoundManager").AddComponent<SoundManager>();
		LevelSelectHandler select = canvas.AddComponent<LevelSelectHandler>();
		GameObject carousel = select._LevelSlider = Obj("LevelCarousel");
		select._SwipeController = carousel.AddComponent<SwipeControl>();
		Example3DObjectCharacter levels = carousel.AddComponent<Example3DObjectCharacter>();
		levels.swipeCtrl = select._SwipeController;
		// One carousel child per level, numbered from one up to GlobalVariables._iTotalLevel, so
		// the first is "Level1", not "Level0".
		levels.obj = Many(GlobalVariables._iTotalLevel, i => Obj("Level" + (i + 1), carousel).transform);
		// Each level gets a SpriteRenderer that holds a blank sprite named after the level.
		foreach (Transform level in levels.obj) level.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = level.name };

		GameObject pageButtons = select._LevelPageButtons = Obj("LevelPageButtons", canvas);
		// Of the page buttons, only Play gets a Button component and an Image; Back and Shop stay
		// plain labels.
		select._playButton = Label("Play", pageButtons, "Play").gameObject.AddComponent<Button>();
		select._playButton.gameObject.AddComponent<Image>();
		Label("Back", pageButtons, "Back");
		Label("Shop", pageButtons, "Shop");
		select._UnlockLevelsButton = Label("AllLevels", pageButtons, "Unlock all levels").gameObject;
		select._coinsDisplay = Label("Coins", canvas);
		select._ShopUI = Shop(canvas);
		select._UnlockLevelsPopUp = MenuPopup("UnlockLevelsPopup", canvas, "Unlock all levels?", "Yes", "No");
		Fill();
	}

	static void CharacterSelection()
	{
		GameObject canvas = Obj("CharacterCanvas");
		Obj("SoundManager").AddComponent<SoundManager>();
		CharacterSelectionHandler select = canvas.AddComponent<CharacterSelectionHandler>();
		select._coinsDisplay = Label("Coins", canvas);
		// These are the names that CharacterSelectionHandler.ButtonClick compares against.
		foreach (string b in new[] { "Play", "Shop", "Back" }) Label(b, canvas, b);
		select._ShopUI = Shop(canvas);
		Fill();
	}

	static void GamePlay()
	{
		// The skater comes first: GameManager's Awake reads it.
		GameObject player = Obj("Player");
		player.AddComponent<CharacterController>();
		CharacterControllerScript skater = player.AddComponent<CharacterControllerScript>();
		skater._SelfAnim = player.AddComponent<Animator>();
		skater._CharacerParent = Obj("CharacterParent", player).transform;
		skater._CharacterObj = Obj("CharacterObj", skater._CharacerParent.gameObject).transform;
		skater._SkaterTexture = new Texture[] { new Texture2D { name = "Skater" } };
		skater._BoardTextures = new Texture[] { new Texture2D { name = "Board" } };

		GameObject cam = Obj("Main Camera");
		// Unity's Camera.main looks for a camera by the "MainCamera" tag, so this tag is what
		// makes the camera findable that way.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraScript>().target = player.transform;
		cam.AddComponent<CameraFadeAnimation>();
		// Fixed camera points; CameraEndPoint at x 235 lies just past the destination trigger that
		// Track places at x 230.
		Obj("CameraTarget1").transform.position = new Vector3(-12, 6, -14);
		Obj("CameraTarget2").transform.position = new Vector3(-6, 4, -10);
		Obj("CameraEndPoint").transform.position = new Vector3(235, 6, -15);
		Obj("SoundManager").AddComponent<SoundManager>();

		GameObject canvas = Obj("GameCanvas");
		GameManager game = Obj("GameManager").AddComponent<GameManager>();
		game._canvas = canvas;
		game._SoundSpr = Sprites(2, "Sound");
		GameObject hud = game._GamePlayUI = Obj("GamePlayUI", canvas);
		game._targetText = Label("Goal", hud);
		// TimerText sits on the timer label itself and is assigned to no GameManager field.
		Label("TimerText", hud).gameObject.AddComponent<TimerText>();
		game._airTimeText = Label("AirTime", hud).gameObject;
		game._airTimeText.AddComponent<FontAnimationScripts>();
		game._StuntText = Label("Stunt", hud).gameObject;
		game._StuntText.AddComponent<FontAnimationScripts>();
		game._GrabControls = Obj("GrabControls", canvas);
		game._JoyStickController = Obj("Joystick", canvas);
		// The watch-video popup starts hidden, while the mission popup below starts shown.
		game._WatchVideoUI = Obj("WatchVideoPopup", canvas, false);
		Label("WatchVideoText", game._WatchVideoUI, "Time is over. Watch a video for 15 more seconds?");

		GameObject mission = game._MissionUI = Obj("MissionPopup", canvas);
		mission.AddComponent<MissionsScript>()._task = Label("Task", mission);
		Label("Ok", mission, "Ok");
		GameObject instructions = game._InstructionUI = Obj("InstructionPopup", canvas, false);
		InstructionsScript ins = instructions.AddComponent<InstructionsScript>();
		ins._InsText = Label("Instruction", instructions);
		ins._HandImgs = Many(6, i => Img("Hand" + i, instructions).gameObject);
		Label("Ok", instructions, "Ok");

		game._LevelFailedUI = GamePopup("LevelFailedPopup", canvas, "Level failed", "Retry", "Menu", "MoreGames");
		game._LFText = Label("FailReason", game._LevelFailedUI);
		// Star1 to Star3 are created as direct children of this popup, which is why Find can reach
		// them below to add their Images.
		GameObject complete = game._LevelCompleteUI = GamePopup("LevelCompletePopup", canvas, "Level complete", "Next", "Retry", "Menu", "Share", "VideoAds", "Star1", "Star2", "Star3", "MoreGames");
		PopUpEffects stars = complete.GetComponent<PopUpEffects>();
		stars.isLevelComplete = true;
		stars._OldStar = new Sprite { name = "StarEmpty" };
		stars._NewStar = new Sprite { name = "StarFull" };
		foreach (string s in new[] { "Star1", "Star2", "Star3" }) Find(complete, s).AddComponent<Image>();
		game._levelScore = Label("LevelScore", complete);
		game._StuntScore = Label("StuntScore", complete);
		game._TimeBonus = Label("TimeBonus", complete);
		game._TotalScore = Label("TotalScore", complete);
		game._PauseUI = GamePopup("PausePopup", canvas, "Paused", "Close", "Sound", "Retry", "Menu", "MoreGames");
		game._pauseMissionText = Label("PauseMission", game._PauseUI);
		game._soundImg = Find(game._PauseUI, "Sound").AddComponent<Image>();
		// The coin cost is read once, when the scene is built, so the title keeps that value.
		game._SkipLevelUI = GamePopup("SkipLevelPopup", canvas, "Skip this level for " + GlobalVariables._iCoinsRequiredForSkip + " coins?", "Yes", "No");
		game._AvaCoinText = Label("AvailableCoins", game._SkipLevelUI);
		game._ExitPopUp = GamePopup("ExitPopup", canvas, "Do you want to exit?", "Yes", "No", "FeedBack");
		game._InGameExitPopUp = GamePopup("InGameExitPopup", canvas, "Quit this level?", "Yes", "No");
		game._SharePopUp = GamePopup("SharePopup", canvas, "Share", "Share", "Back");
		game._RateUI = GamePopup("RatePopup", canvas, "Rate us", "Rate", "Later", "Close");
		game._ShopUI = Shop(canvas);
		// This is a hidden root with no parent, so everything created under it is inactive in the
		// hierarchy.
		GameObject prefabs = Obj("Prefabs", null, false);
		game._CoinImcrementText = Label("CoinText", prefabs, "+1").gameObject;
		game._BrokenParticle = Obj("BrokenParticle", prefabs);
		game._CoinParticle = Obj("CoinParticle", prefabs);
		game._CircleParticle = Obj("CircleParticle", prefabs);

		InGameLevelManager levels = Obj("InGameLevelManager").AddComponent<InGameLevelManager>();
		levels._missionImg = Img("MissionImage", mission);
		levels._mission = Sprites(4, "Mission");
		Transform start = Obj("StartPoint").transform;
		// Level types and goals repeat every four levels by i % 4. For i = 5, the sixth level,
		// types[1] gives TimeBasedCheckPoints with a goal of 3 and a level-complete bonus of 100 +
		// 10 * 5 = 150.
		e_LevelType[] types = { e_LevelType.TimeBasedTrackMode, e_LevelType.TimeBasedCheckPoints, e_LevelType.TimeBraisedScore, e_LevelType.SingleLine };
		// The goals 10 and 3 equal the ten coins and the three flags or three direction triggers
		// that Track lays out.
		int[] goals = { 10, 3, 0, 3 };
		// Every level shares one start point, 60 seconds, 100 points and an empty stunt list; each
		// LvlObj is a hidden root object named Level1, Level2 and so on.
		levels._levelDatas = Many(GlobalVariables._iTotalLevel, i => new InGameLevelManager.LevelDatas
		{
			LvlObj = Obj("Level" + (i + 1), null, false), _StPoint = start, mLevelType = types[i % 4], _stuntsToPerform = new e_StuntType[0],
			_fTimeForLevels = 60, _iTotalCollectables = goals[i % 4], _iTotalPoints = 100, _iLevelCompleteBonus = 100 + 10 * i
		});
		// Track lays out the one course that all levels use, and Fill still comes last.
		Track();
		Fill();
	}

	/// <summary>The track runs along +x from the start point: coins, a circle, flags, direction triggers, the
	/// camera trigger, a box to jump from, the end point; the wrong-direction trigger lies off to the right.</summary>
	static void Track()
	{
		// Coins sit every 4 units, from x 15 to x 51. Each collider is the child of its own Coin
		// object at the origin, so setting the child's position places it on the track.
		for (int i = 0; i < 10; i++)
			Trigger("Coins", "CoinCollider", new Vector3(15 + 4 * i, 0, 0), new Vector3(2, 4, 3), Obj("Coin" + i));
		Trigger("Circle", "Circle", new Vector3(60, 0, 0), new Vector3(2, 6, 6));
		// Flags sit at x 70, 80 and 90, and the direction triggers follow at 100, 110 and 120.
		for (int i = 0; i < 3; i++) Trigger("PassThrough", "Flag" + i, new Vector3(70 + 10 * i, 0, 0), new Vector3(2, 6, 6));
		for (int i = 0; i < 3; i++) Trigger("FollowDirectionTrigger", "Direction" + i, new Vector3(100 + 10 * i, 0, 0), new Vector3(2, 6, 8));
		// The camera trigger at x 130 is 20 units deep in z.
		Trigger("CircleCamera", "CameraTrigger", new Vector3(130, 0, 0), new Vector3(2, 6, 20));
		// Unlike the other colliders this box is solid, not a trigger. Its center is raised by 3,
		// so its height of 6 spans y 0 to 6, and it covers x 145 to 175.
		BoxCollider jump = Obj("JumpBox").AddComponent<BoxCollider>();
		jump.transform.position = new Vector3(160, 0, 0);
		jump.center = new Vector3(0, 3, 0);
		jump.size = new Vector3(30, 6, 20);
		// It sits at z −20, beside the coins rather than on the course line.
		Trigger("WrongDirection", "WrongDirection", new Vector3(40, 0, -20), new Vector3(10, 6, 10));
		// The destination is 80 units deep in z and carries the EndPointScript.
		Trigger("DestinationPoint", "DestinationPoint", new Vector3(230, 0, 0), new Vector3(4, 10, 80)).AddComponent<EndPointScript>();
	}
	#endregion

	#region Building blocks
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// SetParent with worldPositionStays false keeps the new object's zero local position, so a
		// child starts at its parent's position.
		if (parent) go.transform.SetParent(parent.transform, false);
		// The object is deactivated after it is created; components added later still go onto the
		// inactive object.
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Searches direct children only and returns the first whose name matches, or null when none
	/// does.
	/// </summary>
	static GameObject Find(GameObject parent, string name)
	{
		for (int i = 0; i < parent.transform.childCount; i++)
			if (parent.transform.GetChild(i).name == name) return parent.transform.GetChild(i).gameObject;
		return null;
	}

	/// <summary>
	/// The text defaults to empty, so such a label shows nothing until a script writes to it.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();

	/// <summary>
	/// Calls make for 0 to n−1 in order, so objects are created in index order; an n of 0 gives an
	/// empty array.
	/// </summary>
	static T[] Many<T>(int n, Func<int, T> make)
	{
		T[] items = new T[n];
		for (int i = 0; i < n; i++) items[i] = make(i);
		return items;
	}

	/// <summary>
	/// Each name is the given name plus an index: Sprites(2, "Sound") gives Sound0 and Sound1.
	/// </summary>
	static Sprite[] Sprites(int n, string name) => Many(n, i => new Sprite { name = name + i });

	/// <summary>
	/// The tag names the kind of trigger, while the name identifies the single object.
	/// </summary>
	static GameObject Trigger(string tag, string name, Vector3 position, Vector3 size, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.tag = tag;
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		// Lifts the box so that its bottom sits 1 unit below the position: a y size of 6 gives a
		// center y of 2, spanning −1 to 5.
		box.center = new Vector3(0, size.y / 2 - 1, 0);
		return go;
	}

	/// <summary>A hidden popup: its title and a labelled object for each button.</summary>
	static GameObject Popup(string name, GameObject parent, string title, string[] buttons, out Image titleImage, out GameObject[] items)
	{
		// Every popup starts hidden.
		GameObject p = Obj(name, parent, false);
		// The title object carries both the Image handed back in titleImage and a Text that holds
		// the title.
		titleImage = Img("Title", p);
		titleImage.gameObject.AddComponent<Text>().text = title;
		// Each button is a label whose object name and text are the same word, which is the name
		// that Find and click commands use.
		items = Many(buttons.Length, i => Label(buttons[i], p, buttons[i]).gameObject);
		return p;
	}

	/// <summary>
	/// Used by the menu scenes; it hands MenuPopUpEffects the title and the button objects in the
	/// order given.
	/// </summary>
	static GameObject MenuPopup(string name, GameObject parent, string title, params string[] buttons)
	{
		GameObject p = Popup(name, parent, title, buttons, out Image titleImage, out GameObject[] items);
		MenuPopUpEffects fx = p.AddComponent<MenuPopUpEffects>();
		fx._Title = titleImage;
		fx._PopUpAnimation = items;
		return p;
	}

	/// <summary>
	/// Used by GamePlay; it has the same shape as MenuPopup but attaches PopUpEffects instead.
	/// </summary>
	static GameObject GamePopup(string name, GameObject parent, string title, params string[] buttons)
	{
		GameObject p = Popup(name, parent, title, buttons, out Image titleImage, out GameObject[] items);
		PopUpEffects fx = p.AddComponent<PopUpEffects>();
		fx._Title = titleImage;
		fx._PopUpAnimation = items;
		return p;
	}

	static GameObject Shop(GameObject parent)
	{
		GameObject p = Obj("ShopPage", parent, false);
		ShopPage shop = p.AddComponent<ShopPage>();
		shop._TransparentBG = Img("ShopShade", p).gameObject;
		shop._BG = Img("ShopBackground", p).gameObject;
		// As with the menu's images, the Image comes before ButtonClickEffect, whose Awake reads
		// it.
		shop._BG.AddComponent<ButtonClickEffect>();
		shop._Title = Label("ShopTitle", p, "Shop").gameObject;
		string[] packs = { "Mini", "Booster", "Super", "Pro", "Mega" };
		// Five coin labels, MiniCoins through MegaCoins.
		shop._DisplayCoinCountText = Many(5, i => Label(packs[i] + "Coins", p));
		// Six price labels, with NoAds first and the packs shifted by one: i = 3 gives packs[2],
		// so "SuperPrice".
		shop._DisplayCost = Many(6, i => Label((i == 0 ? "NoAds" : packs[i - 1]) + "Price", p));
		shop._UnlockLevelsBtn = Label("Levels", p, "Unlock all levels").gameObject;
		shop._RemoveAdsBtn = Label("NoAds", p, "Remove ads").gameObject;
		// The first two items are the Levels and NoAds buttons just made; Video, Back and
		// MoreGames are new labels.
		shop._popUpEffects = new[] { shop._UnlockLevelsBtn, shop._RemoveAdsBtn, Label("Video", p, "Watch a video: +500 coins").gameObject, Label("Back", p, "Back").gameObject, Label("MoreGames", p, "MoreGames").gameObject };
		return p;
	}

	/// <summary>Every reference field a script leaves empty gets a blank placeholder object, carrying the
	/// component its type names.</summary>
	static void Fill()
	{
		// The Placeholders root is made only when the first empty field is found, so a scene with
		// nothing to fill gets no root.
		GameObject root = null;
		// Repeats while the last pass added a script placeholder, because that new script's own
		// fields still need filling; a pass that adds only other kinds of placeholder ends the
		// loop.
		for (bool again = true; again;)
		{
			again = false;
			foreach (GameObject go in Engine.Objects())
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							Type type = f.FieldType;
							// Skips fields that are not Unity objects, that already hold a live
							// object (Unity's bool test is false for null), that are neither
							// public nor marked SerializeField, or that carry HideInInspector.
							if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || (f.GetValue(mb) as UnityEngine.Object)
								|| !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
							if (root == null) root = Obj("Placeholders");
							// A GameObject field gets a bare child of Placeholders named after the
							// field.
							if (type == typeof(GameObject)) f.SetValue(mb, Obj(f.Name, root));
							else if (typeof(Component).IsAssignableFrom(type))
							{
								// A component field gets a new object under Placeholders that
								// carries a component of exactly the field's type.
								f.SetValue(mb, Obj(f.Name, root).AddComponent(type));
								again |= typeof(MonoBehaviour).IsAssignableFrom(type);
							}
							else
							{
								// Other Unity objects, such as Sprite or Texture fields, are made
								// with their parameterless constructor and named after the field.
								UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
								blank.name = f.Name;
								f.SetValue(mb, blank);
							}
						}
		}
	}
	#endregion
}
