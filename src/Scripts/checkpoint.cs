using UnityEngine;

public class checkpoint : MonoBehaviour {

    private GeneralManager generalManager;
    private InRaceManager inRaceManager;
    private int id;


	// Use this for initialization
	void Start () {
        GameObject go = GameObject.Find("Finish");
        inRaceManager = go.GetComponent<InRaceManager>();

		// The object name must hold only digits after its first ten characters, or Substring or
		// int.Parse throws.
		string tmpStr = name.Substring(10);			// so this should get number in string
		
		id = int.Parse(tmpStr); // get number in Int -> this will update our variable "id"
	}

    void OnTriggerEnter(Collider other)
    { 
       if (!other.name.StartsWith("inRaceCar")) // "If it is really the car" option
            return;  // if not then terminate this function

       inRaceManager.checkpointEvent(other.name, id);

    }
}
