// The host's part: the scenes that Unity would load, built in code, with their fields set as the
// scenes set them. Art is not here: a tank or a mark is a blank Image.
using System.Linq;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "ModeSelection" maps to the same builder as "Menu", so loading either name gives the same
/// objects, and only Application.loadedLevelName, which Host.Load sets, tells them apart.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.Register("Menu", Menu);
		Host.Register("ModeSelection", Menu);
		Host.Register("GamePlay", GamePlay);
	}

	/// <summary>
	/// Every field is wired here, inside the builder. Host.Load runs the builder before any frame,
	/// and Host.Frame calls each behaviour's Start only in the frame after, so the scripts find
	/// their references already set when Start runs.
	/// </summary>
	static void Menu()
	{
		var menu = Go("Menu");
		menu.AddComponent<AudioSource>();
		var ui = menu.AddComponent<MenuUIManager>();
		// Of the five panels only MainMenu starts slid in; the others start slid out, and
		// Program.Screen hides everything on a slid-out panel.
		ui.mainMenuBg = Panel("MainMenu", menu, true);
		ui.robotSelectionBg = Panel("TankShop", menu);
		ui.modeSelectionBg = Panel("Modes", menu);
		ui.levelSelectionBg = Panel("Levels", menu);
		ui.exitDialogue = Panel("ExitDialogue", menu);
		ui.exitPanel = Go("ExitPanel", ui.exitDialogue);
		// The Fire button starts inactive, so GameObject.Find gives null for it until a script
		// turns it on.
		ui.robotSelectionBgFireButton = Button("Fire", ui.robotSelectionBg, false);
		// Label has no active argument, so the loading label is built active and switched off on
		// the next line.
		ui.loading = Label("Loading", menu, "Loading...").gameObject;
		ui.loading.SetActive(false);

		var shop = ui.robotSelectionBg.AddComponent<RobotSelection>();
		// Five display tanks, Tank0 to Tank4, with only Tank0 active. TankShopBrowsesBuysAndPlays
		// expects Tank4 to show a price of 10000, so Robots and RobotsPrices line up by index.
		shop.Robots = Enumerable.Range(0, 5).Select(i => DisplayTank(i, ui.robotSelectionBg)).ToArray();
		// The clip name matters: Animation's indexer, Program.Screen and the tests' In helper all
		// read the clip's state by that name.
		shop.cameraAnim = Go("Camera").AddComponent<Animation>();
		shop.cameraAnim.clip = new AnimationClip { name = "CameraAnim" };
		shop.playButton = Button("Play", ui.robotSelectionBg);
		shop.buyButton = Button("Buy", ui.robotSelectionBg, false);
		shop.totalCashText = Label("Coins", ui.robotSelectionBg);
		shop.priceText = Label("Price", ui.robotSelectionBg);
		shop.RobotsPrices = new[] { 0, 1000, 2500, 5000, 10000 };

		ui.modeSelectionBg.AddComponent<ModeSelection>().bestScoreSurvivalModeText = Label("Best", ui.modeSelectionBg);

		ui.levelSelectionBg.AddComponent<AudioSource>();
		var levels = ui.levelSelectionBg.AddComponent<LevelSelection>();
		// Nine level buttons, Level1 to Level9, each built locked (not interactable) with a Lock
		// image child. LevelSelectionOffersTheUnlockedLevels expects the buttons up to
		// LastLevelUnLock to be opened after the first frame.
		levels.levels = Enumerable.Range(1, 9).Select(i =>
		{
			var level = Button("Level" + i, ui.levelSelectionBg);
			level.GetComponent<Button>().interactable = false;
			Go("Lock", level).AddComponent<Image>();
			return level;
		}).ToArray();
		// The hover marks are built in the same order as the buttons, so hover[i - 1] belongs to
		// level i.
		levels.hover = Enumerable.Range(1, 9).Select(i => Mark("Hover" + i, ui.levelSelectionBg)).ToArray();
		levels.loading = ui.loading;
	}

	static GameObject DisplayTank(int index, GameObject parent)
	{
		// Only index 0 is active. Each tank spins 30 degrees a second about y, which
		// DisplayTankTurnsWithTime checks.
		var tank = Mark("Tank" + index, parent, index == 0);
		var spin = tank.AddComponent<RotateObject>();
		spin.rotationAxes = new Vector3(0, 1, 0);
		spin.speed = 30;
		tank.AddComponent<WeaponController>().WeaponLists = new[] { Go("Cannon", tank), Go("Rockets", tank) };
		return tank;
	}

	/// <summary>
	/// Host.Frame calls Start and Update in the order the objects were created here, so the order
	/// of the blocks below is part of how the scene behaves.
	/// </summary>
	static void GamePlay()
	{
		var camera = Go("Main Camera");
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>();
		// At z -5 and facing +z, the camera looks down x 0, where Level1's targets stand.
		camera.transform.position = new Vector3(0, 0, -5);
		var aim = camera.AddComponent<ChangeCrossHairColor>();
		aim.raycastPoint1 = camera.transform;
		aim.crossHairImage = Mark("CameraCrossHair", camera).GetComponent<Image>();

		// The targets come before the HUD, so that a kill shows on it in the same frame.
		var handler = Go("LevelHandler").AddComponent<LevelHandler>();
		// Level i gets i tanks and a spawn at x 100·(i - 1); Survival has 3 tanks and sits at x
		// 1000, away from the rest.
		handler.levels = Enumerable.Range(1, 9).Select(i => Level("Level" + i, i, new Vector3(100 * (i - 1), 0, 0))).ToArray();
		handler.SurvivalModeLevel = Level("Survival", 3, new Vector3(1000, 0, 0));
		// Range(2, 9) gives 2 through 10, one per level and equal to its tanks plus the factory.
		// Level 2 gets 3, which StoryLevelStartsFrozenOnItsObjective reads as "3".
		handler.EnemiesLevelCounter = Enumerable.Range(2, 9).ToArray();

		var hud = Go("GameUI");
		var ui = hud.AddComponent<GameUIController>();
		ui.audioSource = hud.AddComponent<AudioSource>();
		ui.objectiveDialogue = Dialogue("Objective", hud);
		ui.objectiveText = Label("ObjectiveText", ui.objectiveDialogue);
		ui.objectives = Enumerable.Range(1, 9).Select(i => "Destroy " + i + " tank(s) and the war factory").ToArray();
		ui.SurvivalModeobjectiveDialogue = Dialogue("SurvivalObjective", hud);
		ui.GamePausedDialogue = Dialogue("Paused", hud);
		ui.GameFailedDialogue = Dialogue("Failed", hud);
		ui.totalScoresurvivalModeTextOnGameFail = Label("Total", ui.GameFailedDialogue);
		ui.bestScoresurvivalModeTextOnGameFail = Label("BestScore", ui.GameFailedDialogue);
		ui.GameCompletedDialogue = Dialogue("Completed", hud);
		ui.timeUpDialogue = Dialogue("TimeUp", hud);
		ui.totalTargetText = Label("Targets", hud);
		var best = Go("BestPanel", hud);
		ui.bestScoreSurvivalModeTextGamePlay = Label("Best", best);
		ui.newBestScore = Mark("NewBest", best).GetComponent<Image>();

		// The target count label sits on the objective dialogue but is handed to the level
		// handler, not to the HUD controller.
		handler.totalTaregtsTextObjectiveDialogue = Label("TargetCount", ui.objectiveDialogue);

		var time = Go("Timer").AddComponent<TimeManager>();
		// The timer text is on the Timer object itself, so hiding Timer hides the text too.
		time.timerText = time.gameObject.AddComponent<Text>();
		// Level i gets 30 + 30·i seconds: 60 for level 1 and 90 for level 2, which the tests
		// expect to read "1:30min".
		time.levelsTime = Enumerable.Range(1, 9).Select(i => 30f + 30 * i).ToArray();
		time.totalTimeTextObjectiveDialogue = Label("Time", ui.objectiveDialogue);

		var player = Go("Player").AddComponent<PlayerControler>();
		player.tanks = Enumerable.Range(0, 5).Select(PlayerTank).ToArray();
		player.playerPositions = Enumerable.Range(1, 9).Select(i => Go("Spawn" + i, player.gameObject).transform).ToArray();
		// Spawn i sits at x 100·i, the same spawn given to Level(i + 1) above, so each story
		// level's player start lines up with its targets.
		for (int i = 0; i < 9; i++)
			player.playerPositions[i].position = new Vector3(100 * i, 0, 0);
		player.miniMap = Go("MiniMap").AddComponent<MapCanvasController>();
		player.tankCam = Go("TankCamera").AddComponent<TankCamera>();
		player.crossHairImage = Mark("CrossHair", hud).GetComponent<Image>();

		var health = Go("PlayerHealth");
		health.AddComponent<Slider>();
		// The health script gets every player tank, whether active or not.
		health.AddComponent<PlayerHealth>().playerTank = player.tanks;
		var fps = Go("FPS");
		fps.AddComponent<FPSDisplay>().fpsText = fps.AddComponent<Text>();
	}

	/// <summary>Off until chosen: tanks, then a war factory, in a row ahead of its spawn, and a wall to its right.</summary>
	static GameObject Level(string name, int tanks, Vector3 spawn)
	{
		// The root starts inactive, so its targets and wall are hidden from Find,
		// FindObjectsOfType and Physics.Raycast until the level is turned on.
		var root = Go(name, null, false);
		// With tanks = 2 and the spawn at the origin, the tanks stand at z 30 and z 60 and the
		// factory at z 90.
		for (int i = 1; i <= tanks; i++)
			Target(name + "Tank" + i, root, spawn + new Vector3(0, 0, 30 * i), 50, false);
		Target(name + "Factory", root, spawn + new Vector3(0, 0, 30 * tanks + 30), 200, true);
		var wall = Go(name + "Wall", root);
		// The wall is 20 units to the right of the spawn, with radius 6, off the line of the
		// targets, and it carries no Enemy tag.
		wall.transform.position = spawn + new Vector3(20, 0, 0);
		wall.AddComponent<SphereCollider>().radius = 6;
		return root;
	}

	static void Target(string name, GameObject root, Vector3 at, int hp, bool factory)
	{
		var target = Go(name, root);
		target.tag = "Enemy";
		target.transform.position = at;
		target.AddComponent<SphereCollider>().radius = 3;
		// The bar is a child named "Health"; the tests' Bar helper looks it up by that name.
		var bar = Go("Health", target);
		bar.AddComponent<Slider>();
		if (factory)
		{
			target.AddComponent<Warfactory>().HP = hp;
			bar.AddComponent<WarFectoryHealth>();
		}
		else
		{
			target.AddComponent<Tank>().HP = hp;
			bar.AddComponent<EnemyTankHealth>();
		}
	}

	static GameObject PlayerTank(int index)
	{
		// Player tanks start inactive at x 1000. The gun is placed after its parent is set, so its
		// local offset is one unit along z and it follows the tank wherever the tank is moved.
		var tank = Go("PlayerTank" + index, null, false);
		tank.transform.position = new Vector3(1000, 0, 0);
		var gun = Go("Gun", tank).transform;
		gun.position = new Vector3(1000, 0, 1);
		var body = tank.AddComponent<Tank>();
		// HP rises by 25 per index: tank 1 starts with 125, as
		// StoryLevelStartsFrozenOnItsObjective expects.
		body.HP = 100 + 25 * index;
		body.rayCastPos = gun;
		return tank;
	}

	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// A null parent makes a root object; Object's implicit bool conversion performs the null
		// check.
		g.transform.parent = parent ? parent.transform : null;
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Go(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Mark(string name, GameObject parent, bool active = true)
	{
		var mark = Go(name, parent, active);
		mark.AddComponent<Image>();
		return mark;
	}

	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		var button = Go(name, parent, active);
		button.AddComponent<Button>();
		return button;
	}

	static GameObject Dialogue(string title, GameObject parent)
	{
		// A dialogue is a label whose text is its own title, built active and then switched off.
		var dialogue = Label(title, parent, title).gameObject;
		dialogue.SetActive(false);
		return dialogue;
	}

	/// <summary>A panel that slides in and out with its clip; the main menu starts slid in.</summary>
	static GameObject Panel(string name, GameObject parent, bool slidIn = false)
	{
		// Play sets the state's time to the clip length, 1, which reads as slid in. A panel that
		// is never played keeps time 0, which reads as slid out.
		var anim = Go(name, parent).AddComponent<Animation>();
		anim.clip = new AnimationClip { name = "Slide" };
		if (slidIn)
			anim.Play();
		return anim.gameObject;
	}
}
