/*
 * Lists the selectable vehicles, each wrapping the TCS_PlayerHandler on a vehicle object.
 */
using UnityEngine;

public class TCS_PlayerVehicles : MonoBehaviour {

	public static TCS_PlayerVehicles Instance => FindObjectOfType<TCS_PlayerVehicles>();

	public Vehicle[] vehicles;

	public class Vehicle
	{
		public TCS_PlayerHandler vehicle;
	}

}
