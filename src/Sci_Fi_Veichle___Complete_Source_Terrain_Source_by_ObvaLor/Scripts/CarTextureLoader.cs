/*
 * Gives a car body a texture chosen by carType. A table shared by all instances is used to avoid
 * handing the same texture number to two cars of one type. The car whose name matches the human
 * player always gets a set texture, and all four wheels share one random texture.
 */
using UnityEngine;

public class CarTextureLoader : MonoBehaviour
{
	public GameObject carObject;
	public GameObject wheelObject1;
	public GameObject wheelObject2;
	public GameObject wheelObject3;
	public GameObject wheelObject4;
	
	//carType - 0 Car, 1 Jeep, 2 Truck
	public int carType;
	
	public static int carsLoaded = 0;
	
	/// <summary>
	/// First index is carType (0 to 2); second is the texture number minus 1. Being static, it
	/// persists across instances until zeroTextures clears it.
	/// </summary>
	public static bool[,] texturesUsed;
	
	void Start () 
	{
		
		if(texturesUsed == null)
		{
			texturesUsed = new bool[3, 6];
			zeroTextures();
		}
		string baseNameCar = null;
		if(carType == 0)
			baseNameCar = "CarText";
		if(carType == 1)
			baseNameCar = "JeepText";
		if(carType == 2)
			baseNameCar = "TruckText";
		
		int textureId = 0;
		
		int texture = 0;
		
		//make some textures as used, since we have not my own used textures yet
		texturesUsed[0,5] = true;
		
		texturesUsed[1,2] = true;
		
		texturesUsed[2,5] = true;
		
		Debug.Log("carsLoaded = " +carsLoaded);
		
			// Truncating a float from 1.0 to 6.99 gives a whole number from 1 to 6; for example,
			// 4.7 gives texture 4. If that one is taken, the loop takes the first free number; if
			// all six are taken, the random pick stays.
			texture = (int)Random.Range(1.0f, 6.99f);
			if(texturesUsed[carType, texture-1])
			{
				for(textureId = 0; textureId < 6; textureId++)
				{
					if( ! texturesUsed[carType, textureId])
					{
						texturesUsed[carType, textureId] = true;
						texture = textureId+1;
						break;
					}
				}
			}//if texture is used
			else
				texturesUsed[carType, texture-1] = true;
		
		// Counts loaded cars, wrapping to 0 after five; here it is only logged.
		carsLoaded++;
		if(carsLoaded >= 5)
			carsLoaded = 0;
		
		
		//check if this is a player
		GameObject managers = GameObject.Find("menu");
		LeagueData leagueData = managers.GetComponent<LeagueData>();
		
		string playerName = "inRaceCar" + leagueData.humanPlayerName;
		
		// Player car: texture 6, or 3 for the jeep type.
		if(gameObject.name.CompareTo(playerName) == 0)
		{
	        texture = 6;
			if(carType == 1)
				texture = 3;
		}
		
		Texture textCar = Resources.Load(baseNameCar + texture) as Texture;
		carObject.renderer.material.SetTexture("_MainTex",textCar);
		
		Texture textWheel = null;
		if(carType == 0)
		{
			texture = (int)Random.Range(1.0f, 6.99f);
			textWheel = Resources.Load("WheelText" + texture) as Texture;
		}
		if(carType == 1)
		{
			// Jeep wheels have only two textures: the range gives 1 or 2.
			texture = (int)Random.Range(1.0f, 2.99f);
			textWheel = Resources.Load("JeepWheelText" + texture) as Texture;
		}
		if(carType == 2)
		{
			texture = (int)Random.Range(1.0f, 6.99f);
			textWheel = Resources.Load("TRUCKW" + texture) as Texture;
		}
		wheelObject1.renderer.material.SetTexture("_MainTex",textWheel);
		wheelObject2.renderer.material.SetTexture("_MainTex",textWheel);
		wheelObject3.renderer.material.SetTexture("_MainTex",textWheel);
		wheelObject4.renderer.material.SetTexture("_MainTex",textWheel);
	}
	
	/// <summary>
	/// Clears the whole 3-by-6 table; the outer loop walks the texture index and the inner loop the
	/// car type.
	/// </summary>
	public static void zeroTextures()
	{
        carsLoaded = 0;
		for(int carId = 0; carId < 6; carId++)
		{
			for(int textureId = 0; textureId < 3; textureId++)
			{
				texturesUsed[textureId, carId] = false;
			}
		}
	}
}
