/*
 * Exposes the road pool, found by a scene scan, and its reference transform.
 */
using UnityEngine;

public class TCS_RoadPooling : MonoBehaviour {

	public static TCS_RoadPooling Instance => FindObjectOfType<TCS_RoadPooling>();

	public Transform reference;

}
