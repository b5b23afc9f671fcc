using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArcadeTests : GameTest
{
	/// <summary>
	/// Reads and writes the PlayerPrefs key directly, so a test can set a balance without earning
	/// it.
	/// </summary>
	private static int Cash { get { return PlayerPrefs.GetInt("PlayerCash"); } set { PlayerPrefs.SetInt("PlayerCash", value); } }

	[Fact]
	public void CarsAndPartsBoughtAreKeptWhenTheGameStartsAgainAndClearedByTheReset()
	{
		string prefs = Path.GetTempFileName();
		// GetTempFileName creates the file; deleting it makes the first Start find no saved prefs,
		// and the same path then carries the state into the second Start.
		File.Delete(prefs);
		Player.Start(prefs);
		EnterArcade();
		Click("RaceWinter20");
		Click("Buy \n\n 1500 $");
		Click("upgrade_0");
		Click("eng1");
		Assert.True(Get<ArcadeData>().playerHasCar(0));
		Assert.Equal(1, Get<ArcadeData>().playerHasPart(0, 0));
		PlayerLoop.Quit();

		Player.Start(prefs);
		ArcadeData data = Get<ArcadeData>();
		Assert.True(data.playerHasCar(0));
		Assert.False(data.playerHasCar(1));
		Assert.Equal(1, data.playerHasPart(0, 0));
		Assert.Equal(0, data.playerHasPart(0, 1));
		// The name and league come back as well, though no name is typed in the second run.
		Assert.Equal("Ann", Get<LeagueData>().humanPlayerName);
		Assert.Equal(1, Get<LeagueData>().LeagueId);

		EnterArcade();
		// reset_0 only asks; reset confirms, and the ArcadeData fetched before it already shows
		// the cleared values.
		Click("reset_0");
		Click("reset");
		Assert.False(data.playerHasCar(0));
		Assert.Equal(0, data.playerHasPart(0, 0));
		File.Delete(prefs);
	}

	[Fact]
	public void ThePlayerNameIsAskedOnTheFirstArcadeVisitAndDoneGives900AndLeague1()
	{
		Click("Arcade");
		PlayerLoop.Run(1.1f);
		Assert.True(Shown("peyn1"));
		GUI.Type("Ann");
		PlayerLoop.Frame();
		// One frame after typing, the player's car is already named after the player.
		Assert.Equal("inRaceCarAnn", PlayerCar.name);
		Click("done_0");
		Assert.Equal(900, Cash);
		Assert.Equal(1, Get<LeagueData>().LeagueId);
		Assert.Equal("Ann", Get<LeagueData>().standings[0].name);
		Assert.True(Shown("RaceWinter20"));
		Assert.False(Shown("peyn1"));
	}

	[Fact]
	public void TheGridShowsTheStagesAndOnlyAnUnlockedLevelOpensCarSelection()
	{
		EnterArcade();
		var cells = GUI.shown.Where(c => c.kind == "cell").Select(c => c.text).ToList();
		// The first eight cells are four locked ones, then four open levels, each shown as its
		// scene name followed by its points, here all 0: RaceWinter2 with 0 points reads
		// RaceWinter20.
		Assert.Equal(new[] { "race_locked", "race_locked", "race_locked", "race_locked", "RaceWinter20", "RaceWinter3rev0", "RaceWinter1revNight0", "RaceWinter10" }, cells.Take(8));
		Assert.Contains("Stage1", cells);
		Assert.Contains("Stage2", cells);
		Assert.Contains("Points9", cells);

		float y = GUI.shown.First(c => c.text == "RaceWinter20").rect.y;
		// A drag of 30% downward (dy counts upward) scrolls the grid, so the cell's y, measured
		// from the top, grows.
		Player.Touch(50, 50, -30, 0.2f);
		Assert.True(GUI.shown.First(c => c.text == "RaceWinter20").rect.y > y);

		Click("race_locked");
		Assert.False(Get<CarSelectionMenu>().enabled);
		Click("RaceWinter3rev0");
		Assert.True(Get<CarSelectionMenu>().enabled);
		Assert.False(Get<ArcadeMenu>().enabled);
		// RaceWinter3rev is levels[1], the second of the open cells, counting from 0.
		Assert.Equal(1, Get<ArcadeData>().racingLevel);
		Assert.True(Shown("Car1Selection"));
	}

	[Fact]
	public void PointsWonUnlockTheNextStage()
	{
		foreach (string level in new[] { "RaceWinter20", "RaceWinter3rev0", "RaceWinter1revNight0" })
		{
			EnterArcade();
			Click(level);
			// Only the first level needs the car bought; the later passes find it owned.
			if (Shown("Buy \n\n 1500 $")) Click("Buy \n\n 1500 $");
			Click("race_0");
			WinRace();
		}
		ArcadeData data = Get<ArcadeData>();
		Assert.Equal(3, data.levels[2].points);
		Assert.False(data.levels[4].locked);
		Assert.True(data.levels[7].isNew);
		Assert.True(data.levels[8].locked);
		EnterArcade();
		// RaceWinter23 is the first level with the 3 points of its win; RaceWinter30 shows only
		// once the next stage has opened.
		Assert.True(Shown("RaceWinter23"));
		Assert.True(Shown("RaceWinter30"));
	}

	[Fact]
	public void ResetAsksFirstAndOnlyTheConfirmationClearsTheArcade()
	{
		StartArcadeRace();
		WinRace();
		EnterArcade();
		ArcadeData data = Get<ArcadeData>();
		Click("reset_0");
		Assert.True(Shown("reset_confirm"));
		// Cancel must leave the 3 points of the win and the grid as they were.
		Click("cancel");
		Assert.Equal(3, data.levels[0].points);
		Assert.True(Shown("RaceWinter23"));

		Click("reset_0");
		Click("reset");
		Assert.Equal(0, data.levels[0].points);
		Assert.True(data.levels[4].locked);
		Assert.Equal(0, Cash);
		// done_0 is the button of the name prompt, so the reset asks for the name again.
		Assert.True(Shown("done_0"));
	}

	[Fact]
	public void ACupIsCongratulatedOnceWhenEveryLevelHasItsPoints()
	{
		EnterArcade();
		ArcadeData data = Get<ArcadeData>();
		// Two points on every level are written straight into the data and saved; leaving and
		// entering the arcade again shows the silver cup.
		foreach (LevelData level in data.levels) level.points = 2;
		data.saveData();
		Click("back_0");
		EnterArcade();
		Assert.True(Shown("silvercup"));
		Assert.True(Shown("congrats"));
		Click("back_0");
		// Closing the congratulations stores hasSilverCup, so the message doesn't come back on
		// later visits while the cup stays.
		Assert.Equal(1, PlayerPrefs.GetInt("hasSilverCup"));
		Assert.False(Shown("congrats"));
		Assert.True(Shown("silvercup"));

		Click("back_0");
		EnterArcade();
		Assert.False(Shown("congrats"));
	}

	[Fact]
	public void CarsAreBoughtOnlyWithTheCash()
	{
		EnterArcade();
		Click("RaceWinter20");
		ArcadeData data = Get<ArcadeData>();
		// The controls in the top right corner are the 900 cash as digit images and a dollar sign,
		// in the order they are drawn.
		Assert.Equal(new[] { "0", "0", "9", "dollar" }, GUI.shown.Where(c => c.rect.y < 0.1f * Screen.height && c.rect.x > 0.8f * Screen.width).Select(c => c.text));
		Click("buy_0");
		Assert.False(data.playerHasCar(1));
		Assert.Equal(900, Cash);

		// With 7000, buy_0 buys car 1 for 3000, leaving 4000, which is too little for car 2; the
		// Buy 1500 button is for car 0.
		Cash = 7000;
		Click("buy_0");
		Assert.True(data.playerHasCar(1));
		Assert.Equal(4000, Cash);
		Click("buy_0");
		Assert.False(data.playerHasCar(2));
		Assert.Equal(4000, Cash);
		Click("Buy \n\n 1500 $");
		Assert.True(data.playerHasCar(0));
		Assert.Equal(2, GUI.shown.Count(c => c.text == "race_0"));

		// Type 1 makes the level a jeep level, so the same Buy button then buys car 3, the first
		// of the jeeps.
		data.levels[0].type = 1;
		PlayerLoop.Frame();
		Click("Buy \n\n 1500 $");
		Assert.True(data.playerHasCar(3));
	}

	[Fact]
	public void UpgradesAreBoughtLevelByLevelAtTheirPrice()
	{
		EnterArcade();
		Click("RaceWinter20");
		Click("Buy \n\n 1500 $");
		Click("upgrade_0");
		ArcadeData data = Get<ArcadeData>();
		Assert.Equal(6, GUI.shown.Count(c => c.text == "cu_locked"));
		Click("eng1");
		Assert.Equal(1, data.playerHasPart(0, 0));
		Assert.Equal(100, Cash);
		Click("eng2");
		// With only 100 left, eng2 is refused and the engine stays at level 1.
		Assert.Equal(1, data.playerHasPart(0, 0));

		Cash = 10000;
		Click("eng2");
		Click("eng3");
		Click("sus1");
		Click("mas1");
		Click("mas2");
		Assert.Equal(3, data.playerHasPart(0, 0));
		Assert.Equal(1, data.playerHasPart(0, 1));
		Assert.Equal(2, data.playerHasPart(0, 2));
		// The five purchases cost 6100 in all, leaving 3900.
		Assert.Equal(10000 - 1700 - 2200 - 600 - 700 - 900, Cash);
		// The six bought levels (3 engine, 1 suspension, 2 mass) now show as upgraded.
		Assert.Equal(6, GUI.shown.Count(c => c.text == "cu_upgraded"));
		Click("back_0");
		Assert.True(Shown("race_0"));
	}

	[Fact]
	public void StartingARaceSavesTheCarAndItsPartsSetsTheOpponentsAndLoadsTheLevel()
	{
		EnterArcade();
		Click("RaceWinter3rev0");
		Click("Buy \n\n 1500 $");
		Click("upgrade_0");
		Click("eng1");
		Click("back_0");
		Click("race_0");
		// The level loaded is the clicked cell's name without its points.
		Assert.Equal("RaceWinter3rev", Application.loadedLevelName);
		Assert.False(Get<CarSelectionMenu>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSetHood"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSetEngine"));
		Assert.NotNull(GameObject.Find("inRaceCarAnn"));
		var opponents = Get<LeagueData>().standings.Select(p => p.name).Where(n => n != "Ann").ToList();
		Assert.Equal(3, opponents.Count(n => GameObject.Find("inRaceCar" + n)));
		// The keys are OpoTorque plus each car's object name, as AddTorqueCS reads them; for this
		// level the engine levels are 0, 1 and 0 in standings order.
		Assert.Equal(new[] { 0, 1, 0 }, opponents.Select(n => PlayerPrefs.GetInt("OpoTorqueinRaceCar" + n)));
	}
}
