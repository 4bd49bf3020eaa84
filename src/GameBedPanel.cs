/*
 * On start, this screen counts visits in the static UIManager.inResultTimes and, on every second
 * visit, shows an interstitial picked by UIManager's ggVal if that variant's AdsManager flag
 * allows it. Showing an ad clears the flag, and a coroutine started by name sets it back after a
 * wait. The continue button increments the saved InCityMainScene counter and loads MainScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameBedPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIManager.inResultTimes++;
        // The counter resets to 0 after this check whether or not an ad played. It goes 0 to 1 (no
        // check), then to 2 (check, reset), so the check runs on every second visit.
        if (UIManager.inResultTimes >= 2)
        {
			if (UIManager._instance.ggVal == 1 && AdsManager.instance.isCanShowInsert_1)
			{
				Debug.Log("展示插屏广告");
				AdsManager.instance.CommonInsertAdsShow();
				AdsManager.instance.isCanShowInsert_1 = false;
				StartCoroutine("ResetTimeGG1");
			}
			if (UIManager._instance.ggVal == 2 && AdsManager.instance.isCanShowInsert_2)
			{
				Debug.Log("展示插屏广告");
				AdsManager.instance.CommonInsertAdsShow();
				AdsManager.instance.isCanShowInsert_2 = false;
				StartCoroutine("ResetTimeGG2");
			}
			if (UIManager._instance.ggVal == 3 && AdsManager.instance.isCanShowInsert_3)
			{
				Debug.Log("展示插屏广告");
				AdsManager.instance.CommonInsertAdsShow();
				AdsManager.instance.isCanShowInsert_3 = false;
				StartCoroutine("ResetTime");
			}
            UIManager.inResultTimes = 0;
        }
    }
    /// <summary>
    /// A zero-second wait resumes on the next frame, so variant 3 is blocked only briefly; variants
    /// 1 and 2 wait 80 s and 30 s. These coroutines run on this component and stop if it is
    /// destroyed before they finish.
    /// </summary>
    IEnumerator ResetTime()
    {
		yield return new WaitForSeconds(0);
        AdsManager.instance.isCanShowInsert_3 = true;
    }
	IEnumerator ResetTimeGG1()
	{
		yield return new WaitForSeconds(80);
		AdsManager.instance.isCanShowInsert_1 = true;
	}
	IEnumerator ResetTimeGG2()
	{
		yield return new WaitForSeconds(30);
		AdsManager.instance.isCanShowInsert_2 = true;
	}
    public void OnContinueButton()
    {
		int runValue = PlayerPrefs.GetInt("InCityMainScene");
		runValue++;
		PlayerPrefs.SetInt("InCityMainScene", runValue);
		SceneManager.LoadScene("MainScene");
    }
}
