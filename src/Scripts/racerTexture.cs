/*
 * Loads the texture named "Racer" plus the number stored under "OpoSuit" and the car's name (0
 * when unset), and applies it as the racer's main texture.
 */
using UnityEngine;

public class racerTexture : MonoBehaviour {

	public GameObject racerObject;
	public GameObject carObject;

	
	void Start () {

		Debug.Log("Melvelin log: Car name on texture load = : "+carObject.name);
		
		int opoNumber = PlayerPrefs.GetInt("OpoSuit" + carObject.name);
		Debug.Log("Melvelin log: Texture id = : "+opoNumber);

		Texture mTexture = Resources.Load("Racer" + opoNumber) as Texture;
		racerObject.renderer.material.SetTexture("_MainTex", mTexture);		
	}
}
