/*
 * When this panel is enabled, it hides the game panel and plays an interstitial with argument 1 if
 * Manager's ggType is 1, 2 or 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour {
	public GameObject gamePanel;
	private void OnEnable()
	{
		gamePanel.SetActive(false);
		if (Manager._instance.ggType == 1 || Manager._instance.ggType == 2)
		{
			Manager._instance.InterstitialPlay(1);
		}
		if (Manager._instance.ggType == 3)
		{
			Manager._instance.InterstitialPlay(1);
		}
	}
}
