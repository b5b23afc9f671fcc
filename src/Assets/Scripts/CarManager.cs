/*
 * Spawns the player's car with a follow camera and moves the camera every frame. Start reads the
 * car id from PlayerPrefs and spawns one of six prefabs through setPlayerCar and
 * instantiatePlayerCarX, naming it "inRaceCar" plus the player name, the prefix BoundsTrigger
 * looks for. The object renames itself "CarManagerName", which ArcadeMenu searches for to rename
 * the car. Update then snaps the camera during the first second after a load and eases it after
 * that. The instantiatePlayerCar variants use the instCar flags so that one of three prefabs
 * exists at a time.
 */
using UnityEngine;

public class CarManager : MonoBehaviour {
    public GameObject car;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    public GameObject car5;
    public GameObject car6;

    public Camera gameCamera;
	public GameObject cameraAudioListener;

    public GameObject racer1;
    public GameObject racer2;

    public GameObject currentCar;
    public GameObject currentRacer;
    public GameObject currentCamera;

    private bool instCar1;
    private bool instCar2;
    private bool instCar3;
	
	public Transform target;
	public float height = 3.0f;
	public float positionDamping = 3.0f;
	public float velocityDamping = 3.0f;
	public float distance = 22.0f;
	public LayerMask ignoreLayers = -1;

	private RaycastHit hit = new RaycastHit();
	private Vector3 prevVelocity = Vector3.zero;
	private LayerMask raycastLayers = -1;
	private Vector3 currentVelocity = Vector3.zero;
	private float camDamper = 1.0f;
	private Vector2 oldCamPosXZ;
	private Vector3 camPosVect;
	private Vector3 vectLookAt;
	
	private int iterator;
	
    // Use this for initialization
	void Start () {
		// Lerp rate for setCameraPosition, replacing the initial 1.0.
		camDamper = 3.1f;
		// raycastLayers becomes every layer not listed in ignoreLayers.
		raycastLayers = ~ignoreLayers.value;
        instCar1 = false;
        instCar2 = false;
        instCar3 = false;
		InstantiateOnStart();
		// ArcadeMenu finds this object by this name.
		name = "CarManagerName";
		oldCamPosXZ = new Vector2(0,0);
	}
	
    /// <summary>
    /// Returns early if the "car" prefab is already spawned; otherwise it destroys the current car
    /// and spawns "car", then a camera 145 back on x, 35 up and 50 back on z.
    /// </summary>
    public void instantiatePlayerCar() {
        Vector3 pos1 = new Vector3(101.5f, 3, 0);
        if (instCar1) {
            return;
        }
		
        if (instCar2) {
            Destroy(currentCar);
            instCar2 = false;
        }
        if (instCar3) {
            Destroy(currentCar);
            instCar2 = false;
        }
        currentCar = Instantiate(car, pos1, Quaternion.identity) as GameObject;
		
		//Rename car
		string playerName;
		GameObject manager;
		manager = GameObject.Find("menu");
		LeagueData leagueData = manager.GetComponent<LeagueData>();
		playerName = leagueData.humanPlayerName;
		currentCar.name = "inRaceCar" + playerName;
		
		//Instantiate camera
		Vector3 carPos = currentCar.transform.position;
		
		pos1 = new Vector3(carPos.x - 145, currentCar.transform.position.y + 35, currentCar.transform.position.z - 50);
		
		
        currentCamera = (Instantiate(gameCamera, pos1, Quaternion.identity) as Camera).gameObject;
        instCar1 = true;
        instCar2 = false;
        instCar3 = false;
    }
	
    /// <summary>
    /// Here instCar2 goes with the car3 prefab; instantiatePlayerCar3 pairs instCar3 with car2.
    /// </summary>
    public void instantiatePlayerCar2() {
        if (instCar2) {
            return;
        }
        if (instCar1) {
            Destroy(currentCar);
            instCar1 = false;
        }
        if (instCar3) {
            Destroy(currentCar);
            instCar3 = false;
        }
        Vector3 pos2 = new Vector3(94.5f, 3, 0f);
        currentCar = Instantiate(car3, pos2, Quaternion.identity) as GameObject;
		

		//Rename car
		string playerName;
		GameObject manager;
		manager = GameObject.Find("menu");
		LeagueData leagueData = manager.GetComponent<LeagueData>();
		playerName = leagueData.humanPlayerName;
		currentCar.name = "inRaceCar" + playerName;
		
		//Instantiate camera
		Vector3 carPos = currentCar.transform.position;
		
		pos2 = new Vector3(carPos.x - 145, currentCar.transform.position.y + 35, currentCar.transform.position.z - 50);
		
        currentCamera = (Instantiate(gameCamera, pos2, Quaternion.identity) as Camera).gameObject;
        instCar2 = true;
        instCar1 = false;
        instCar3 = false;
    }
	
    public void instantiatePlayerCar3() {
        if (instCar3) {
            return;
        }
        if (instCar1) {
            Destroy(currentCar);
            instCar1 = false;
        }
        if (instCar2) {
            Destroy(currentCar);
            instCar2 = false;
        }
        Vector3 pos2 = new Vector3(94.5f, 3, 0f);
        currentCar = Instantiate(car2, pos2, Quaternion.identity) as GameObject;
		
		//Rename car
		string playerName;
		GameObject manager;
		manager = GameObject.Find("menu");
		LeagueData leagueData = manager.GetComponent<LeagueData>();
		playerName = leagueData.humanPlayerName;
		currentCar.name = "inRaceCar" + playerName;
		
		//Instantiate camera
		Vector3 carPos = currentCar.transform.position;
		
		pos2 = new Vector3(carPos.x - 145, currentCar.transform.position.y + 35, currentCar.transform.position.z - 50);
		
        currentCamera = (Instantiate(gameCamera, pos2, Quaternion.identity) as Camera).gameObject;
        instCar2 = false;
        instCar1 = false;
        instCar3 = true;
    }
	
	/// <summary>
	/// Destroys any current car and spawns prefab car to car6 for id 0 to 5. The start z is -4 for
	/// racing levels 0 to 2 and -34 from level 3 on, or when no ArcadeData is found.
	/// </summary>
	private void instantiatePlayerCarX(int id) {
		
        if (currentCar != null){
            Destroy(currentCar);
            instCar1 = false;
        }
		

        Vector3 pos1;
		GameObject managers;
		managers = GameObject.Find("menu");
		ArcadeData arcadeData = managers.GetComponent<ArcadeData>();
		if(arcadeData != null && arcadeData.racingLevel < 3){
			pos1 = new Vector3(101.5f, 1, -4);
		}else{
			pos1 = new Vector3(101.5f, 1, -34);
		}
		if(id == 0)
		{
			currentCar = Instantiate(car, pos1, Quaternion.identity) as GameObject;
		}else if(id == 1)
		{
			currentCar = Instantiate(car2, pos1, Quaternion.identity) as GameObject;
		}else if(id == 2)
		{
			currentCar = Instantiate(car3, pos1, Quaternion.identity) as GameObject;
		}else if(id == 3)
		{
			currentCar = Instantiate(car4, pos1, Quaternion.identity) as GameObject;
		}else if(id == 4)
		{
			currentCar = Instantiate(car5, pos1, Quaternion.identity) as GameObject;
		}else if(id == 5)
		{
			currentCar = Instantiate(car6, pos1, Quaternion.identity) as GameObject;
		}
		
		//Rename car
		GameObject manager;
		manager = GameObject.Find("menu");
		LeagueData leagueData = manager.GetComponent<LeagueData>();
		SteerControl steerControlComponent = currentCar.GetComponent<SteerControl>();
		// The car starts with SteerControl and ShowSpeed switched off; SteerControl is sent
		// setActive(true) first.
		steerControlComponent.SendMessage("setActive", true);
		steerControlComponent.enabled = false;
		ShowSpeed showSpeed = currentCar.GetComponent<ShowSpeed>();
		showSpeed.enabled = false;
		// Re-read from PlayerPrefs so the car name matches what ArcadeMenu stored.
		leagueData.humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
		currentCar.name = "inRaceCar" + leagueData.humanPlayerName;
		
		Debug.Log("Leaugue human player name: " + leagueData.humanPlayerName);
		//Instantiate camera
		Vector3 carPos = currentCar.transform.position;
		
		pos1 = new Vector3(carPos.x, currentCar.transform.position.y + 6, currentCar.transform.position.z - 22);
		
        currentCamera = (Instantiate(gameCamera, pos1, Quaternion.identity) as Camera).gameObject;
		oldCamPosXZ = new Vector2(pos1.x, pos1.z);
		
		target = currentCar.transform;
		
		if(Application.loadedLevelName.CompareTo("DevTest2") == 0){//arcadeMode
			currentCar.audio.mute = true;
			currentCar.audio.Stop();
			currentCar.audio.volume = 0;
		}
    }

	// Update is called once per frame
	void Update () {
		setCameraPosition();
	}
	
	private void setCameraPosition(){
		if(currentCar == null)
		{//if human player car was destroyed
			return;
		}
		
		// Lerp with t = camDamper*deltaTime: at 60 fps t is about 0.052, so each frame closes
		// about 5 percent of the gap and the camera trails the car.
		if(Time.timeSinceLevelLoad > 1)
		{//camera has a delay
		
			// The camera sits at world height 20, 20 units toward negative x from the car, at the
			// car's z.
			camPosVect = new Vector3(Mathf.Lerp(camPosVect.x, currentCar.transform.position.x - 20, 
				camDamper * Time.deltaTime), 20, Mathf.Lerp(camPosVect.z, 
				currentCar.transform.position.z , camDamper * Time.deltaTime));
			currentCamera.transform.position = camPosVect;
			// The look point leads the car by a third of its velocity: at 30 units per second
			// along z it aims 10 units ahead.
			vectLookAt = new Vector3(Mathf.Lerp(vectLookAt.x, currentCar.transform.position.x + currentCar.rigidbody.velocity.x/3, 
				camDamper * Time.deltaTime), Mathf.Lerp(vectLookAt.y, currentCar.transform.position.y + currentCar.rigidbody.velocity.y/3, 
				camDamper * Time.deltaTime), Mathf.Lerp(vectLookAt.z, currentCar.transform.position.z + currentCar.rigidbody.velocity.z/3, 
				camDamper * Time.deltaTime));
				currentCamera.transform.LookAt(vectLookAt);
		}else
		{//camera starts at correct position
			camPosVect = new Vector3(currentCar.transform.position.x - 20, 20, currentCar.transform.position.z);
			currentCamera.transform.position = camPosVect;
			vectLookAt = new Vector3(currentCar.transform.position.x + currentCar.rigidbody.velocity.x/3, 
				currentCar.transform.position.y + currentCar.rigidbody.velocity.y/3, 
				currentCar.transform.position.z + currentCar.rigidbody.velocity.z/3);
			currentCamera.transform.LookAt(vectLookAt);
		}
	}
	
	public void setPlayerCar(int carId){
		instantiatePlayerCarX(carId);
	}
	
	private void InstantiateOnStart(){
		// PlayerPrefs.GetInt returns 0 when the key is unset, so the first prefab is the default.
		int carId = PlayerPrefs.GetInt("PlayerSetHood");
		setPlayerCar(carId);
	}
}
