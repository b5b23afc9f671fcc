/*
 * Plays arcade races from the first level of the grid and checks what happens inside a race. It
 * checks that the start lights hold back gas and brake, that laps count only when checkpoints are
 * passed in order, and that reset and out-of-bounds both put the car back. It also covers pause
 * with its audio switches, and the points, cash and arcade points paid at the finish, including a
 * lower place and a replay. Two tests build objects by hand: one a results array for the comparer,
 * the other a Collector with blocks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	private static WheelCollider RearWheel { get { return PlayerCar.GetComponent<AddTorqueCS>().rearLeftWheel; } }

	private static void Finger(float x, float y)
	{
		// Coordinates are percentages of the screen: on a 480 by 320 screen, (90, 20) becomes
		// (432, 64). The touch is cleared after one frame, so the next frame sees no finger.
		Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(x * Screen.width / 100, y * Screen.height / 100), phase = TouchPhase.Stationary } };
		PlayerLoop.Frame();
		Input.touches = new UnityEngine.Touch[0];
	}

	[Fact]
	public void TheStartLightsAndSoundsComeBeforeTheGasAndBrakeWork()
	{
		StartArcadeRace();
		AudioSource lights = GameObject.Find("Finish").audio;
		PlayerLoop.Run(0.6f);
		Assert.True(Shown("start1"));
		Assert.Equal("beep", lights.clip.name);
		Assert.True(lights.isPlaying);
		Input.keys.Add(KeyCode.UpArrow);
		// The up arrow is held from 0.6 s to 1.6 s into the countdown, and the wheel still gets no
		// torque.
		PlayerLoop.Run(1);
		Assert.True(Shown("start2"));
		Assert.Equal(0, RearWheel.motorTorque);

		// At 4.1 s the last light and the horn have come, and the held key now drives the rear
		// wheel.
		PlayerLoop.Run(2.5f);
		Assert.True(Shown("start5"));
		Assert.Equal("horn", lights.clip.name);
		Assert.True(RearWheel.motorTorque > 0);
		Input.keys.Clear();
		PlayerLoop.Frame();
		Assert.Equal(0, RearWheel.motorTorque);

		Input.keys.Add(KeyCode.DownArrow);
		PlayerLoop.Frame();
		Assert.True(RearWheel.brakeTorque > 0);
		Input.keys.Clear();
		Finger(90, 20);
		Assert.True(RearWheel.motorTorque > 0);
		Assert.Equal(0, RearWheel.brakeTorque);
		// A finger at 70 percent of the width brakes instead of accelerating; the brake is
		// released one frame after the finger lifts.
		Finger(70, 20);
		Assert.Equal(0, RearWheel.motorTorque);
		Assert.True(RearWheel.brakeTorque > 0);
		PlayerLoop.Frame();
		Assert.Equal(0, RearWheel.brakeTorque);
	}

	[Fact]
	public void ALapCountsOnlyWhenItsCheckpointsArePassedInTurn()
	{
		StartArcadeRace();
		PlayerLoop.Run(5);
		// Crossing Finish before any checkpoint leaves the counter at lap 1 of 2.
		Player.Enter("Finish");
		Assert.True(Shown("1/2"));
		Player.Enter("Checkpoint0");
		// Checkpoint1 is skipped, so this Finish does not count a lap either.
		Player.Enter("Checkpoint2");
		Player.Enter("Finish");
		Assert.True(Shown("1/2"));
		DriveLaps(1);
		Assert.True(Shown("2/2"));
		Assert.False(Shown("table"));
		DriveLaps(1);
		Assert.True(Shown("table"));
	}

	[Fact]
	public void ResetAndOutOfBoundsPutTheCarBackOnThePreviousWaypointFacingTheCurrent()
	{
		StartArcadeRace();
		PlayerLoop.Run(5);
		Player.Enter("Waypoint0");
		Player.Enter("Waypoint1");
		Vector3 previous = GameObject.Find("Waypoint1").transform.position;
		Vector3 current = GameObject.Find("Waypoint2").transform.position;
		foreach (System.Action putBack in new System.Action[] { () => Player.Touch(10, 50, 0, 0.04f), () => Player.Enter("Bounds") })
		{
			// The car is moved away and given speed first, so the checks prove the put-back moved
			// it and stopped it. Only x and z are compared, because the height is not checked.
			PlayerCar.transform.position = new Vector3(0, 5, 200);
			PlayerCar.rigidbody.velocity = new Vector3(5, 0, 5);
			putBack();
			Assert.Equal(previous.x, PlayerCar.transform.position.x, 3);
			Assert.Equal(previous.z, PlayerCar.transform.position.z, 3);
			Vector3 ahead = PlayerCar.transform.InverseTransformPoint(current);
			Assert.True(ahead.z > 0);
			Assert.Equal(0, ahead.x, 3);
			Assert.Equal(0, PlayerCar.rigidbody.velocity.magnitude);
		}
	}

	[Fact]
	public void PauseOffersResumeExitAndTheMusicAndSoundSwitches()
	{
		StartArcadeRace();
		PlayerLoop.Run(5);
		AudioSource engine = PlayerCar.audio;
		Assert.True(engine.isPlaying);
		Player.Touch(90, 88, 0, 0.04f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("resume_0"));
		Assert.False(Shown("0 km/h"));
		Assert.False(engine.isPlaying);

		Click("music");
		Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
		Assert.True(Menu.audio.mute);
		Assert.True(Shown("selectOff"));
		// Takes the first four cars in the standings, each with its body and four wheel sources:
		// twenty audio sources in all.
		AudioSource[] carSounds = Get<LeagueData>().standings.Take(4).Select(p => GameObject.Find("inRaceCar" + p.name).GetComponent<AddTorqueCS>())
			.SelectMany(t => new[] { t.audio, t.frontLeftWheel.audio, t.frontRightWheel.audio, t.rearLeftWheel.audio, t.rearRightWheel.audio }).ToArray();
		Click("soundfx");
		Assert.Equal(0, PlayerPrefs.GetInt("soundOn"));
		Assert.True(GameObject.Find("Finish").audio.mute);
		Assert.All(carSounds, sound => Assert.True(sound.mute));
		Click("music");
		Assert.False(Menu.audio.mute);
		Click("soundfx");
		Assert.All(carSounds, sound => Assert.False(sound.mute));

		Click("resume_0");
		Assert.Equal(1, Time.timeScale);
		Assert.True(engine.isPlaying);
		Assert.False(Shown("resume_0"));
		Assert.True(Shown("0 km/h"));
		PlayerCar.transform.position = new Vector3(0, 5, 200);
		Player.Touch(10, 50, 0, 0.04f);
		Assert.NotEqual(200, PlayerCar.transform.position.z);

		Player.Touch(90, 88, 0, 0.04f);
		Click("exitrace_0");
		Assert.Equal("VelnefenTest2", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		// The player who quits is listed last, in the fourth of the race results, and the level
		// gets no arcade points.
		Assert.Equal("Ann", Get<LeagueData>().raceResults[3].name);
		Assert.Equal(0, Get<ArcadeData>().levels[0].points);
		Assert.True(Shown("Arcade"));
	}

	[Fact]
	public void FinishingEstimatesTheOthersTimesAndPaysPointsCashAndArcadePoints()
	{
		StartArcadeRace();
		PlayerLoop.Run(5);
		DriveLaps(2);
		LeagueData league = Get<LeagueData>();
		Assert.Equal("Ann", league.raceResults[0].name);
		// The other drivers did not drive, so each gets an estimated time that is slower than the
		// player's but under 100.
		Assert.All(league.raceResults.Skip(1), r => Assert.True(r.time > league.raceResults[0].time && r.time < 100));
		Assert.Equal(new[] { 5, 3, 2, 0 }, league.standings.Select(p => p.points));
		Assert.Equal("Ann", league.standings[0].name);
		// The first visit starts at 900, and a win pays 1000.
		Assert.Equal(1900, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(3, Get<ArcadeData>().levels[0].points);
		Assert.True(Shown("table"));
		Assert.True(Shown(" 1000 $"));
		Assert.True(Shown("next_0"));

		Player.Touch(90, 88, 0, 0.04f);
		Assert.Equal("VelnefenTest2", Application.loadedLevelName);
	}

	[Fact]
	public void ResultsWithoutATimeSortBehindTheFinishers()
	{
		RaceResults[] results = { new RaceResults("Ann", -1), new RaceResults("Bob", 50), new RaceResults("Tomy", -1), new RaceResults("Kate", 40) };
		// Entries with a time of -1 have not finished, so the two finishers sort first by time:
		// Kate at 40, then Bob at 50.
		System.Array.Sort(results, new RaceResultsComparer());
		Assert.Equal(new[] { "Kate", "Bob" }, results.Take(2).Select(r => r.name));
	}

	[Fact]
	public void ASecondPlacePaysLessAndARaceWonAgainPaysOnlyTheImprovement()
	{
		StartArcadeRace();
		PlayerLoop.Run(5);
		string opponent = Get<LeagueData>().standings.First(p => p.name != "Ann").name;
		// The opponent drives its two laps first, so the player finishes second. That pays 3
		// points, 700 $ and 2 arcade points.
		DriveLaps(2, opponent);
		DriveLaps(2);
		LeagueData league = Get<LeagueData>();
		Assert.Equal(new[] { opponent, "Ann" }, league.raceResults.Take(2).Select(r => r.name));
		Assert.Equal(3, league.standings.First(p => p.name == "Ann").points);
		Assert.Equal(900 + 700, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(2, Get<ArcadeData>().levels[0].points);

		Player.Touch(90, 88, 0, 0.04f);
		EnterArcade();
		Click("RaceWinter22");
		Click("race_0");
		WinRace();
		// Winning the level again pays only the difference over the 700 already earned: 1600 plus
		// 300 makes 1900. The arcade points rise to 3.
		Assert.Equal(900 + 700 + 1000 - 700, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(3, Get<ArcadeData>().levels[0].points);
	}

	[Fact]
	public void TheCollectorCountsTheBlocksAndTheLastOneEndsADemolitionRace()
	{
		StartArcadeRace();
		Get<ArcadeData>().levels[0].type = 2;
		Collector collector = new GameObject("Collector").AddComponent<Collector>();
		collector.finish = GameObject.Find("Finish");
		collector.gameObject.AddComponent<Collider>();
		for (int i = 0; i < 3; i++) new GameObject("block" + i).AddComponent<Collider>();
		PlayerLoop.Run(5);
		// block0 enters twice and block1 once, and the race does not end. It ends only when block2
		// arrives. The player heads the results ahead of Gold, Silver and Bronze.
		Player.Enter("Collector", "block0");
		Player.Enter("Collector", "block0");
		Player.Enter("Collector", "block1");
		Assert.False(Shown("table"));
		Player.Enter("Collector", "block2");
		Assert.True(Shown("table"));
		Assert.Equal(new[] { "Ann", "Gold", "Silver", "Bronze" }, Get<LeagueData>().raceResults.Select(r => r.name));
	}
}
