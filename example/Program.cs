// The console host: builds the two scenes in code and turns typed commands into input and physics events.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Shows the menu first, then hands each line of standard input to Command. It stops at end of
	/// input, or once Application.Quit has set Host.quit; quit is checked before the next read, so
	/// input after "Quit" is never read.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Clears the engine and loads the menu.</summary>
	public static void Start() => Host.Start(("menu", Menu), ("CompleteScene", CompleteScene));

	/// <summary>
	/// The first word picks the action, and the remaining words are its arguments; the tests drive
	/// the game through this same entry point.
	/// </summary>
	public static void Command(string line)
	{
		// Splitting with RemoveEmptyEntries means repeated spaces don't create empty words, so
		// "click  300 125" still gives three words; a blank or all-space line returns at once.
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		// Numbers are parsed with the invariant culture, so "0.5" means one half even when the
		// current culture uses a decimal comma.
		float F(int i) => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
		// Reads three words in a row as x, y, z: for "crash Car 5 0 0 0.5 0.8660254 0", V(2) gives
		// (5, 0, 0) and V(5) gives (0.5, 0.8660254, 0).
		Vector3 V(int i) => new(F(i), F(i + 1), F(i + 2));
		// The second word names the object that ground, trigger, crash and velocity act on; the
		// other commands ignore target.
		var target = a.Length > 1 ? GameObject.Find(a[1]) : null;
		switch (a[0])
		{
			// Host.Run turns the seconds into frames of Time.deltaTime each.
			case "wait": Host.Run(F(1)); break;
			// The click is only stored here; the next GUI pass hands it to the first Button whose
			// rectangle holds it.
			case "click": Host.Click(F(1), F(2)); break;
			// The word must be a KeyCode member name such as Return or Escape, or Enum.Parse
			// throws.
			case "key": Host.Press(Enum.Parse<KeyCode>(a[1])); break;
			// The words after "type" are joined back with single spaces, so the rest of the line
			// becomes the typed text.
			case "type": Host.Type(string.Join(" ", a.Skip(1))); break;
			case "axis": Host.axes[a[1]] = F(2); break;
			// Sets every wheel on the target to rest on the collider of the named object, or on
			// nothing when the name is "none", which leaves the car in the air.
			case "ground":
				var ground = a[2] == "none" ? null : GameObject.Find(a[2]).GetComponent<Collider>();
				foreach (var wheel in target.GetComponents<WheelCollider>())
					wheel.ground = ground;
				break;
			// Any third word other than "enter" sends the exit message. The Car's collider is
			// always passed as the thing that touched the trigger.
			case "trigger": Host.Send(target, a[2] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.Find("Car").GetComponent<Collider>()); break;
			// Builds a collision with one contact: relative velocity from words 2 to 4 and the
			// contact normal from words 5 to 7.
			case "crash": Host.Send(target, "OnCollisionEnter", new Collision { relativeVelocity = V(2), contacts = new[] { new ContactPoint { normal = V(5) } } }); break;
			case "velocity": target.GetComponent<Rigidbody>().velocity = V(2); break;
			case "show": Show(); break;
			// Iterates over a copy of the object list, so objects created while the gizmo messages
			// run don't change the list being looped over.
			case "gizmos": Host.objects.ToList().ForEach(g => Host.Send(g, "OnDrawGizmos")); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>
	/// Prints the loaded level's name, then per object: its enabled GUITexts, playing sounds, wheel
	/// states and rigidbody. Last comes what the latest OnGUI pass drew.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("level " + Host.scenes[Application.loadedLevel].name);
		foreach (var g in Host.objects)
		{
			foreach (var text in g.GetComponents<GUIText>().Where(t => t.enabled))
				Console.WriteLine($"{g.name} text: {text.text}");
			foreach (var sound in g.GetComponents<AudioSource>().Where(s => s.isPlaying))
				Console.WriteLine($"{g.name} plays {sound.clip.name}, volume {sound.volume}, loop {sound.loop}");
			var wheels = g.GetComponents<WheelCollider>();
			if (wheels.Length > 0)
				Console.WriteLine($"{g.name} at {g.transform.position}, wheels (torque, steer, ground): "
					+ string.Join("; ", wheels.Select(w => $"{w.motorTorque}, {w.steerAngle}, {(w.ground ? w.ground.name : "none")}")));
			if (g.GetComponent<Rigidbody>() is Rigidbody body)
				Console.WriteLine($"{g.name} velocity {body.velocity}, drag {body.drag}");
		}
		foreach (var d in Host.drawn)
			Console.WriteLine($"{d.kind} {d.rect}: {d.text}");
	}

	/// <summary>
	/// Scene 0, so Start loads it first. The textures and clip only carry names, which the GUI stub
	/// records in place of images.
	/// </summary>
	static void Menu()
	{
		var menu = new GameObject("Menu").AddComponent<MenuController>();
		menu.twitterTexture = new Texture { name = "twitter" };
		menu.facebookTexture = new Texture { name = "facebook" };
		menu.googleTexture = new Texture { name = "google" };
		menu.loadingTexture = new Texture { name = "loading" };
		new GameObject("Music").AddComponent<MenuSound>().BackgroundMusic = new AudioClip { name = "menu music" };
	}

	/// <summary>
	/// Scene 1, reached through Application.LoadLevel with the name "CompleteScene". It builds the
	/// track colliders, the player car, two AI cars, the race scripts, the tunnel trigger and a
	/// closed loop of waypoints.
	/// </summary>
	static void CompleteScene()
	{
		var road = new GameObject("Road").AddComponent<Collider>();
		// Road and Finish are bare colliders that wheels can be grounded on; Finish carries the
		// tag "finish".
		new GameObject("Finish") { tag = "finish" }.AddComponent<Collider>();

		var car = new GameObject("Car");
		var player = car.AddComponent<Car>();
		car.AddComponent<SimpleVelocityLimiter>().Initialize(10, 20, 30, 1);
		car.GetComponent<Rigidbody>().drag = 0.05f;
		// Assigned in the order front-left, front-right, rear-left, rear-right. Car steers the
		// front pair and drives the rear pair, so wheels[2] is a rear wheel.
		var wheels = new[] { car.AddComponent<WheelCollider>(), car.AddComponent<WheelCollider>(), car.AddComponent<WheelCollider>(), car.AddComponent<WheelCollider>() };
		(player.frontLeftWheel, player.frontRightWheel, player.rearLeftWheel, player.rearRightWheel) = (wheels[0], wheels[1], wheels[2], wheels[3]);
		car.AddComponent<CrashController>();
		var sound = car.AddComponent<SoundController>();
		sound.crashClip = new AudioClip { name = "crash" };
		sound.tunnelClip = new AudioClip { name = "tunnel" };

		// Places an AI car on z = -10 at the given x with its speed, and returns its wheel so the
		// race timer and the road grounding can reach it.
		WheelCollider AI(string name, float speed, float x)
		{
			var ai = new GameObject(name);
			ai.transform.position = new Vector3(x, 0, -10);
			ai.AddComponent<AICar>().speed = speed;
			return ai.AddComponent<WheelCollider>();
		}
		var aiWheels = new[] { AI("AICar", 12, -3), AI("AICar2", 10, 3) };

		GUIText Text(string name) => new GameObject(name).AddComponent<GUIText>();
		var race = new GameObject("Race");
		var countDown = race.AddComponent<CountDown>();
		countDown.countMax = 3;
		countDown.guiCountDown = Text("CountDownText");
		var timer = race.AddComponent<Timer>();
		var raceTimer = race.AddComponent<TimerForRace>();
		// Timer and TimerForRace watch the same rear wheel and write to the same two texts; which
		// one runs depends on the chosen mode.
		timer.myWC = raceTimer.myWC = wheels[2];
		timer.guiTime = raceTimer.guiTime = Text("TimeText");
		timer.highScore = raceTimer.highScore = Text("HighScoreText");
		(raceTimer.aiCarWC, raceTimer.aiCar2WC) = (aiWheels[0], aiWheels[1]);

		new GameObject("TunnelSoundTrigger").AddComponent<SoundToggler>().fadeTime = 1;

		// The four corners of a 60 by 100 rectangle, named Waypoint1 to Waypoint4 in order.
		var waypoints = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(60, 0, 100), new Vector3(60, 0, 0) }.Select((position, i) =>
		{
			var waypoint = new GameObject("Waypoint" + (i + 1)).AddComponent<Waypoint>();
			waypoint.transform.position = position;
			return waypoint;
		}).ToArray();
		// The modulo closes the loop: for i = 3, (3 + 1) % 4 is 0, so Waypoint4 leads back to
		// Waypoint1.
		for (int i = 0; i < waypoints.Length; i++)
			waypoints[i].next = waypoints[(i + 1) % waypoints.Length];
		waypoints[0].isStart = true;

		// Every player and AI wheel starts on Road, so the cars begin on the ground.
		foreach (var wheel in wheels.Concat(aiWheels))
			wheel.ground = road;
	}
}
