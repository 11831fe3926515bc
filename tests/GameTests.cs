using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests() => Host.Reset();

	[Fact]
	public void ModeSelectionShowsTheBestSurvivalScore()
	{
		Host.Register("Menu", () =>
		{
			var panel = new GameObject("Modes");
			panel.AddComponent<ModeSelection>().bestScoreSurvivalModeText = panel.AddComponent<Text>();
		});
		Host.Load("Menu");
		Host.Frame(0.02f);
		Assert.Equal("Best : 0", Object.FindObjectOfType<Text>().text);
	}
}
