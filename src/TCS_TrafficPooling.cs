/*
 * Exposes the traffic pool, found by a scene scan, and its player transform.
 */
using UnityEngine;

public class TCS_TrafficPooling : MonoBehaviour {

	public static TCS_TrafficPooling Instance => FindObjectOfType<TCS_TrafficPooling>();

	public Transform playerVehicle;

}
