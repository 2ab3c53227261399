/*
 * Holds a time scale setting; Instance finds the component by a scene scan on each access.
 */
using UnityEngine;

public class TCS_Properties : MonoBehaviour {

	public static TCS_Properties Instance => FindObjectOfType<TCS_Properties>();

	public float timeScale = 1f;

}
