/*
 * Drives the scripts through the example scenes. Each test gets a fresh instance whose constructor
 * calls Host.Reset and re-registers the scene builders; the test then loads a scene, runs frames
 * of 0.02 s and calls the buttons' methods directly. Host, PlayerPrefs, Time and Constants are all
 * static, so the assembly attribute turns off parallel tests. Host.Reset leaves Constants alone,
 * which is why Round sets the fields it needs. The helpers look objects up by name through
 * GameObject.Find, which only sees active objects, so a null result means the object is hidden,
 * either itself or through a parent.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The scripts as the example program joins them: its scenes, the player loop and the buttons' methods.</summary>
public class GameTests
{
	public GameTests()
	{
		Host.Reset();
		Scenes.Register();
	}

	/// <summary>
	/// Runs one frame after loading so that every Start has run before the assertions.
	/// </summary>
	static void Open(string scene)
	{
		Host.Load(scene);
		Host.Frame(0.02f);
	}

	/// <summary>
	/// Runs round(seconds / 0.02) frames: Run(1) is 50 frames and Run(0.04f) is 2 frames. Two
	/// frames are enough for a load asked for in the first frame to happen at its end and for the
	/// new scene's Start to run in the second.
	/// </summary>
	static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Host.Frame(0.02f);
	}

	/// <summary>
	/// The statics are set before Open because Open runs the new scene's first frame, and so its
	/// Start calls, at once.
	/// </summary>
	static GameUIController Round(string mode, int level, int tank = 0)
	{
		Constants.levelMode = mode;
		Constants.level = level;
		Constants.selectedRobots = tank;
		Open("GamePlay");
		return Get<GameUIController>();
	}

	/// <summary>
	/// The finally block restores the console even when an assertion inside act throws; Debug.Log
	/// and the weapon output both go through Console.
	/// </summary>
	static string Log(Action act)
	{
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	static GameObject Go(string name) => GameObject.Find(name);
	static string TextOf(string name) => Go(name).GetComponent<Text>().text;
	static Color ColorOf(string name) => Go(name).GetComponent<Image>().color;
	static Slider Bar(string owner) => Go(owner).transform.FindChild("Health").GetComponent<Slider>();
	static void Turn(string name, float degrees) => Go(name).transform.Rotate(new Vector3(0, degrees, 0));
	/// <summary>
	/// A panel counts as slid in when its clip state's time is past 0, which Animation.Play sets to
	/// the clip length.
	/// </summary>
	static bool In(string panel)
	{
		var anim = Go(panel).GetComponent<Animation>();
		return anim[anim.clip.name].time > 0;
	}
	/// <summary>
	/// GetInt gives 0 for a key never set.
	/// </summary>
	static int Coins => PlayerPrefs.GetInt(Constants.totalCoins);
	/// <summary>
	/// Only works on tank targets; a factory's HP sits on Warfactory.
	/// </summary>
	static void Kill(string name) => Go(name).GetComponent<Tank>().HP = 0;

	[Fact]
	public void MainMenuSlidesPanelsAndExits()
	{
		// The first Open sets adShow and bestScoreSurvivalMode to 0. After the best is set to 4, a
		// second Open keeps it, so Start only fills keys that are missing, and prefs survive
		// Host.Load.
		Open("Menu");
		Assert.True(PlayerPrefs.HasKey(Constants.adShow));
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.adShow) + PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode));
		PlayerPrefs.SetInt(Constants.bestScoreSurvivalMode, 4);
		Open("Menu");
		Assert.Equal(4, PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode));

		var menu = Get<MenuUIManager>();
		menu.PlayMainMenu();
		Assert.True(In("TankShop"));
		Assert.False(In("MainMenu"));
		Assert.NotNull(Go("Fire"));
		menu.BackRobotSelection();
		Assert.True(In("MainMenu"));
		Assert.False(In("TankShop"));
		Assert.Null(Go("Fire"));

		// Press puts the key in the set that the next Frame swaps in, so Escape reads as down for
		// exactly that one frame.
		Host.Press(KeyCode.Escape);
		Host.Frame(0.02f);
		Assert.True(In("ExitDialogue"));
		menu.NoExit();
		Assert.False(In("ExitDialogue"));
		Assert.Equal(new[] { "RateUs", "MoreApps" }, Log(() => { menu.RateUs(); menu.MoreApps(); }).Split('\n', StringSplitOptions.RemoveEmptyEntries));
		menu.YesExit();
		Assert.True(Host.quit);
	}

	[Fact]
	public void TankShopBrowsesBuysAndPlays()
	{
		Open("Menu");
		var shop = Get<RobotSelection>();
		Assert.Equal("0", TextOf("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.Tank0));
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.Tank1));
		// PrevRobot from tank 0 wraps to tank 4, whose price is the last of RobotsPrices, 10000.
		shop.PrevRobot();
		Host.Frame(0.02f);
		Assert.NotNull(Go("Tank4"));
		Assert.Null(Go("Tank0"));
		Assert.Null(Go("Play"));
		Assert.Equal("10000", TextOf("Price"));
		shop.NextRobot();
		Assert.NotNull(Go("Tank0"));
		Assert.NotNull(Go("Play"));
		Assert.Null(Go("Buy"));

		shop.NextRobot();
		// 999 coins is one short of Tank1's 1000, so the buy fails and nothing changes; exactly
		// 1000 buys it and leaves 0.
		PlayerPrefs.SetInt(Constants.totalCoins, 999);
		shop.Buy();
		Assert.Equal(999, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.Tank1));
		Assert.NotNull(Go("Buy"));
		PlayerPrefs.SetInt(Constants.totalCoins, 1000);
		shop.Buy();
		Assert.Equal(0, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.Tank1));
		Assert.NotNull(Go("Play"));
		Assert.Null(Go("Buy"));
		shop.Play();
		// The extra frame is needed because a load only happens at the end of Host.Frame.
		Host.Frame(0.02f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void FireHeldLaunchesTheShownTanksWeaponsEachFrame()
	{
		Open("Menu");
		var shop = Get<RobotSelection>();
		shop.NextRobot();
		// Run(0.1f) is 5 frames, and the test expects 5 launches by Tank1, one per frame while
		// Fire is held.
		string log = Log(() => { shop.FireCheckDown(); Run(0.1f); });
		Assert.True(In("Camera"));
		Assert.Equal(5, log.Split('\n').Count(line => line.StartsWith("Tank1 launches ")));
		log = Log(() => { shop.FireCheckUp(); Run(0.1f); });
		Assert.False(In("Camera"));
		Assert.DoesNotContain("launches", log);
	}

	[Fact]
	public void ModeSelectionShowsTheBestScoreAndChoosesTheMode()
	{
		Open("Menu");
		Assert.Equal("Best : 0", TextOf("Best"));
		PlayerPrefs.SetInt(Constants.bestScoreSurvivalMode, 7);
		// A single frame is enough for the label to show a best score changed after Start.
		Host.Frame(0.02f);
		Assert.Equal("Best : 7", TextOf("Best"));

		var menu = Get<MenuUIManager>();
		menu.PlayRobotSelection();
		menu.ModeSelected("StoryMode");
		menu.PlayModeSelection();
		Assert.True(In("Levels"));
		Assert.False(In("Modes"));
		menu.ModeSelected("SurvivalMode");
		menu.PlayModeSelection();
		Assert.NotNull(Go("Loading"));
		// Survival uses level 100, the same value SurvivalCountsKillsAndKeepsTheBestScore passes
		// to Round.
		Assert.Equal(100, Constants.level);
		Host.Frame(0.02f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionOffersTheUnlockedLevels()
	{
		// With LastLevelUnLock at 3, levels 1 to 3 are expected to open and lose their Lock, and
		// level 3 to be chosen and hovered.
		PlayerPrefs.SetInt(Constants.LastLevelUnLock, 3);
		Open("Menu");
		for (int i = 1; i <= 9; i++)
		{
			Assert.Equal(i <= 3, Go("Level" + i).GetComponent<Button>().interactable);
			Assert.Equal(i > 3, Go("Level" + i).transform.FindChild("Lock").gameObject.activeSelf);
		}
		Assert.NotNull(Go("Hover3"));
		Assert.Equal(3, Constants.level);
		var levels = Get<LevelSelection>();
		levels.LevelSelected(2);
		Assert.NotNull(Go("Hover2"));
		Assert.Null(Go("Hover3"));
		Assert.Equal(2, Constants.level);

		levels.Back();
		Run(0.04f);
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Get<LevelSelection>().Play();
		Assert.NotNull(Go("Loading"));
		// The load is expected later than 2.4 s after Play but within 2.6 s; until then the menu
		// stays shown.
		Run(2.4f);
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void StoryLevelStartsFrozenOnItsObjective()
	{
		// Level 2 with tank 1: the objective comes from objectives[1], the target count from
		// EnemiesLevelCounter[1] = 3, the time from 90 s, the position from spawn (100, 0, 0), and
		// the health from 100 + 25 = 125.
		var ui = Round("StoryMode", 2, 1);
		Assert.Equal("Destroy 2 tank(s) and the war factory", TextOf("ObjectiveText"));
		Assert.Equal("3", TextOf("TargetCount"));
		Assert.Equal("1:30min", TextOf("Time"));
		Assert.NotNull(Go("Level2"));
		Assert.Null(Go("Level1"));
		Assert.Null(Go("PlayerTank0"));
		var tank = Go("PlayerTank1").transform;
		Assert.Equal(new Vector3(100, 0, 0), tank.position);
		Assert.Same(tank, Get<MapCanvasController>().playerTransform);
		Assert.Equal(125, Go("PlayerHealth").GetComponent<Slider>().value);

		// The timer text must not move before OK is pressed and must change within 1.1 s after it,
		// so a level starts frozen on its objective.
		string timer = TextOf("Timer");
		Run(1);
		Assert.Equal(timer, TextOf("Timer"));
		ui.OK();
		Assert.Null(Go("Objective"));
		Run(1.1f);
		Assert.NotEqual(timer, TextOf("Timer"));
	}

	[Fact]
	public void TimeUpShowsItsDialogueAndPaysForKills()
	{
		// On level 1 with one kill, timeUp is expected after more than 58.9 s and by 59.1 s of
		// running, paying between 100 and 999 coins, with the dialogue shown about 2 s later and
		// time stopped.
		Round("StoryMode", 1).OK();
		Kill("Level1Tank1");
		Run(1);
		Assert.Equal("0 : 58", TextOf("Timer"));
		Run(57.9f);
		Assert.False(Constants.timeUp);
		Run(0.2f);
		Assert.True(Constants.timeUp);
		Assert.InRange(Coins, 100, 999);
		Run(1.8f);
		Assert.Null(Go("TimeUp"));
		Run(0.2f);
		Assert.NotNull(Go("TimeUp"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PlayerDestroyedFailsOnceAndCannotWin()
	{
		Round("StoryMode", 1).OK();
		string log = Log(() =>
		{
			// The Failed dialogue is expected about 2 s after the player's HP reaches 0, with
			// exactly one ShowUnityAd logged. Destroying every target afterwards must not complete
			// the level.
			Go("PlayerTank0").GetComponent<Tank>().HP = 0;
			Run(1.9f);
			Assert.Null(Go("Failed"));
			Run(0.2f);
		});
		Assert.NotNull(Go("Failed"));
		Assert.Single(log.Split('\n'), line => line == "ShowUnityAd");
		Kill("Level1Tank1");
		Go("Level1Factory").GetComponent<Warfactory>().HP = 0;
		Host.Frame(0.02f);
		Assert.False(Constants.GameCompleted);
	}

	[Fact]
	public void DestroyingEveryTargetCompletesTheLevelOnce()
	{
		// Playing from a fresh menu leads to Level1, whose targets the names below refer to.
		// Run(2.6f) goes past the delay before the load seen in
		// LevelSelectionOffersTheUnlockedLevels.
		Open("Menu");
		Get<LevelSelection>().Play();
		Run(2.6f);
		Get<GameUIController>().OK();
		Kill("Level1Tank1");
		Host.Frame(0.02f);
		Assert.Equal("1/2", TextOf("Targets"));
		Go("Level1Factory").GetComponent<Warfactory>().HP = -5;
		Run(1.9f);
		Assert.Equal("2/2", TextOf("Targets"));
		Assert.Null(Go("Completed"));
		Run(0.2f);
		Assert.NotNull(Go("Completed"));
		// Two targets destroyed are expected to pay between 4000 and 5998 coins, and completing
		// level 1 unlocks level 2.
		Assert.InRange(Coins, 2 * 2000, 2 * 2999);
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.LastLevelUnLock));

		// Replaying and completing level 1 must leave the level at 1 and the unlock at 2, so a
		// replay never unlocks further.
		Get<GameUIController>().Restart();
		Run(0.04f);
		Get<GameUIController>().OK();
		Kill("Level1Tank1");
		Go("Level1Factory").GetComponent<Warfactory>().HP = 0;
		Run(3);
		Assert.Equal(1, Constants.level);
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
		Get<GameUIController>().Home();
		Run(0.04f);
		Assert.True(Go("Level2").GetComponent<Button>().interactable);
		Assert.False(Go("Level3").GetComponent<Button>().interactable);
	}

	[Fact]
	public void SurvivalCountsKillsAndKeepsTheBestScore()
	{
		// The saved best is 1, so the first kill only ties it and shows no NewBest mark; the
		// second kill beats it, shows the mark and saves 2.
		PlayerPrefs.SetInt(Constants.bestScoreSurvivalMode, 1);
		Round("SurvivalMode", 100).OK();
		Assert.Null(Go("Timer"));
		Kill("SurvivalTank1");
		Host.Frame(0.02f);
		Assert.Equal("1", TextOf("Targets"));
		Assert.Equal("Best 1", TextOf("Best"));
		Assert.Null(Go("NewBest"));
		Kill("SurvivalTank2");
		Host.Frame(0.02f);
		Assert.Equal("2", TextOf("Targets"));
		Assert.Equal("Best 2", TextOf("Best"));
		Assert.NotNull(Go("NewBest"));
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode));

		Go("PlayerTank0").GetComponent<Tank>().HP = 0;
		// 2.2 s goes past the delay before the Failed dialogue, which then shows the kill total
		// and the best score.
		Run(2.2f);
		Assert.Equal("Total Killed : 2", TextOf("Total"));
		Assert.Equal("Best Score   : 2", TextOf("BestScore"));
	}

	[Fact]
	public void PauseResumeRestartNextAndHome()
	{
		var ui = Round("StoryMode", 1);
		ui.OK();
		Assert.Contains("ShowChartBoost", Log(ui.GamePaused));
		Assert.NotNull(Go("Paused"));
		Assert.Equal(0, Time.timeScale);
		ui.Resume();
		Assert.Null(Go("Paused"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("RateUs", Log(ui.RateUs));

		ui.Restart();
		Run(0.04f);
		Assert.NotSame(ui, Get<GameUIController>());
		Assert.NotNull(Go("Objective"));
		Get<GameUIController>().Next();
		Run(0.04f);
		Assert.NotNull(Go("Level2"));
		// Next from level 9 goes back to the menu instead of a tenth level and restarts time.
		Constants.level = 9;
		Get<GameUIController>().Next();
		Host.Frame(0.02f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);

		ui = Round("StoryMode", 1);
		ui.GamePaused();
		ui.Home();
		Host.Frame(0.02f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CrosshairsTurnRedOnEnemies()
	{
		// Level 1 puts the player at the origin, facing +z toward Level1Tank1 at z 30, as the
		// camera does. A 90 degree turn faces +x, where only the untagged Level1Wall lies; a
		// further 90 faces -z, where nothing lies. After the player's tank is destroyed and turned
		// back to +z, only the camera's crosshair is expected to turn red again.
		Round("StoryMode", 1).OK();
		Host.Frame(0.02f);
		Assert.Equal(Color.red, ColorOf("CrossHair"));
		Assert.Equal(Color.red, ColorOf("CameraCrossHair"));
		Turn("PlayerTank0", 90);
		Turn("Main Camera", 90);
		Host.Frame(0.02f);
		Assert.Equal(Color.green, ColorOf("CrossHair"));
		Assert.Equal(Color.white, ColorOf("CameraCrossHair"));
		Turn("PlayerTank0", 90);
		Turn("Main Camera", 90);
		Host.Frame(0.02f);
		Assert.Equal(Color.green, ColorOf("CrossHair"));
		Assert.Equal(Color.white, ColorOf("CameraCrossHair"));

		Go("PlayerTank0").GetComponent<Tank>().HP = 0;
		Run(0.04f);
		Turn("PlayerTank0", 180);
		Turn("Main Camera", 180);
		Host.Frame(0.02f);
		Assert.Equal(Color.green, ColorOf("CrossHair"));
		Assert.Equal(Color.red, ColorOf("CameraCrossHair"));
	}

	[Fact]
	public void HealthBarsFollowHP()
	{
		Round("StoryMode", 1).OK();
		// Each bar's maxValue is expected to keep the target's starting HP (50, 200 and 100) while
		// its value follows the current HP.
		Go("Level1Tank1").GetComponent<Tank>().HP = 30;
		Go("Level1Factory").GetComponent<Warfactory>().HP = 150;
		Go("PlayerTank0").GetComponent<Tank>().HP = 60;
		Host.Frame(0.02f);
		Assert.Equal((30, 50), (Bar("Level1Tank1").value, Bar("Level1Tank1").maxValue));
		Assert.Equal((150, 200), (Bar("Level1Factory").value, Bar("Level1Factory").maxValue));
		Assert.Equal((60, 100), (Go("PlayerHealth").GetComponent<Slider>().value, Go("PlayerHealth").GetComponent<Slider>().maxValue));
	}

	[Fact]
	public void SoundGoesOffAndOn()
	{
		var ui = Round("StoryMode", 1);
		// Muting is expected on every active AudioSource, and the camera's AudioListener is turned
		// off with it.
		ui.allSoundOff();
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.True(source.mute));
		Assert.False(Go("Main Camera").GetComponent<AudioListener>().enabled);
		ui.allSoundOn();
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.False(source.mute));
		Assert.True(Go("Main Camera").GetComponent<AudioListener>().enabled);
	}

	[Fact]
	public void FpsDisplayShowsTheFrameTime()
	{
		// At 0.02 s a frame the display is expected to read 20.0 ms and 50 fps.
		Round("StoryMode", 1).OK();
		Run(3);
		Assert.Equal("20.0 ms (50 fps)", TextOf("FPS"));
	}

	[Fact]
	public void DisplayTankTurnsWithTime()
	{
		Open("Menu");
		var tank = Go("Tank0").transform;
		Run(0.5f);
		var turned = tank.TransformDirection(Vector3.forward);
		// 30 degrees a second for the 0.52 s since the scene started.
		Assert.Equal(MathF.Sin(0.52f * 30 * MathF.PI / 180), turned.x, 3);
		// With timeScale 0, Host.Frame gives a deltaTime of 0, so the tank must not turn any
		// further.
		Time.timeScale = 0;
		Run(0.5f);
		Assert.Equal(turned, tank.TransformDirection(Vector3.forward));
	}
}
