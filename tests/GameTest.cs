using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the player stand-in starts it: a fresh game, the menu object, the levels.
public abstract class GameTest : IDisposable
{
	protected GameTest() { Player.Start(); }

	/// <summary>
	/// Fails a test whose loop logged an exception, even when every assert passed.
	/// </summary>
	public void Dispose() { Assert.DoesNotContain(PlayerLoop.log, line => line.StartsWith("Exception")); }

	protected static GameObject Menu { get { return GameObject.Find("menu"); } }
	protected static T Get<T>() where T : Component { return Menu.GetComponent<T>(); }
	protected static bool Shown(string text) { return GUI.shown.Any(c => c.text == text); }
	/// <summary>
	/// nth picks among clickable controls with the same text; none shown throws.
	/// </summary>
	protected static void Click(string text, int nth = 0) { Player.Click(GUI.shown.Where(c => c.clickable && c.text == text).ElementAt(nth)); }
	protected static GameObject PlayerCar { get { return GameObject.Find("CarManagerName").GetComponent<CarManager>().currentCar; } }

	// Arcade from the main menu, with the player's name on the first visit: 900 $ and league 1.
	protected static void EnterArcade(string name = "Ann")
	{
		Click("Arcade");
		PlayerLoop.Run(1.1f);
		if (Shown("done_0"))
		{
			GUI.Type(name);
			PlayerLoop.Frame();
			Click("done_0");
		}
	}

	// The first level from the arcade grid, the free first car and its race.
	protected static void StartArcadeRace()
	{
		EnterArcade();
		Click("RaceWinter20");
		// Buys only when offered, so this works whether or not the car is owned.
		if (Shown("Buy \n\n 1500 $")) Click("Buy \n\n 1500 $");
		Click("race_0");
	}

	protected static void DriveLaps(int laps, string car = null)
	{
		for (int lap = 0; lap < laps; lap++)
		{
			// A lap is the three checkpoints in order, then Finish; a null car drives the
			// player's.
			for (int i = 0; i < 3; i++) Player.Enter("Checkpoint" + i, car);
			Player.Enter("Finish", car);
		}
	}

	// Waits for the lights, finishes the race's laps and touches Next.
	protected static void WinRace()
	{
		PlayerLoop.Run(5);
		DriveLaps(Get<GeneralManager>().arcadeData.levels[Get<ArcadeData>().racingLevel].laps);
		PlayerLoop.Frame();
		Player.Touch(90, 88, 0, 0.1f);
	}
}
