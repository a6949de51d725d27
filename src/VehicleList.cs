/*
 * Loads one player vehicle prefab per enum member from Resources during Awake, and exposes them
 * through a singleton found lazily in the scene.
 */
using UnityEngine;

public class VehicleList : MonoBehaviour 
{
	static VehicleList _Instance;
	public static VehicleList Instance
	{
		get
		{
			if(_Instance == null)
				_Instance = FindObjectOfType<VehicleList>();

			return _Instance;
		}
	}

	internal GameObject[] playerCars;

	internal enum Vehicle_List { SuperCar1, SuperCar2, SuperCar3, SuperCar4, SuperCar5}; 
	internal Vehicle_List _vehicleList;

	void Awake()
	{
		playerCars = new GameObject[System.Enum.GetValues(typeof(Vehicle_List)).Length];

		for(int i = 0; i < playerCars.Length; i++)
		{
			// Passing i as the enum value works because the members keep their default values 0 to
			// 4; a prefab missing from the folder leaves null in that slot.
			playerCars[i] = Resources.Load("PlayerVehicles/"+System.Enum.GetName(typeof(Vehicle_List),i),typeof(GameObject)) as GameObject;
		}
	
	}
}
