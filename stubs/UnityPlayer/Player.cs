// Stand-in for Unity's player: starts the game's first level, runs the frames and passes on a person's input,
// typed as commands (one a line, from standard input). Physics is not simulated: `enter` moves a car.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	public const string firstLevel = "VelnefenTest2";
	private static int logPrinted;

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		string prefs = "PlayerPrefs.txt";
		int width = 800, height = 480;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
		}
		Start(prefs, width, height);
		Console.WriteLine("Commands: click N, type TEXT, key NAME SECONDS, touch X Y SECONDS, drag X Y DY, tilt X SECONDS, wait SECONDS, enter OBJECT [CAR], quit");
		Print();
		string line;
		// Unlike Unity's player, game time stands still between lines: frames run only inside
		// Command and the tenth of a second in Start, so time passes only through wait, key, tilt,
		// touch, click, type and enter.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0) continue;
			try { Command(line.Trim()); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException) { Console.WriteLine("? " + line); continue; }
			Print();
		}
		PlayerLoop.Quit();
	}

	public static void Start(string prefs = null, int width = 800, int height = 480)
	{
		Levels.Register();
		logPrinted = 0;
		PlayerLoop.Start(firstLevel, prefs, width, height);
		PlayerLoop.Run(0.1f);
	}

	public static void Command(string line)
	{
		string[] w = line.Split(' ');
		float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
		switch (w[0])
		{
			case "click":
				Click(GUI.shown.Where(c => c.clickable).ElementAt(int.Parse(w[1]) - 1));
				break;
			case "type":
				GUI.Type(line.Substring(5));
				PlayerLoop.Run(0.04f);
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(w[1]);
				Input.keys.Add(key);
				PlayerLoop.Run(F(2));
				Input.keys.Remove(key);
				break;
			case "touch":
				Touch(F(1), F(2), 0, F(3));
				break;
			case "drag":
				Touch(F(1), F(2), F(3), 0.2f);
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(1), 0, 0);
				PlayerLoop.Run(F(2));
				Input.acceleration = Vector3.zero;
				break;
			case "wait":
				PlayerLoop.Run(F(1));
				break;
			case "enter":
				Enter(w[1], w.Length > 2 ? w[2] : null);
				break;
			default:
				throw new FormatException();
		}
	}

	// A tap on the control's centre: a click for the GUI and a touch for the scripts that read touches.
	public static void Click(GUIControl control)
	{
		Vector2 centre = new Vector2(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
		GUI.Click(centre);
		Touch(centre.x * 100 / Screen.width, 100 - centre.y * 100 / Screen.height, 0, 0.04f);
	}

	// A finger at x%, y% of the screen from the bottom left, moving dy% up over the time it is held.
	public static void Touch(float x, float y, float dy, float seconds)
	{
		int frames = Math.Max(2, Mathf.RoundToInt(seconds / PlayerLoop.frameTime));
		Vector2 delta = new Vector2(0, dy * Screen.height / 100 / (frames - 1));
		for (int i = 0; i < frames; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : dy != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
			Vector2 position = new Vector2(x * Screen.width / 100, y * Screen.height / 100 + delta.y * i);
			Input.touches = new[] { new UnityEngine.Touch { position = position, deltaPosition = i == 0 ? Vector2.zero : delta, deltaTime = PlayerLoop.frameTime, phase = phase } };
			PlayerLoop.Frame();
		}
		Input.touches = new UnityEngine.Touch[0];
		PlayerLoop.Frame();
	}

	// The car (the player's unless named) reaches the object: it is moved there and both get OnTriggerEnter.
	public static void Enter(string objectName, string carName = null)
	{
		GameObject target = GameObject.Find(objectName);
		GameObject car = carName == null ? GameObject.Find("CarManagerName").GetComponent<CarManager>().currentCar
			: GameObject.Find(carName) ?? GameObject.Find("inRaceCar" + carName);
		car.transform.position = target.transform.position;
		target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		car.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
		PlayerLoop.Run(0.04f);
	}

	private static string Where(Rect r)
	{
		return string.Format("({0:0},{1:0} {2:0}x{3:0})", r.x * 100 / Screen.width, r.y * 100 / Screen.height, r.width * 100 / Screen.width, r.height * 100 / Screen.height);
	}

	public static void Print()
	{
		Console.WriteLine("== " + Application.loadedLevelName + " at " + Time.timeSinceLevelLoad.ToString("0.00") + " s (positions in % of the screen from the top left)");
		int n = 0;
		foreach (GUIControl c in GUI.shown.Where(c => c.clickable))
			Console.WriteLine("  " + ++n + ". " + c.text.Replace('\n', ' ') + " " + Where(c.rect));
		foreach (GUIControl c in GUI.shown.Where(c => !c.clickable))
			Console.WriteLine("  " + c.kind + ": " + c.text + " " + Where(c.rect));
		foreach (string line in PlayerLoop.log.Skip(logPrinted))
			Console.WriteLine("  log: " + line);
		logPrinted = PlayerLoop.log.Count;
	}
}
