// The scenes and prefabs, as the editor would hold them: objects named as the scripts Find them, every inspector
// field that a script reads set, blank placeholders for art. Registered in build order: 0 play1, 1 play, 2 MainScene.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
	/// <summary>
	/// Builds nothing itself: it hands scene builders to Engine and prefab callbacks to Resources,
	/// and each scene method below runs when Engine loads that scene by name.
	/// </summary>
	public static void Register()
	{
		// Drops groups left from an earlier start, because Controls.Press searches this list for a
		// pressed toggle's group; the scene builders add their groups again.
		Build.toggleGroups.Clear();
		Engine.RegisterScene("play1", Menu);
		Engine.RegisterScene("play", Run);
		Engine.RegisterScene("MainScene", City);
		// Prefabs are registered by path; each callback gets the object made for that path and
		// adds its components and children.
		RunPrefabs();
		CityPrefabs();
		Resources.Register("hint", go => Label(go.transform, "Text"));
	}

	// ---------- play1: the menu ----------
	static void Menu()
	{
		Add<AdsManager>(Obj("AdsManager"));
		Transform canvas = Obj("Canvas").transform;
		// MainScene sits directly under Canvas, so Controls.Screen lists it as a panel.
		MainScene menu = Add<MainScene>(Obj("MainScene", canvas));
		// Starts inactive, as does languagePan below.
		menu.loading_Silder = Child<Slider>(menu.transform, "loading_Silder", false);
		menu.languagePan = Obj("languagePan", menu.transform, false);
		menu.title = Label(menu.languagePan.transform, "title");
		// ChangeLanguage receives 1 from chineseBtn and 2 from englishBtn through the persistent
		// listener's argument.
		menu.chineseBtn = Wire(Obj("chineseBtn", menu.languagePan.transform), menu, "ChangeLanguage", 1);
		menu.englishBtn = Wire(Obj("englishBtn", menu.languagePan.transform), menu, "ChangeLanguage", 2);
		Wire(Obj("closeLanguage", menu.languagePan.transform), menu, "OnCloseSelectLanPan");
		menu.selectLanguage = Wire(Obj("selectLanguage", menu.transform), menu, "OnOpenSelectLanPan");
		menu.wrestlingMode = Wire(Obj("wrestlingMode", menu.transform), menu, "OnOpenRunGame");
		menu.deliverMode = Wire(Obj("deliverMode", menu.transform), menu, "OnOpenCityGame");
		// Wire returns the Button, so .gameObject is taken where the field is a GameObject.
		menu.moreGamesBtn = Wire(Obj("moreGamesBtn", menu.transform), menu, "OnMoreGames").gameObject;
		menu.privacyBtn = Wire(Obj("privacyBtn", menu.transform), menu, "onPrivacy").gameObject;
		// Set here to ten sprites, menu0 to menu9, because Fill only fills null fields and would
		// otherwise give this array twelve.
		menu.changeSprArr = Enumerable.Range(0, 10).Select(i => new Sprite { name = "menu" + i }).ToArray();
		// Fill runs after every assignment, so it only touches the fields still empty.
		Fill(menu);
	}

	// ---------- play: the run mode ----------
	static void RunPrefabs()
	{
		Resources.Register("SDKManager", go => go.AddComponent<SDKManager>());
		// The return dialog: its two buttons call OnReturnMainPanel and OnClose on the same
		// ReturnPanel.
		Resources.Register("UI/ReturnPanel", go =>
		{
			ReturnPanel panel = go.AddComponent<ReturnPanel>();
			panel.text = Label(go.transform, "text");
			panel.sureBtn = Wire(Obj("sureBtn", go.transform), panel, "OnReturnMainPanel");
			panel.noBtn = Wire(Obj("noBtn", go.transform), panel, "OnClose");
			Fill(panel);
		});
		// The run mode's enemy: tagged enemy, with physics, a capsule centred at height 1 and a
		// Character mesh child; its name label sits under nameCanvas.
		Resources.Register("Prefab/Player/enemy/enemy", go =>
		{
			go.tag = "enemy";
			EnemyControl enemy = go.AddComponent<EnemyControl>();
			enemy.animator = go.AddComponent<Animator>();
			go.AddComponent<Rigidbody>();
			go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
			Child<SkinnedMeshRenderer>(go.transform, "Character");
			enemy.nameLabel = Label(Obj("nameCanvas", go.transform).transform, "name");
		});
		for (int i = 1; i <= 13; i++) Resources.Register("head/head_" + i, go => { });
	}

	static void Run()
	{
		// Manager, UIControler and the background AudioSource share one object named Manager.
		Add<AdsManager>(Obj("AdsManager"));
		GameObject managerObject = Obj("Manager");
		Manager manager = Add<Manager>(managerObject);
		UIControler ui = Add<UIControler>(managerObject);
		AudioSource bgm = Add<AudioSource>(managerObject);

		// the world: maps with their ground, the enemy container and point, the player, the camera
		ui.maps = Obj("maps").transform;
		// Each map is a box collider on a child of maps. For map1, centre y -0.5 and height 1 put
		// the top face at y 0, and EnemyControl treats falling below y -2 as being thrown off.
		Ground(ui.maps, "map1", new Vector3(0, -0.5f, -2.5f), new Vector3(38, 1, 15));
		Ground(ui.maps, "map2", new Vector3(0.5f, -0.5f, 2.75f), new Vector3(18, 1, 20));
		Ground(ui.maps, "map3", new Vector3(0, -0.5f, 0), new Vector3(34, 1, 18));
		ui.enemys = Obj("enemys");
		ui.enemyPoint = Obj("enemyPoint").transform;
		GameObject playerObject = Obj("player");
		playerObject.transform.localEulerAngles = new Vector3(0, 180, 0);
		PlayerControler player = Add<PlayerControler>(playerObject);
		player.etc = Add<ETCJoystick>(playerObject);
		player.animator = Add<Animator>(playerObject);
		// Six placeholder clips, clip0 to clip5, go on the animator's controller.
		player.animator.runtimeAnimatorController.animationClips = Enumerable.Range(0, 6).Select(i => new AnimationClip { name = "clip" + i }).ToArray();
		Add<Rigidbody>(playerObject);
		Add<CapsuleCollider>(playerObject).center = new Vector3(0, 1, 0);
		// The player's nameLabel and headParent hang under this Character object, not the player
		// root.
		Transform character = Child<SkinnedMeshRenderer>(playerObject.transform, "Character").transform;
		player.wdEffect = Obj("wdEffect", playerObject.transform, false);
		player.nameLabel = Label(character, "nameLabel");
		ui.headParent = Obj("headParent", character).transform;
		ui.cameraManager = Add<CameraManager>(Obj("Main Camera"));
		ui.cameraManager.animator = Add<Animator>(ui.cameraManager.gameObject);

		// the UI
		Transform canvas = Obj("Canvas").transform;
		GameObject mainObject = Obj("mainPanel", canvas);
		MainPanel mainPanel = Add<MainPanel>(mainObject);
		ui.mainPanel = mainObject;
		// startGame receives 0, and the field keeps the button's Transform.
		ui.startButton = Wire(Obj("startButton", mainObject.transform), ui, "startGame", 0).transform;
		mainPanel.startButton = ui.startButton.gameObject;
		ui.jlStartButton = Wire(Obj("jlStartButton", mainObject.transform), ui, "OnWdButtonClick").gameObject;
		ui.jlAddLvButton = Wire(Obj("jlAddLvButton", mainObject.transform), ui, "OnAddLevelClick").gameObject;
		// left and right pass -1 and 1 to setPlayerSkin.
		Wire(Obj("left", mainObject.transform), ui, "setPlayerSkin", -1);
		Wire(Obj("right", mainObject.transform), ui, "setPlayerSkin", 1);
		ui.colorToggle = WireToggle(Child<Toggle>(mainObject.transform, "colorToggle"), true, ui, "colorToggleClick");
		ui.skinToggle = WireToggle(Child<Toggle>(mainObject.transform, "skinToggle"), false, ui, "skinToggleClick");
		// Grouped so that when Controls.Press turns one on, the other goes off; pressing the one
		// already on changes nothing.
		Build.toggleGroups.Add(new[] { ui.colorToggle, ui.skinToggle });
		ui.lockImg = Obj("lockImg", mainObject.transform, false);
		ui.inputField = Child<InputField>(mainObject.transform, "inputField");
		ui.nameText = Label(mainObject.transform, "nameText");
		ui.sound1 = Obj("sound1", mainObject.transform);
		// sound2 starts inactive, so only one sound icon shows at a time.
		ui.sound2 = Obj("sound2", mainObject.transform, false);
		// each sound icon swaps for the other and plays the click
		foreach (var (icon, other) in new[] { (ui.sound1, ui.sound2), (ui.sound2, ui.sound1) })
		{
			// Three listeners in order: pressing sound1 activates sound2, deactivates sound1, then
			// calls setSound; the second pass builds the reverse for sound2.
			Button button = Wire(icon, other, "SetActive", true);
			button.onClick.AddPersistentListener(icon, "SetActive", false);
			button.onClick.AddPersistentListener(ui, "setSound");
		}
		ui.click = Child<AudioSource>(managerObject.transform, "click");
		ui.bgm = bgm;

		// gamePanel starts hidden and is handed to ResultPanel and FailPanel below, so all three
		// refer to one object.
		ui.gamePanel = Obj("gamePanel", canvas, false);
		GameObject resultObject = Obj("resultPanel", canvas, false);
		ResultPanel result = Add<ResultPanel>(resultObject);
		ui.resultPanel = resultObject;
		// The result panel is reached three ways: as a GameObject from UIControler, a Transform
		// from Manager and a ResultPanel from MainPanel.
		manager.resultPanel = resultObject.transform;
		mainPanel.resultPanel = result;
		result.gamePanel = ui.gamePanel;
		result.headParent = ui.headParent;
		result.showTheContainer = Obj("showTheContainer", resultObject.transform);
		Child<SkinnedMeshRenderer>(Obj("Model_1", result.showTheContainer.transform).transform, "Character");
		result.jlPanel = Obj("jlPanel", resultObject.transform);
		ui.getSkinBtn = Wire(Obj("getSkinBtn", result.jlPanel.transform), result, "OnFreeGetSkin");
		ui.jlHint = Label(result.jlPanel.transform, "jlHint");
		ui.resultText = Label(resultObject.transform, "resultText");
		ui.backBtn = Wire(Obj("backBtn", resultObject.transform), ui, "backClick");

		GameObject failObject = Obj("failPanel", canvas, false);
		Add<FailPanel>(failObject).gamePanel = ui.gamePanel;
		ui.failPanel = failObject;
		ui.msg = Label(failObject.transform, "msg");
		Wire(Obj("returnBtn", failObject.transform), ui, "backClick");
		// transform.Find looks up the returnBtn made on the line before, so these two lines must
		// stay in this order.
		ui.returnText = Label(ui.failPanel.transform.Find("returnBtn"), "returnText");

		// The struggle image starts hidden; EnemyControl.Grab shows it through ui.stuggleImg when
		// an enemy grabs the player.
		GameObject struggle = Obj("stuggleImg", canvas, false);
		Add<Image>(struggle);
		Add<Struggle>(struggle);
		ui.stuggleImg = struggle;
		ui.TimerLabel = Label(canvas, "TimerLabel", false);
		ui.Hint = Obj("Hint", canvas, false);
		ui.hitText = Label(ui.Hint.transform, "hitText");
		// Filled last, after every wired field, so placeholders go only to what is still null.
		Fill(ui);
		Fill(result);
	}

	static void Ground(Transform maps, string name, Vector3 center, Vector3 size)
	{
		BoxCollider ground = Add<BoxCollider>(Obj(name, maps));
		ground.center = center;
		ground.size = size;
	}

	// ---------- MainScene: the city mode ----------
	static void CityPrefabs()
	{
		// The model child is the pedestrian's first child, which Pedestrian_Control.JoinLead
		// recolours through GetChild(0); JoinLead also disables the Move added here.
		Resources.Register("Pedestrian1", go =>
		{
			go.AddComponent<Pedestrian_Control>();
			go.AddComponent<Move>();
			go.AddComponent<CharacterController>();
			go.AddComponent<Animator>();
			Add<InQuitVisisable>(Child<SkinnedMeshRenderer>(go.transform, "model").gameObject);
		});
		// EnemyAI_Control reads the CharacterController added next to it in its Start.
		Resources.Register("Enemy1", go =>
		{
			go.AddComponent<EnemyAI_Control>();
			go.AddComponent<CharacterController>();
		});
		Resources.Register("CharacterEffect", go => { });
		// Each sound prefab plays its AudioSource as soon as its object is built.
		foreach (string sound in new[] { "Audio/ButtonMusic", "Audio/InfectMusic", "Audio/GameWinMusic" })
			Resources.Register(sound, go => go.AddComponent<AudioSource>().Play());
	}

	static void City()
	{
		Add<AdsManager>(Obj("AdsManager"));
		UIManager ui = Add<UIManager>(Obj("UIManager"));
		AudioManager audio = Add<AudioManager>(Obj("AudioManager"));
		AudioSource bgm = Add<AudioSource>(audio.gameObject);

		// the world: the player, the crowds, the marker points, the camera
		GameObject waimai = Obj("Waimai");
		Player_Control player = Add<Player_Control>(waimai);
		Add<CharacterController>(waimai);
		// Starts inactive with ten children, people0 to people9, and is handed to GoManager as
		// playerChlids.
		GameObject playerChlidrens = Obj("PlayerChlidrens", waimai.transform, false);
		for (int i = 0; i < 10; i++) Obj("people" + i, playerChlidrens.transform);
		Child<SkinnedMeshRenderer>(waimai.transform, "model");
		Transform pedestrians = Obj("PedestrianList").transform;
		Obj("InfectedPersonList");
		// Left empty here; Player_Control.PlayerStart activates whatever children it holds.
		GameObject enemyList = Obj("EnemyList");
		Transform followers = Obj("Followers").transform;
		// Ten FollowLead objects, one for the player and nine for enemies. The player's is on
		// layer 13, the others on 13 + 2i, so enemyChilds1 is on 15 and enemyChilds9 on 31, the
		// highest Unity layer.
		for (int i = 0; i < 10; i++)
		{
			FollowLead follow = Add<FollowLead>(Obj(i == 0 ? "playerLists" : "enemyChilds" + i, followers));
			follow.player = waimai;
			follow.enemyList = enemyList;
			follow.gameObject.layer = i == 0 ? 13 : 13 + 2 * i;
		}
		GameObject goManagerObject = Obj("GoManager");
		GoManager go = Add<GoManager>(goManagerObject);
		go.genericpPoint = Obj("genericpPoint", goManagerObject.transform).transform;
		// Twelve points in a 4 by 3 grid, 10 apart: x is -15 + 10 * (i % 4) and z is -10 + 10 * (i
		// / 4), so point5 lands at (-5, 0, 0).
		for (int i = 0; i < 12; i++)
			Obj("point" + i, go.genericpPoint).transform.localPosition = new Vector3(-15 + 10 * (i % 4), 0, -10 + 10 * (i / 4));
		go.playerChlids = playerChlidrens;
		go.pedestrianList = pedestrians;
		Add<Camera_Manager>(Obj("Main Camera", Obj("cameraPoint").transform));

		// the UI
		Transform canvas = Obj("Canvas").transform;
		GameObject playing = Obj("playingPanel", canvas);
		ui.playingPanel = playing;
		ui.timer = Obj("timer", playing.transform, false);
		ui.timeMinute_Text = Label(ui.timer.transform, "timeMinute_Text");
		ui.timeSScond_Text = Label(ui.timer.transform, "timeSScond_Text");
		ui.timeSecond_Text = Label(ui.timer.transform, "timeSecond_Text");
		RankPanel rank = Add<RankPanel>(Obj("RankPanel", playing.transform));
		// Four rank rows named 1, 2, 3 and this; only the this row gets a ranking label.
		foreach (string row in new[] { "1", "2", "3", "this" })
		{
			Transform r = Obj(row, rank.transform).transform;
			if (row == "this") Label(r, "ranking");
			Label(r, "rankCount");
			Label(r, "name");
		}
		player.playerMsguUIPanel = Obj("playerMsguUIPanel", playing.transform, false);
		player.takeCountLabel = Label(player.playerMsguUIPanel.transform, "takeCount");
		player.nameLabel = Label(player.playerMsguUIPanel.transform, "name");
		player.joystick = Obj("joystick", playing.transform, false);

		GameObject startObject = Obj("StartPanel", canvas);
		StartPanel start = Add<StartPanel>(startObject);
		go.startPanel = startObject;
		start.player = waimai.transform;
		// Ten skins, skin0 to skin9; the player takes skin0, and each EnemyAI_Control claims the
		// first index not yet in StartPanel's enemySkinIndexArr.
		start.skinMaterialArr = Materials("skin", 10);
		player.playerMaterial = start.skinMaterialArr[0];
		start.nameInputFile = Child<InputField>(startObject.transform, "nameInputFile");
		start.nameText = Label(startObject.transform, "nameText");
		start.topScoreLabel = Label(startObject.transform, "topScoreLabel");
		// The field is an Image, taken from the Image that Wire adds beside the Button.
		start.startBtn = Wire(Obj("startBtn", startObject.transform), start, "OnStartGameButton").GetComponent<Image>();
		start.AdButton = Wire(Obj("AdButton", startObject.transform), go, "OnAdButton").gameObject;
		start.startAddPeo = Obj("startAddPeo", startObject.transform);
		start.stimulateUIs = Obj("stimulateUIs", startObject.transform);
		start.unLockSkin = Wire(Obj("unLockSkin", startObject.transform), go, "OnUnlockingCapButtonClick").gameObject;
		start.lockimg = Child<Image>(startObject.transform, "lockimg", false);
		start.toggles = Obj("toggles", startObject.transform);
		start.colorTogglel = Child<Toggle>(start.toggles.transform, "colorTogglel");
		start.capToggle = Child<Toggle>(start.toggles.transform, "capToggle");
		start.capToggle.isOn = false;
		// capToggle starts off, and grouping lets Controls.Press switch one of these off when the
		// other is turned on.
		Build.toggleGroups.Add(new[] { start.colorTogglel, start.capToggle });
		Wire(Obj("left", startObject.transform), start, "OnLeftSelectColorButton");
		Wire(Obj("right", startObject.transform), start, "OnRightSelectColorButton");
		Wire(Obj("settingBtn", startObject.transform), start, "OnSettingButton");
		Wire(Obj("returnBtn", startObject.transform), start, "OnReturnMainScene");

		GameObject settingObject = Obj("settingPanel", canvas, false);
		Setting_UI setting = Add<Setting_UI>(settingObject);
		start.settingPanel = settingObject;
		// The setting panel's background audio is the AudioSource on AudioManager's object.
		setting.bgAudioSoure = bgm;
		setting.audioToggle = WireToggle(Child<Toggle>(settingObject.transform, "audioToggle"), true, setting, "OnAudioToggle");
		setting.ShakeToggle = WireToggle(Child<Toggle>(settingObject.transform, "ShakeToggle"), true, setting, "OnShakeToggle");
		Wire(Obj("closeBtn", settingObject.transform), setting, "OnColsePanelButton");

		GameObject escObject = Obj("escPanel", canvas, false);
		EscPanel esc = Add<EscPanel>(escObject);
		go.escPanel = escObject;
		// The esc panel's texts are stored on StartPanel, not EscPanel, and each button label is a
		// child of its button.
		start.returnMainText = Label(escObject.transform, "returnMainText");
		start.okText = Label(Wire(Obj("okBtn", escObject.transform), esc, "OnOkButton").transform, "okText");
		start.cancelText = Label(Wire(Obj("cancelBtn", escObject.transform), esc, "OnCancelButton").transform, "cancelText");

		GameObject overObject = Obj("gameOverPanel", canvas, false);
		GameOverPanel over = Add<GameOverPanel>(overObject);
		ui.gameOverPanel = overObject;
		start.noTime = Child<Image>(overObject.transform, "noTime");
		over.items = Obj("items", overObject.transform).transform;
		// Ten rows, row1 to row10, each holding one item, Itme1 to Itme10, with an Image, an inner
		// Image, three labels and a hidden dieImg.
		for (int i = 0; i < 10; i++)
		{
			Transform item = Obj("Itme" + (i + 1), Obj("row" + (i + 1), over.items).transform).transform;
			Add<Image>(item.gameObject);
			Child<Image>(item, "Image");
			foreach (string text in new[] { "takeCount", "x", "name" }) Label(item, text);
			Obj("dieImg", item, false);
		}
		// GameBedPanel also has a continueBtn; Controls.Press acts only on an active object of
		// that name, so a press reaches the button of the panel being shown.
		Wire(Obj("continueBtn", overObject.transform), over, "OnCotinueButton");

		GameObject bedObject = Obj("GameBedPanel", canvas, false);
		GameBedPanel bed = Add<GameBedPanel>(bedObject);
		start.failedText = Label(bedObject.transform, "failedText");
		start.continueBtn = Wire(Obj("continueBtn", bedObject.transform), bed, "OnContinueButton");
		start.clickContinue = Label(start.continueBtn.transform, "clickContinue");
		// StartPanel, Setting_UI and GameOverPanel are filled last, after all explicit wiring.
		Fill(start);
		Fill(setting);
		Fill(over);
	}
}
