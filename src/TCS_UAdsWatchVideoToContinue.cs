/*
 * Holds an offer's content object, and ShowContent only activates it.
 */
using UnityEngine;

public class TCS_UAdsWatchVideoToContinue : MonoBehaviour {

	public GameObject content;

	public void ShowContent()
	{
		content.SetActive(true);
	}

}
