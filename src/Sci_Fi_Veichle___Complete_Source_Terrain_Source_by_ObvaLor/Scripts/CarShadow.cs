/*
 * Spawns a shadow object from a prefab, and each frame places it at the car, turned only by the
 * car's yaw. The GeneralManager is looked up from "menu" on the first frame with a shadow, and the
 * shadow is destroyed on a later frame if it reports a slow device; after that Update returns
 * early.
 */
using UnityEngine;

public class CarShadow : MonoBehaviour
{
	public GameObject shadowPrefab;
	public GameObject car;
		
	private GameObject instantiatedShadow;
	
	private GeneralManager generalManager;
	
	
 	void Start ()
    {
		instantiatedShadow = Instantiate(shadowPrefab, Vector3.up, Quaternion.identity) as GameObject;
	}

	void Update ()
	{
		if(instantiatedShadow != null)
		{
			instantiatedShadow.transform.position = car.transform.position;
    		// Starting from identity and adding only the yaw keeps the shadow flat while the car
    		// pitches or rolls.
    		instantiatedShadow.transform.rotation = Quaternion.identity;
			instantiatedShadow.transform.Rotate(Vector3.up * car.transform.rotation.eulerAngles.y );
		}
		else
			return;
	
		
		if(generalManager != null)
		{
			if(generalManager.isSlowDevice)
			{
				Destroy(instantiatedShadow);
				instantiatedShadow = null;
			}//if slow device
		}//if
		else
		{
			GameObject managers = GameObject.Find("menu");
			generalManager = managers.GetComponent<GeneralManager>();
		}			
	}
}
