// Stand-in for the third-party car controller.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {

	public float highspeedsteerAngle;

	public bool canControl, lightsOn, engineRunning = true;

	void EnableController() { canControl = true; }

	void EnableLights() { lightsOn = true; }

	void EnableEngine() { engineRunning = true; }

	void DisableEngine() { engineRunning = false; }

}
