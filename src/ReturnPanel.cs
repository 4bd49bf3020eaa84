/*
 * Confirmation panel for returning to the main menu. Every physics step, it reads the saved
 * language and sets the prompt and button sprites from allArr: entries 0 and 1 for language 0, and
 * 2 and 3 otherwise. Confirming plays an interstitial for ggType 2 or 3, increments InRunMainScene
 * and loads build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReturnPanel : MonoBehaviour
{
	public int languageType;
	public Text text;
	public Button sureBtn;
	public Button noBtn;
	public Sprite[] allArr;
	void Start()
	{
		
	}

	private void FixedUpdate()
	{
		languageType = PlayerPrefs.GetInt("LanguageTypeSave");
		if (languageType == 0)
		{
			text.text = "是否返回主界面？";
			sureBtn.GetComponent<Image>().sprite = allArr[0];
			noBtn.GetComponent<Image>().sprite = allArr[1];
		}
		else
		{
			text.text = "Do you want to return to the main interface?";
			sureBtn.GetComponent<Image>().sprite = allArr[2];
			noBtn.GetComponent<Image>().sprite = allArr[3];
		}
	}
	public void OnClose()
	{
		gameObject.SetActive(false);
	}
	public void OnReturnMainPanel()
	{
		if (Manager._instance.ggType == 2 )
		{
			Manager._instance.InterstitialPlay(1);
		}
		if (Manager._instance.ggType == 3)
		{
			Manager._instance.InterstitialPlay(1);
		}
		int runValue = PlayerPrefs.GetInt("InRunMainScene");
		runValue++;
		PlayerPrefs.SetInt("InRunMainScene", runValue);
		SceneManager.LoadScene(1);
	}
}
