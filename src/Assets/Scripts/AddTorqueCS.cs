using UnityEngine;

// Every car: drives its wheels. The player's car by the gas and brake buttons, an opponent by itself
// once the race has started. The engine level that the game saved for the car makes the torque.
public class AddTorqueCS : MonoBehaviour {

	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public WheelCollider rearLeftWheel;
	public WheelCollider rearRightWheel;
	public float engineTorque = 100.0f;
	public float torquePerEngineLevel = 25.0f;
	public float brakeTorque = 200.0f;

	private GeneralManager generalManager;
	private bool isPlayerCar;
	private bool isRaceStarted;
	private bool isRaceOver;
	private bool gas;
	private bool gasOn;
	private bool brake;
	private float torque;

	void Start () {
		GameObject menu = GameObject.Find("menu");
		generalManager = menu.GetComponent<GeneralManager>();
		LeagueData leagueData = menu.GetComponent<LeagueData>();
		isPlayerCar = name.CompareTo("inRaceCar" + leagueData.humanPlayerName) == 0;

		int engineLevel;
		if (isPlayerCar) {
			engineLevel = PlayerPrefs.GetInt("PlayerSetEngine");
		} else {
			engineLevel = PlayerPrefs.GetInt("OpoTorque" + name);
			isRaceStarted = true;	// Opponents drive when the lights go green.
		}
		torque = engineTorque + torquePerEngineLevel * engineLevel;

		audio.loop = true;
		if (PlayerPrefs.GetInt("soundOn", 1) == 0) {
			audio.mute = true;
		}
	}

	void FixedUpdate () {
		float motor = 0;
		float brakes = 0;
		if (isRaceStarted && !isRaceOver && generalManager.raceStarted) {
			if (gas || gasOn || !isPlayerCar) {
				motor = torque;
			}
			if (brake) {
				brakes = brakeTorque;
			}
		}
		rearLeftWheel.motorTorque = motor;
		rearRightWheel.motorTorque = motor;
		frontLeftWheel.brakeTorque = brakes;
		frontRightWheel.brakeTorque = brakes;
		rearLeftWheel.brakeTorque = brakes;
		rearRightWheel.brakeTorque = brakes;
	}

	public void Gas() {
		gas = true;
	}

	public void GasStop() {
		gas = false;
	}

	public void Brake() {
		brake = true;
	}

	public void BrakeStop() {
		brake = false;
	}

	// Player finished - the car drives on by itself.
	public void toggleGasOn() {
		gasOn = !gasOn;
	}

	public void raceStarted() {
		isRaceStarted = true;
		audio.Play();
	}

	public void raceOver() {
		isRaceOver = true;
		audio.Stop();
	}

	public void pause() {
		audio.Stop();
	}

	public void resume() {
		audio.Play();
	}

	private void mute() {
		audio.mute = true;
	}

	private void unMute() {
		audio.mute = false;
	}
}
