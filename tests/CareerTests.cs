/*
 * Plays career mode with the same menu clicks and touches a player would use. It reaches the
 * career menu through the arcade screen, then wins, finishes or quits league races. It checks the
 * league id, race number, points and cash that the game keeps in LeagueData and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class CareerTests : GameTest
{
	private static void ToCareer()
	{
		EnterArcade();
		// EnterArcade types the name on a first visit, so going through it before back_0 gives the
		// career its starting 900 $ and league 1.
		Click("back_0");
		Click("Career");
	}

	private static void LoseRace()
	{
		Click("Race");
		// This touch spot pauses a running race so that exitrace_0 can be clicked; the relegation
		// test shows that quitting this way counts as a lost race.
		Player.Touch(90, 88, 0, 0.04f);
		Click("exitrace_0");
	}

	[Fact]
	public void TheCareersRaceLoadsTheLeaguesNextRace()
	{
		ToCareer();
		Click("Race");
		Assert.Equal("RaceDust2", Application.loadedLevelName);
		Assert.False(Get<GeneralManager>().isArcadeMode);
		Assert.False(Get<CareerMenu>().enabled);
		WinRace();
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentRaceNumber"));
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerPoints0"));
		Click("Race");
		Assert.Equal("RaceSnow1", Application.loadedLevelName);
	}

	[Fact]
	public void ALeagueWonToItsEndPromotesThePlayerAndPaysTheBonus()
	{
		ToCareer();
		for (int race = 0; race < 3; race++)
		{
			// From the second race on, the same touch dismisses the previous race's results before
			// Race is clicked again.
			if (race > 0) Player.Touch(90, 88, 0, 0.04f);
			Click("Race");
			PlayerLoop.Run(5);
			DriveLaps(2);
		}
		Assert.True(Shown("You finished league on position: 1"));
		Assert.True(Shown("Bonus: 1000 $"));
		Player.Touch(90, 88, 0, 0.04f);
		Assert.Equal(2, Get<LeagueData>().LeagueId);
		Assert.Equal(0, Get<LeagueData>().CurrentRace);
		// Starting cash of 900, plus 1000 for each of the three wins, plus the 1000 league bonus,
		// gives 4900.
		Assert.Equal(900 + 3 * 1000 + 1000, PlayerPrefs.GetInt("PlayerCash"));
		Assert.True(Shown("Intermediate leauge"));
	}

	[Fact]
	public void ALeagueLostRelegatesThePlayerAndTheLowestLeagueIsKept()
	{
		ToCareer();
		for (int race = 0; race < 3; race++) LoseRace();
		Assert.Equal(0, Get<LeagueData>().LeagueId);
		Assert.Equal(900, PlayerPrefs.GetInt("PlayerCash"));
		// A second lost league starts at league 0, and the id stays 0 both in LeagueData and in
		// the saved LeagueId.
		for (int race = 0; race < 3; race++) LoseRace();
		Assert.Equal(0, Get<LeagueData>().LeagueId);
		Assert.Equal(0, PlayerPrefs.GetInt("LeagueId"));
		Assert.True(Get<GeneralManager>().showLeagueOver);
	}

	[Fact]
	public void TheGarageSellsForCashSetsWhatWasBoughtAndANewBodyChangesTheCar()
	{
		PlayerPrefs.SetInt("PlayerCash", 900);
		Click("Garage");
		Click("Next section");
		Click("Next element");
		Assert.True(Shown("Cost: 600 $"));
		Click("Buy");
		Assert.Equal(300, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSetEngine"));
		Assert.True(Shown("Element set"));
		Click("Prev element");
		Click("Set");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSetEngine"));

		Click("Next section");
		Click("Next section");
		Click("Next element");
		GameObject car = PlayerCar;
		Click("Buy");
		// Only 300 is left after the engine, so this Buy is refused.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSetHood"));
		PlayerPrefs.SetInt("PlayerCash", 2000);
		Click("Buy");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSetHood"));
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerCash"));
		// A destroyed Unity object compares as false, so this shows the bought body replaced the
		// car object; 2000 minus 1500 leaves 500.
		Assert.False(car);
		Assert.NotNull(PlayerCar);
	}
}
