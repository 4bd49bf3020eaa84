/*
 * Hides this panel on cancel; on OK it increments the saved InCityMainScene counter and loads
 * MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EscPanel : MonoBehaviour
{
	public void OnCancelButton()
	{
		gameObject.SetActive(false);
	}
	public void OnOkButton()
	{
		int runValue = PlayerPrefs.GetInt("InCityMainScene");
		runValue++;
		PlayerPrefs.SetInt("InCityMainScene", runValue);
		SceneManager.LoadScene("MainScene");
	}
}
