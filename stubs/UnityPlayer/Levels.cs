// Stand-in for Unity's player: the game's levels, built in code in place of the scenes and prefabs.
using System.Linq;
using UnityEngine;

public static class Levels
{
	// League races (LeagueConstants); the arcade and quick races are ArcadeConstants' scenes.
	private static readonly string[] leagueRaces = { "RaceGrass1", "RaceGrass2", "RaceGrass3", "RaceGrass4", "RaceDust1", "RaceDust2", "RaceDust3", "RaceSnow1", "RaceSnow2" };

	public static void Register()
	{
		PlayerLoop.levels["VelnefenTest2"] = MenuLevel;
		PlayerLoop.levels["DevTest2"] = MenuLevel;
		foreach (string race in new ArcadeConstants().levels.Select(l => l.scene).Concat(leagueRaces))
			PlayerLoop.levels[race] = RaceLevel;
	}

	private static void MenuLevel()
	{
		GameObject creatorObject = new GameObject("MenuCreator");
		creatorObject.AddComponent<AudioSource>();
		MenuCreator creator = creatorObject.AddComponent<MenuCreator>();
		creator.myNewStyle = new GUIStyle { fontSize = 24 };
		creator.myTextStyle = new GUIStyle { fontSize = 16 };
		creator.myGridStyle = new GUIStyle();
		creator.myTextStylePlainHighRes = new GUIStyle { fontSize = 20 };
		creator.myTextStylePlainLowRes = new GUIStyle { fontSize = 12 };
		creator.myTextStylePlain = new GUIStyle { fontSize = 16 };
		CarManagerObject();
	}

	private static void RaceLevel()
	{
		float radius = 60;
		Vector3 centre = new Vector3(41.5f, 0, 0);
		for (int i = 0; i < 8; i++)
			Trigger("Waypoint" + i, centre + Round(20 + 45 * i, radius));
		for (int i = 0; i < 3; i++)
			Trigger("Checkpoint" + i, centre + Round(90 + 90 * i, radius)).AddComponent<checkpoint>();
		Trigger("Finish", new Vector3(101.5f, 0, 8)).AddComponent<InRaceManager>();
		Trigger("Bounds", new Vector3(41.5f, -20, 0)).AddComponent<BoundsTrigger>();
		GameObject ramp = new GameObject("Ramp");
		ramp.AddComponent<dynamicRamp>().rampGameObject = ramp;
		LightsOff lights = new GameObject("Lights").AddComponent<LightsOff>();
		lights.light1 = new GameObject("Light1");
		lights.light2 = new GameObject("Light2");

		CarManager carManager = CarManagerObject();
		GameObject[] cars = { carManager.car, carManager.car2, carManager.car3, carManager.car4, carManager.car5, carManager.car6 };
		LeagueData leagueData = GameObject.Find("menu").GetComponent<LeagueData>();
		int place = 0;
		foreach (PlayerStandings player in leagueData.standings.Take(leagueData.NumberOfPlayers).Where(p => p.name != leagueData.humanPlayerName))
		{
			GameObject prefab = cars[PlayerPrefs.GetInt("OpoCarinRaceCar" + player.name)];
			GameObject car = (GameObject)Object.Instantiate(prefab, new Vector3(94.5f - 7 * place++, 1, -4), Quaternion.identity);
			car.name = "inRaceCar" + player.name;
			car.GetComponent<SteerControl>().enabled = false;
			car.GetComponent<ShowSpeed>().enabled = false;
			racerTexture racer = car.AddComponent<racerTexture>();
			racer.racerObject = Part(car, "racer");
			racer.carObject = car;
		}
	}

	private static Vector3 Round(float degrees, float radius)
	{
		float a = degrees * Mathf.Deg2Rad;
		return new Vector3(radius * (float)System.Math.Cos(a), 0, radius * Mathf.Sin(a));
	}

	private static GameObject Trigger(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<Collider>();
		return go;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	private static GameObject Part(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<Renderer>();
		return go;
	}

	private static CarManager CarManagerObject()
	{
		CarManager carManager = new GameObject("CarManager").AddComponent<CarManager>();
		carManager.car = Car("Car", 0);
		carManager.car2 = Car("Car2", 0);
		carManager.car3 = Car("Car3", 0);
		carManager.car4 = Car("Jeep", 1);
		carManager.car5 = Car("Jeep2", 1);
		carManager.car6 = Car("Jeep3", 1);
		carManager.gameCamera = PlayerLoop.Prefab(new GameObject("GameCamera")).AddComponent<Camera>();
		return carManager;
	}

	private static GameObject Car(string name, int carType)
	{
		GameObject car = new GameObject(name);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Collider>();
		CarTextureLoader textures = car.AddComponent<CarTextureLoader>();
		textures.carType = carType;
		textures.carObject = Part(car, "body");
		WheelCollider[] wheels = new WheelCollider[4];
		GameObject[] models = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = Child(car, "wheel" + i);
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f);
			wheels[i] = wheel.AddComponent<WheelCollider>();
			GameObject holder = Child(wheel, "holder");
			models[i] = Part(holder, "model");
			WheelSuspension suspension = wheel.AddComponent<WheelSuspension>();
			suspension.wheelCollider = wheels[i];
			suspension.wheelHolder = holder;
			suspension.wheelModel = models[i];
			wheel.AddComponent<AudioSource>();
			wheel.AddComponent<WheelSlip>().wheelCollider = wheels[i];
		}
		textures.wheelObject1 = models[0];
		textures.wheelObject2 = models[1];
		textures.wheelObject3 = models[2];
		textures.wheelObject4 = models[3];

		Steer steer = car.AddComponent<Steer>();
		steer.frontLeftWheel = wheels[0];
		steer.frontRightWheel = wheels[1];
		SteerControl steerControl = car.AddComponent<SteerControl>();
		steerControl.frontLeftWheel = wheels[0];
		steerControl.frontRightWheel = wheels[1];
		steerControl.guiGameCamera = Child(car, "guiGameCamera");
		steerControl.guiGameCamera.AddComponent<Camera>();
		car.AddComponent<ShowSpeed>();
		AddTorqueCS torque = car.AddComponent<AddTorqueCS>();
		torque.frontLeftWheel = wheels[0];
		torque.frontRightWheel = wheels[1];
		torque.rearLeftWheel = wheels[2];
		torque.rearRightWheel = wheels[3];
		CarShadow shadow = car.AddComponent<CarShadow>();
		shadow.car = car;
		shadow.shadowPrefab = PlayerLoop.Prefab(new GameObject("Shadow"));
		return PlayerLoop.Prefab(car);
	}
}
