using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests : GameTest
{
	/// <summary>
	/// Keeps x and z only, as Steer's getters do, so the two compare equal.
	/// </summary>
	private static Vector2 Waypoint(int i)
	{
		Vector3 p = GameObject.Find("Waypoint" + i).transform.position;
		return new Vector2(p.x, p.z);
	}

	private static AddTorqueCS[] Opponents()
	{
		return Get<LeagueData>().standings.Where(p => p.name != "Ann").Select(p => GameObject.Find("inRaceCar" + p.name).GetComponent<AddTorqueCS>()).ToArray();
	}

	[Fact]
	public void SteerTakesTheWaypointsInTurnAndWrapsRoundForTheNextLap()
	{
		StartArcadeRace();
		PlayerLoop.Run(1);
		Steer steer = PlayerCar.GetComponent<Steer>();
		Assert.True(steer.isPlayerCar);
		Assert.Equal(Waypoint(0), steer.getCurrentWaypointVect());
		Assert.Equal(Waypoint(7), steer.getPrevWaypointVect());
		// Waypoint3 is not the current waypoint, and it lies far beyond the 15 radius of
		// Waypoint0, so reaching it changes nothing.
		Player.Enter("Waypoint3");
		Assert.Equal(Waypoint(0), steer.getCurrentWaypointVect());
		// Eight waypoints in order make a full lap: the index wraps from 7 back to 0, and 7
		// becomes the previous one.
		for (int i = 0; i < 8; i++) Player.Enter("Waypoint" + i);
		Assert.Equal(Waypoint(0), steer.getCurrentWaypointVect());
		Assert.Equal(Waypoint(7), steer.getPrevWaypointVect());
		Player.Enter("Waypoint0");
		Assert.Equal(Waypoint(1), steer.getCurrentWaypointVect());
		Assert.Equal(Waypoint(0), steer.getPrevWaypointVect());

		// The player's car is never turned by Steer, while every opponent turns toward its
		// waypoint with a positive angle.
		Assert.Equal(0, steer.frontLeftWheel.steerAngle);
		Assert.All(Opponents(), o => Assert.True(o.GetComponent<Steer>().frontLeftWheel.steerAngle > 0));
	}

	[Fact]
	public void TheTiltAndArrowKeysSteerThePlayersCar()
	{
		StartArcadeRace();
		PlayerLoop.Run(1);
		WheelCollider wheel = PlayerCar.GetComponent<SteerControl>().frontRightWheel;
		// A tilt of 0.2 gives steer 0.4, so 12 degrees with the default 30; the left arrow then
		// overrides the tilt with -1, the full -30.
		Player.Command("tilt 0.2 0.1");
		Assert.True(wheel.steerAngle > 0);
		Player.Command("key LeftArrow 0.1");
		Assert.Equal(-30, wheel.steerAngle);
	}

	[Fact]
	public void OpponentsDriveOnlyAfterTheStartWithTheTorqueOfTheirEngineLevel()
	{
		EnterArcade();
		Click("RaceWinter3rev0");
		Click("Buy \n\n 1500 $");
		Click("race_0");
		PlayerLoop.Run(1);
		// One second in, the race has not started, so no opponent has motor torque.
		Assert.All(Opponents(), o => Assert.Equal(0, o.rearLeftWheel.motorTorque));
		PlayerLoop.Run(3);
		float[] torques = Opponents().Select(o => o.rearLeftWheel.motorTorque).ToArray();
		Assert.All(torques, t => Assert.True(t > 0));
		// With the engine levels 0, 1 and 0 and the default fields, the torques are 100 and 125,
		// as each level adds 25.
		Assert.Equal(torques.Min() + 25, torques.Max());
		Assert.Equal(torques.Max(), Opponents().Single(o => PlayerPrefs.GetInt("OpoTorque" + o.name) == 1).rearLeftWheel.motorTorque);
		// The player's car gets motor torque only while gas is pressed, so it stays at 0.
		Assert.Equal(0, PlayerCar.GetComponent<AddTorqueCS>().rearLeftWheel.motorTorque);
	}

	[Fact]
	public void TheGasIsSwitchedOnWhenThePlayerFinishesAndTheTorqueStopsAtTheEnd()
	{
		StartArcadeRace();
		PlayerLoop.Run(5);
		DriveLaps(1);
		for (int i = 0; i < 3; i++) Player.Enter("Checkpoint" + i);
		WheelCollider wheel = PlayerCar.GetComponent<AddTorqueCS>().rearLeftWheel;
		// After the lap and all three checkpoints, Finish is sent the message directly without the
		// car being moved; the player's gas then switches on and Steer drives the car.
		GameObject.Find("Finish").SendMessage("OnTriggerEnter", PlayerCar.GetComponent<Collider>());
		PlayerLoop.Frame();
		Assert.True(wheel.motorTorque > 0);
		Assert.False(PlayerCar.GetComponent<Steer>().isPlayerCar);
		Input.keys.Add(KeyCode.UpArrow);
		PlayerLoop.Frame();
		Assert.Equal(0, wheel.motorTorque);
		Assert.False(PlayerCar.audio.isPlaying);
	}

	[Fact]
	public void TheChosenCarIsShownWithItsTexturesAndShadowAndFollowedByTheCamera()
	{
		GameObject car = PlayerCar;
		CarTextureLoader loader = car.GetComponent<CarTextureLoader>();
		Assert.Equal("CarText6", loader.carObject.renderer.material.GetTexture("_MainTex").name);
		Assert.StartsWith("WheelText", loader.wheelObject4.renderer.material.GetTexture("_MainTex").name);
		car.transform.position = new Vector3(100, 1, 50);
		PlayerLoop.Run(2);
		Assert.Equal(car.transform.position.z, GameObject.Find("Shadow(Clone)").transform.position.z);
		Transform camera = GameObject.Find("CarManagerName").GetComponent<CarManager>().currentCamera.transform;
		// Two seconds after the car was moved to z 50, the camera has followed it and the car lies
		// in front of it.
		Assert.True(camera.position.z > 40);
		Assert.True(camera.InverseTransformPoint(car.transform.position).z > 0);

		GameObject.Find("CarManagerName").GetComponent<CarManager>().setPlayerCar(3);
		PlayerLoop.Run(0.1f);
		// setPlayerCar(3) replaces the car with a jeep; the old object is destroyed, so it
		// compares as false like any destroyed Unity object.
		Assert.False(car);
		loader = PlayerCar.GetComponent<CarTextureLoader>();
		Assert.Equal("JeepText3", loader.carObject.renderer.material.GetTexture("_MainTex").name);
		Assert.StartsWith("JeepWheelText", loader.wheelObject1.renderer.material.GetTexture("_MainTex").name);
	}
}
