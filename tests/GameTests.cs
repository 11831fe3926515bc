using System;
using System.IO;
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

	static void Open(string scene)
	{
		Host.Load(scene);
		Host.Frame(0.02f);
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Host.Frame(0.02f);
	}

	static void Story(int level)
	{
		Constants.levelMode = "StoryMode";
		Constants.level = level;
		Constants.selectedRobots = 0;
		Open("GamePlay");
	}

	static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	static GameObject Go(string name) => GameObject.Find(name);
	static string TextOf(string name) => Go(name).GetComponent<Text>().text;
	static int Coins => PlayerPrefs.GetInt(Constants.totalCoins);
	static void Kill(string name) => Go(name).GetComponent<Tank>().HP = 0;

	[Fact]
	public void ModeSelectionShowsTheBestSurvivalScore()
	{
		Open("Menu");
		Assert.Equal("Best : 0", TextOf("Best"));
	}

	[Fact]
	public void DestroyingEveryTargetCompletesTheLevelOnce()
	{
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
		Assert.InRange(Coins, 2 * 2000, 2 * 2999);
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.LastLevelUnLock));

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
}
