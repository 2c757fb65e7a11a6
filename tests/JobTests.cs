/*
 * xUnit tests that play the game through Program.Command strings, just as the console would, and
 * then check Host's shared state: the last GUI pass, the log, scene objects and PlayerPrefs. Each
 * test starts from a fresh menu, and the tests run one at a time because they all share Host's
 * static state. Clicks and keys only act in a following frame, so almost every command is followed
 * by a wait. The helpers look up components by object name and read what was drawn or is playing.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test begins with the menu loaded and
	/// the prefs and log cleared.
	/// </summary>
	public JobTests() => Program.Start();

	static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static bool Drew(string text) => Host.drawn.Any(d => d.text == text);
	static string[] Buttons() => Host.drawn.Where(d => d.kind == "Button").Select(d => d.text).ToArray();
	/// <summary>
	/// Single throws InvalidOperationException when no source with that clip is playing; the tests
	/// use this to assert silence.
	/// </summary>
	static AudioSource Playing(string clip) => GameObject.Find("Car").GetComponents<AudioSource>().Single(s => s.clip.name == clip && s.isPlaying);

	[Fact]
	public void MenuLabelsFollowTheSystemLanguage()
	{
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			// German is not in the stub's SystemLanguage enum, so it reads as Unknown and the
			// English label is expected.
			foreach (var (name, label) in new[] { ("tr-TR", "HEMEN YARIŞ"), ("es-ES", "CARRERA RÁPIDA"), ("fr-FR", "COURSE RAPIDE"), ("ru-RU", "БЫСТРАЯ ГОНКА"), ("de-DE", "QUICK RACE") })
			{
				CultureInfo.CurrentUICulture = new CultureInfo(name);
				Program.Start();
				// Program.Start has already run one frame, so drawn[0] is the first thing the menu
				// drew in that pass.
				Assert.Equal(label, Host.drawn[0].text);
			}
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}

	[Fact]
	public void QuickRaceCountsDownThenStartsTheCarsAndTheRaceTimer()
	{
		// The click is handled in the next frame, where the menu calls LoadLevel; the frame after
		// that builds CompleteScene. That is why the wait is two frames.
		Do("click 300 125", "wait 0.04");
		Assert.True(MenuController.isRace);
		Assert.Equal("CompleteScene", Host.scenes[Application.loadedLevel].name);
		Assert.False(Drew("QUICK RACE"));
		var text = Get<GUIText>("CountDownText");
		foreach (var shown in new[] { "3", "2", "1", "GOOO!!" })
		{
			Assert.Equal(shown, text.text);
			// Before Go, neither the player car nor the AI cars nor the race timer may be running.
			Assert.False(Get<Car>("Car").enabled || Get<AICar>("AICar").enabled || Get<AICar>("AICar2").enabled || Get<TimerForRace>("Race").enabled);
			Do("wait 1");
		}
		Assert.False(text.enabled);
		Assert.True(Get<Car>("Car").enabled && Get<AICar>("AICar").enabled && Get<AICar>("AICar2").enabled && Get<TimerForRace>("Race").enabled);
		// The against-time Timer stays off in a quick race.
		Assert.False(Get<Timer>("Race").enabled);
	}

	[Fact]
	public void AgainstTimeStartsTheTimerAndRemovesTheAICars()
	{
		// 4.1 seconds covers the countdown, so by now the mode's scripts have been switched on and
		// the AI cars removed.
		Do("click 300 205", "wait 4.1");
		Assert.False(MenuController.isRace);
		Assert.Null(GameObject.Find("AICar"));
		Assert.Null(GameObject.Find("AICar2"));
		Assert.True(Get<Timer>("Race").enabled && Get<Car>("Car").enabled);
		Assert.False(Get<TimerForRace>("Race").enabled);
	}

	[Fact]
	public void ExitQuitsAndTheShareButtonsOpenTheStoreLink()
	{
		Do("click 1800 450", "wait 0.02");
		// Everything after "OpenURL " in the last log line is the store link, which the other
		// share buttons must embed.
		var store = Host.log.Last().Substring("OpenURL ".Length);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", store);
		Do("click 1800 350", "wait 0.02");
		Assert.Equal("OpenURL https://www.facebook.com/sharer/sharer.php?u=" + store, Host.log.Last());
		Do("click 1800 250", "wait 0.02");
		Assert.Equal("OpenURL http://twitter.com/home?status=" + store, Host.log.Last());
		Assert.False(Host.quit);
		Do("click 300 285", "wait 0.02");
		Assert.True(Host.quit);
	}

	[Fact]
	public void TheKeptMenuDrawsTheLoadingTextureWhileTheLevelLoads()
	{
		Do("click 300 125", "wait 0.04");
		// In the frame that builds the scene, isLoadingLevel is still true, so the kept menu draws
		// only the loading texture; one frame later it draws nothing.
		Assert.Equal(new Drawn("DrawTexture", new Rect(300, 300, 1320, 480), "loading"), Host.drawn.Single());
		Do("wait 0.02");
		Assert.Empty(Host.drawn);
		// Escape returns to the menu, and a second quick race shows the loading texture again.
		Do("wait 5", "key Escape", "wait 0.1", "click 300 125", "wait 0.04");
		Assert.Single(Host.drawn);
	}

	[Fact]
	public void MenuMusicLoopsAtVolume04()
	{
		var music = Get<AudioSource>("Music");
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(("menu music", 0.4f), (music.clip.name, music.volume));
	}

	[Fact]
	public void TheCarAnswersThrottleAndSteeringOnlyAfterGo()
	{
		// The axes are set before the race starts. Four seconds from the click are not quite four
		// seconds of countdown, because the first frames go to the click and the load, so the
		// wheels still read zero.
		Do("axis Vertical 1", "axis Horizontal -0.5", "click 300 125", "wait 4");
		var car = Get<Car>("Car");
		Assert.Equal((0f, 0f), (car.rearLeftWheel.motorTorque, car.frontLeftWheel.steerAngle));
		Do("wait 0.1");
		// With Vertical 1 and Horizontal -0.5, the torque is 1 * 100 and the steer angle is -0.5 *
		// 30 = -15.
		Assert.Equal((car.maxMotorTorque, -car.maxSteerAngle / 2), (car.rearRightWheel.motorTorque, car.frontRightWheel.steerAngle));
	}

	[Fact]
	public void ACrashWithAContactPlaysTheCrashSoundAtItsIntensity()
	{
		Do("click 300 125", "wait 0.1");
		// A collision with no contacts must play nothing.
		Host.Send(GameObject.Find("Car"), "OnCollisionEnter", new Collision { relativeVelocity = new Vector3(5, 0, 0), contacts = new ContactPoint[0] });
		Assert.Throws<System.InvalidOperationException>(() => Playing("crash"));
		Do("crash Car 5 0 0 0.5 0.8660254 0");
		// Velocity (5, 0, 0) against the normal (0.5, 0.8660254, 0) is expected to give volume
		// 0.66, to four decimals.
		Assert.Equal(0.66f, Playing("crash").volume, 4);
	}

	[Fact]
	public void TheLimiterRaisesDragWithSquaredSpeedAndCapsTheSpeed()
	{
		Do("click 300 125", "wait 0.1");
		var body = Get<Rigidbody>("Car");
		// Below speed 10 the drag stays at 0.05. At 15 it is expected to be 0.05 + 0.95 * (15² -
		// 10²) / (20² - 10²) = 0.05 + 0.95 * 125 / 300. At 40 the drag is 1 and the speed is cut
		// to 30.
		foreach (var (velocity, drag, capped) in new[] { ("5 0 0", 0.05f, 5f), ("0 15 0", 0.05f + 0.95f * 125 / 300, 15f), ("0 0 40", 1f, 30f) })
		{
			Do("velocity Car " + velocity, "wait 0.02");
			Assert.Equal(drag, body.drag, 4);
			Assert.Equal(capped, body.velocity.magnitude, 4);
		}
	}

	[Fact]
	public void TheTunnelTriggerFadesTheTunnelSoundInAndOutAndMarksTheTunnelPassed()
	{
		// With a fade time of 1 second, each 0.02-second frame adds 0.02 to the volume, so after
		// 25 frames it is near 0.5.
		Do("click 300 125", "wait 0.1", "trigger TunnelSoundTrigger enter", "wait 0.5");
		Assert.Equal(0.5f, Playing("tunnel").volume, 0.03f);
		Assert.True(Playing("tunnel").loop && Get<SoundToggler>("TunnelSoundTrigger").isTunnelEntered);
		Do("wait 0.5", "trigger TunnelSoundTrigger exit", "wait 0.5");
		Assert.Equal(0.5f, Playing("tunnel").volume, 0.03f);
		// By now the fade-out has reached 0 and stopped the source, yet the trigger still counts
		// the tunnel as entered.
		Do("wait 0.6");
		Assert.Throws<System.InvalidOperationException>(() => Playing("tunnel"));
		Assert.True(Get<SoundToggler>("TunnelSoundTrigger").isTunnelEntered);
	}

	[Fact]
	public void AgainstTimeTimesTheGroundedRunToTheFinishAfterTheTunnelAndKeepsTheBestTimeAndName()
	{
		Do("click 300 205", "wait 5");
		var timer = Get<Timer>("Race");
		var time = timer.pastTime;
		// Lifting all the car's wheels must freeze the timer.
		Do("ground Car none", "wait 1");
		Assert.Equal(time, timer.pastTime);
		// Grounded on Finish before the tunnel, the clock keeps running and the race does not end.
		Do("ground Car Finish", "wait 1");
		Assert.Equal(time + 1, timer.pastTime, 3);
		Assert.False(Timer.isFinished);
		Do("trigger TunnelSoundTrigger enter", "wait 0.02");
		Assert.True(Timer.isFinished);
		time = timer.pastTime;
		Assert.Matches(@"^Time: \d+\.\d\d?$", Get<GUIText>("TimeText").text);
		Assert.True(Drew("NEW RECORD!") && Drew("Enter Your Name:"));
		// Thirty-one characters are typed, but only the first 25 are expected to be saved as the
		// name.
		Do("type Abcdefghijklmnopqrstuvwxyz0123", "key Return", "wait 0.1");
		Assert.DoesNotContain(Host.drawn, d => d.kind == "TextField");
		// The click points here and at 365 below select the buttons that lead to the end menu, and
		// 265 picks TO MENU.
		Do("click 250 435", "wait 0.04");
		Assert.Equal(new[] { "TO MENU", "PLAY AGAIN", "EXIT" }, Buttons());
		Assert.Equal((time, "Abcdefghijklmnopqrstuvwxy"), (PlayerPrefs.GetFloat("BestTime001"), PlayerPrefs.GetString("PlayerName")));
		Do("click 400 265", "wait 0.04");
		Assert.True(Drew("QUICK RACE"));
	}

	[Fact]
	public void ASlowerRunSaysCongratulationAndShowsTheBest()
	{
		// The second run waits 6 seconds before finishing, against 5 in the first, so it is slower
		// than the stored best.
		Do("click 300 205", "wait 5", "trigger TunnelSoundTrigger enter", "ground Car Finish", "wait 0.02", "type Bob", "wait 0.02", "click 250 435", "wait 0.02", "click 400 355", "wait 6", "trigger TunnelSoundTrigger enter", "ground Car Finish", "wait 0.02");
		var best = PlayerPrefs.GetFloat("BestTime001");
		Assert.True(Get<Timer>("Race").pastTime > best);
		Assert.True(Drew("Congratulation"));
		Assert.False(Drew("NEW RECORD!"));
		Assert.Equal("Best Score: " + best + "\nName: Bob", Get<GUIText>("HighScoreText").text);
		Do("key Escape", "wait 0.04");
		Assert.Equal("menu", Host.scenes[Application.loadedLevel].name);
	}

	[Fact]
	public void QuickRaceRanksThePlayerAgainstTheAICars()
	{
		// Each AI car grounded on Finish before the player counts as one car ahead.
		foreach (var (aiCarsAhead, label) in new[] { (0, "YOU WON!"), (1, "YOU'RE 2nd!"), (2, "YOU LOST") })
		{
			Program.Start();
			Do("click 300 125", "wait 5", "trigger TunnelSoundTrigger enter");
			foreach (var ai in new[] { "AICar", "AICar2" }.Take(aiCarsAhead))
				Do("ground " + ai + " Finish", "wait 0.1");
			Do("ground Car Finish", "wait 0.02");
			Assert.True(Drew(label), label);
		}
	}

	[Fact]
	public void QuickRaceStopsTheAICarsAtThePlayersFinishAndOffersTheMenu()
	{
		Do("click 300 125", "wait 5", "trigger TunnelSoundTrigger enter", "ground Car Finish", "wait 0.02");
		var position = GameObject.Find("AICar").transform.position;
		Do("wait 1");
		// Once the player has finished, the AI car must not move any further.
		Assert.Equal(position, GameObject.Find("AICar").transform.position);
		Do("click 250 365", "wait 0.04");
		Assert.Equal(new[] { "TO MENU", "PLAY AGAIN", "EXIT" }, Buttons());
		Do("click 400 265", "wait 0.04");
		Assert.True(Drew("QUICK RACE"));
		Do("click 300 125", "wait 5", "key Escape", "wait 0.04");
		Assert.Equal("menu", Host.scenes[Application.loadedLevel].name);
	}

	[Fact]
	public void TheAICarsFollowTheWaypointLoop()
	{
		Do("click 300 125", "wait 4.1");
		var waypoints = Host.objects.Select(g => g.GetComponent<Waypoint>()).Where(w => w).ToArray();
		var car = GameObject.Find("AICar").transform;
		var passed = new System.Collections.Generic.List<string>();
		// A waypoint is recorded when the car comes within 6 units of it, and only if it differs
		// from the last one recorded, so waiting near a waypoint is not counted twice.
		for (int frame = 0; frame < 2000; frame++, Host.Frame())
			foreach (var waypoint in waypoints.Where(w => Vector3.Distance(w.transform.position, car.position) < 6 && passed.LastOrDefault() != w.name))
				passed.Add(waypoint.name);
		Assert.Equal(new[] { "Waypoint1", "Waypoint2", "Waypoint3", "Waypoint4", "Waypoint1" }, passed.Take(5));
	}

	[Fact]
	public void AnUnlinkedWaypointWarnsAndTheGizmosDrawEachWaypointAndItsLink()
	{
		Do("click 300 125", "wait 0.04");
		// A waypoint added with no next must log the warning under its own name.
		new GameObject("Loose").AddComponent<Waypoint>();
		Assert.Equal("This waypoint is not connected,you need to set the next waypoint! (Loose)", Host.log.Last());
		Do("gizmos");
		// Five cubes are expected, one per waypoint including Loose, and four lines, one per
		// linked waypoint.
		Assert.Equal(5, Host.log.Count(l => l.StartsWith("DrawCube")));
		Assert.Equal(4, Host.log.Count(l => l.StartsWith("DrawLine")));
	}
}
