using UnityEngine;

// Cars and their parts that the player bought in the arcade, kept in PlayerPrefs.
// Cars 0-2 are the cars, 3-5 the jeeps; parts: 0 engine, 1 suspension, 2 mass, each bought up to level 3.
public class ArcadeCarsData {

	private int carsCount = 6;
	private int partsCount = 3;

	public void resetCarData(){
		for (int i = 0; i < carsCount; i++) {
			PlayerPrefs.SetInt("ArcadeCar" + i + "Bought", 0);
			for (int j = 0; j < partsCount; j++) {
				PlayerPrefs.SetInt("ArcadeCar" + i + "Part" + j, 0);
			}
		}
	}

	public bool playerHasCar(int carId){
		return PlayerPrefs.GetInt("ArcadeCar" + carId + "Bought") == 1;
	}

	public int playerHasPart(int carId, int partId){
		return PlayerPrefs.GetInt("ArcadeCar" + carId + "Part" + partId);
	}

	public void carBought(int carId){
		PlayerPrefs.SetInt("ArcadeCar" + carId + "Bought", 1);
	}

	public void partBought(int carId, int partId, int level){
		PlayerPrefs.SetInt("ArcadeCar" + carId + "Part" + partId, level);
	}
}
