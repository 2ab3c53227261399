/*
 * Exposes the coin pool, found by a scene scan, and its player transform.
 */
using UnityEngine;

public class TCS_CoinsPooling : MonoBehaviour {

	public static TCS_CoinsPooling Instance => FindObjectOfType<TCS_CoinsPooling>();

	public Transform playerVehicle;

}
