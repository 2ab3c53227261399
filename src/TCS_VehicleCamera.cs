/*
 * Holds the camera's distance, height and reverse flag, and the player car passed to SetPlayerCar.
 */
using UnityEngine;

public class TCS_VehicleCamera : MonoBehaviour {

	public float distance = 6f;

	public float height = 2f;

	public bool reverseCam = true;

	internal GameObject playerCar;

	public void SetPlayerCar(GameObject player)
	{
		playerCar = player;
	}

}
