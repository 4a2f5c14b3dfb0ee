// The engine's player stand-in: builds the scenes that the missing scene files would hold, runs the
// frames and takes typed commands on standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	const string Usage = "commands: tap X Y | down ID X Y | move ID X Y | up ID X Y | wait N | key escape | enter TRIGGER OBJECT | exit TRIGGER OBJECT | hit OBJECT OTHER | screen | quit";

	public static void Main(string[] args)
	{
		Engine.echo = true;
		Setup(Setting(args, "--data", "RP_DATA", "playerdata"), Setting(args, "--server", "RP_SERVER", "stubs/gameserver"),
			Setting(args, "--screen", "RP_SCREEN", "1280x800"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	static string Setting(string[] args, string flag, string variable, string fallback)
	{
		int index = Array.IndexOf(args, flag);
		if (0 <= index && index + 1 < args.Length)
			return args[index + 1];
		return Environment.GetEnvironmentVariable(variable) ?? fallback;
	}

	// An empty server folder stands for no network.
	public static void Setup(string data, string server, string screen)
	{
		Directory.CreateDirectory(data);
		Engine.dataPath = Path.GetFullPath(data);
		Engine.serverPath = server.Length == 0 ? null : Path.GetFullPath(server);
		string[] size = screen.Split('x');
		Screen.width = int.Parse(size[0]);
		Screen.height = int.Parse(size[1]);

		// Scenes are built by code here, whereas Unity loads them from the scene files in the
		// build.
		Engine.scenes["select_level"] = BuildMenu;
		for (int stage = 1; stage <= 30; stage++)
			Engine.scenes["stage" + stage] = BuildStage;
		Engine.Load("select_level");
		Engine.Frame();
	}

	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		int numbers = n.TakeWhile(f => !float.IsNaN(f)).Count();
		switch (w[0])
		{
		case "tap":
			if (numbers < 2)
				break;
			Finger(0, n[0], n[1], TouchPhase.Began);
			Finger(0, n[0], n[1], TouchPhase.Ended);
			return;
		case "down":
		case "move":
		case "up":
			if (numbers < 3)
				break;
			Finger((int)n[0], n[1], n[2], w[0] == "down" ? TouchPhase.Began : w[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended);
			return;
		case "wait":
			if (numbers < 1)
				break;
			for (int i = 0; i < n[0] && !Engine.quit; i++)
				Engine.Frame();
			return;
		case "key":
			if (w.Length < 2 || w[1] != "escape")
				break;
			Input.SetKey(KeyCode.Escape);
			Engine.Frame();
			return;
		case "enter":
		case "exit":
		case "hit":
			if (w.Length < 3)
				break;
			GameObject a = GameObject.Find(w[1]), b = GameObject.Find(w[2]);
			if (a == null || b == null)
			{
				Console.WriteLine("error: no object named " + (a == null ? w[1] : w[2]));
				return;
			}
			if (w[0] == "hit")
				Engine.Collide(a, b);
			else
				Engine.Trigger(a, b, w[0] == "enter");
			Engine.Frame();
			return;
		case "screen":
			Console.WriteLine("scene " + Application.loadedLevelName + ", drawn:");
			foreach (string d in Engine.drawn)
				Console.WriteLine("  " + d);
			Console.WriteLine("objects:");
			foreach (GameObject o in Engine.objects)
				Console.WriteLine("  " + o.name + " at " + o.transform.position + " facing " + o.transform.eulerAngles.y.ToString("F1"));
			return;
		case "quit":
			Engine.quit = true;
			return;
		default:
			Console.WriteLine("error: unknown command " + w[0] + "; " + Usage);
			return;
		}
		Console.WriteLine("error: missing or wrong values for " + w[0] + "; " + Usage);
	}

	static void Finger(int id, float x, float y, TouchPhase phase)
	{
		Input.SetTouch(id, x, y, phase);
		Engine.Frame();
	}

	static GameObject BuildCommon(MainGUI.GUIMode mode)
	{
		GameObject game = new GameObject("GameController");
		game.AddComponent<AudioSource>();
		game.AddComponent<GameController>();
		game.AddComponent<MainGUI>().guiMode = mode;
		game.AddComponent<GUIOption>();
		game.AddComponent<SoundController>();
		return game;
	}

	static void BuildMenu()
	{
		GameObject game = BuildCommon(MainGUI.GUIMode.MAIN_MENU);
		game.AddComponent<GUIMenu>();
		game.AddComponent<AssetBundleManager>();
	}

	static void BuildStage()
	{
		GameObject game = BuildCommon(MainGUI.GUIMode.NORMAL);
		game.AddComponent<GUIGame>();

		GameObject car = new GameObject("DorvotroCar");
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.drag = 1;
		car.AddComponent<Car>();
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = new GameObject("Wheel" + i);
			wheel.tag = "Player";
			wheel.AddComponent<Collider>();
			wheel.transform.parent = car.transform;
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f);
		}
		GameObject target = new GameObject("targetCar");
		target.transform.parent = car.transform;
		target.transform.localPosition = new Vector3(0, 1, 0);

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>().target = car.transform;

		GameObject zone = new GameObject("ParkingZone");
		zone.transform.position = new Vector3(0, 0, 30);
		zone.AddComponent<Collider>().isTrigger = true;
		zone.AddComponent<ParkingZoneTrigger>();

		GameObject booster = new GameObject("Booster");
		booster.transform.position = new Vector3(0, 0, 15);
		booster.AddComponent<Collider>().isTrigger = true;
		booster.AddComponent<Renderer>();
		booster.AddComponent<ObjectBooster>();
	}
}
