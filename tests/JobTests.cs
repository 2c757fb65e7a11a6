using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests() => Program.Start();

	static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static bool Drew(string text) => Host.drawn.Any(d => d.text == text);

	[Fact]
	public void QuickRaceCountsDownThenStartsTheCarsAndTheRaceTimer()
	{
		Do("click 300 125", "wait 0.04");
		Assert.True(MenuController.isRace);
		Assert.Equal("CompleteScene", Host.scenes[Application.loadedLevel].name);
		Assert.False(Drew("QUICK RACE"));
		var text = Get<GUIText>("CountDownText");
		foreach (var shown in new[] { "3", "2", "1", "GOOO!!" })
		{
			Assert.Equal(shown, text.text);
			Assert.False(Get<Car>("Car").enabled || Get<AICar>("AICar").enabled || Get<AICar>("AICar2").enabled || Get<TimerForRace>("Race").enabled);
			Do("wait 1");
		}
		Assert.False(text.enabled);
		Assert.True(Get<Car>("Car").enabled && Get<AICar>("AICar").enabled && Get<AICar>("AICar2").enabled && Get<TimerForRace>("Race").enabled);
		Assert.False(Get<Timer>("Race").enabled);
	}

	[Fact]
	public void AgainstTimeStartsTheTimerAndRemovesTheAICars()
	{
		Do("click 300 205", "wait 4.1");
		Assert.False(MenuController.isRace);
		Assert.Null(GameObject.Find("AICar"));
		Assert.Null(GameObject.Find("AICar2"));
		Assert.True(Get<Timer>("Race").enabled && Get<Car>("Car").enabled);
		Assert.False(Get<TimerForRace>("Race").enabled);
	}
}
