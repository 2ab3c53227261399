/*
 * Show activates the panel's content and writes the title and the coin count; Instance scans the
 * scene on each access.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_GameOverPanel : MonoBehaviour {

	public static TCS_GameOverPanel Instance => FindObjectOfType<TCS_GameOverPanel>();

	public GameObject content;

	public Text titleText;

	public Text coinsText;

	public void Show(string title, int coins)
	{
		content.SetActive(true);
		titleText.text = title;
		coinsText.text = coins.ToString();
	}

}
