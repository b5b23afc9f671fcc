/*
 * Starts the game fresh and checks the menu object it builds, the screen-width choice of text
 * styles and the saved music switch. It follows the main menu into arcade, career, garage and
 * quick race, and checks which menu comes back after each kind of race.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndMenuTests : GameTest
{
	[Fact]
	public void FirstRunBuildsTheMenuObjectWithEveryManagerAndOnlyTheMainMenuShows()
	{
		foreach (string component in new[] { "GeneralManager", "InGameGUI", "LeagueTable", "CareerMenu", "MainMenu", "PlayerManager", "LeagueConstants", "LeagueData", "GarrageManager", "ArcadeMenu", "ArcadeData", "CarSelectionMenu" })
			Assert.NotNull(Menu.GetComponent(component));
		// On first start, exactly these four buttons are shown, in this order.
		Assert.Equal(new[] { "Arcade", "Career", "Quick race", "Garage" }, GUI.shown.Select(c => c.text));
		Assert.Equal("Beginner entry leauge", Get<LeagueData>().leagueName);
		Assert.False(GameObject.Find("MenuCreator").audio.mute);
	}

	[Fact]
	public void MusicIsMutedWhenSwitchedOffAndTheTextStylesFollowTheScreenWidth()
	{
		string prefs = Path.GetTempFileName();
		// Writes a prefs file in which musicOn is stored as the integer 0, so the menu music
		// starts muted.
		File.WriteAllText(prefs, "i\tmusicOn\t0\n");
		// At a width of 480 the low-res plain style and myTextStyle are chosen. The start without
		// a size below picks the high-res style and myNewStyle instead.
		Player.Start(prefs, 480, 320);
		MenuCreator creator = GameObject.Find("MenuCreator").GetComponent<MenuCreator>();
		Assert.True(creator.audio.mute);
		Assert.Same(creator.myTextStylePlainLowRes, Get<GeneralManager>().myTextStylePlain);
		Assert.Same(creator.myTextStyle, Get<GeneralManager>().myStyle);

		Player.Start(prefs);
		creator = GameObject.Find("MenuCreator").GetComponent<MenuCreator>();
		Assert.Same(creator.myTextStylePlainHighRes, Get<GeneralManager>().myTextStylePlain);
		Assert.Same(creator.myNewStyle, Get<GeneralManager>().myStyle);
		File.Delete(prefs);
	}

	[Fact]
	public void TheMainMenuLeadsToArcadeCareerGarageAndQuickRace()
	{
		EnterArcade();
		Assert.Equal("DevTest2", Application.loadedLevelName);
		Assert.True(Get<GeneralManager>().isArcadeMode);
		Assert.True(Shown("RaceWinter20"));
		Click("back_0");
		Assert.True(Get<MainMenu>().enabled);
		Assert.False(Get<ArcadeMenu>().enabled);

		Click("Career");
		Assert.Equal("VelnefenTest2", Application.loadedLevelName);
		Assert.True(Shown("Race"));
		Assert.True(Shown(Get<LeagueData>().leagueName));
		Assert.False(Shown("Arcade"));
		Click("Back");
		Assert.False(Get<LeagueTable>().enabled);

		Click("Garage");
		Assert.True(Get<GarrageManager>().inGarrage);
		Assert.True(Shown("Next section"));
		Assert.False(Shown("Arcade"));
		Click("Back");
		Assert.False(Get<GarrageManager>().inGarrage);

		Click("Quick race");
		// Quick race may load any of these six levels, so the test accepts each of them.
		Assert.Contains(Application.loadedLevelName, new[] { "RaceWinter1", "RaceWinter2", "RaceWinter3", "RaceWinter3rev", "RaceWinter1revNight", "RaceWinter3Night" });
		Assert.True(Get<GeneralManager>().isQuickRace);
		Assert.False(Get<MainMenu>().enabled);
	}

	[Fact]
	public void AfterARaceTheMainMenuComesBackOrTheCareerAfterALeagueRace()
	{
		Click("Quick race");
		WinRace();
		Assert.Equal("VelnefenTest2", Application.loadedLevelName);
		Assert.True(Shown("Quick race"));
		Assert.All(Get<ArcadeData>().levels, level => Assert.Equal(0, level.points));
		// A quick race win pays 1000 $ here but gives no level any arcade points.
		Assert.Equal(1000, PlayerPrefs.GetInt("PlayerCash"));

		Click("Career");
		Click("Race");
		WinRace();
		// A league race returns to the career menu instead of the main menu.
		Assert.True(Get<CareerMenu>().enabled);
		Assert.True(Shown("Race"));
		Assert.False(Shown("Quick race"));

		Click("Back");
		StartArcadeRace();
		WinRace();
		Assert.True(Shown("Quick race"));
	}
}
