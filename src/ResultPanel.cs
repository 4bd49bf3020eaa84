/*
 * Result screen shown after a level. On enable, it hides the game panel, advances and saves the
 * level counter, and runs the every-second-visit interstitial check using UIControler's ggVal and
 * counter. Start then decides whether to offer a locked skin. It does this by finding the first
 * non-'j' character in SDKManager's texture unlock string and putting that texture on the display
 * model. The free-skin button requests a video ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour
{
	public GameObject showTheContainer;
	public Transform headParent;
	public GameObject gamePanel;
	public GameObject jlPanel;
	GameObject model;
	private void OnEnable()
	{
		print(transform.name);
		gamePanel.SetActive(false);
		// customsNum cycles 0, 1, 2: from 2 the increment gives 3, which resets to 0. The result
		// is saved under "customsNum".
		UIControler.customsNum++;//记录关卡数
		if (UIControler.customsNum >= 3)
		{
			UIControler.customsNum = 0;
		}
		PlayerPrefs.SetInt("customsNum", UIControler.customsNum);//判断执行小游戏关卡数的方法
		UIControler.inResultPanel++;//记录关卡结算次数
		// Visits are counted in UIControler.inResultPanel. The ad check runs on the second visit,
		// and then the counter resets to 0.
		if (UIControler.inResultPanel >= 2)
		{
			if (UIControler.instence.ggVal == 1 && AdsManager.instance.isCanShowInsert_1)
			{
				Debug.Log("展示插屏广告");
				AdsManager.instance.CommonInsertAdsShow();
				AdsManager.instance.isCanShowInsert_1 = false;
				StartCoroutine("ResetTimeGG1");

			}
			if (UIControler.instence.ggVal == 2 && AdsManager.instance.isCanShowInsert_2)
			{
				Debug.Log("展示插屏广告");
				AdsManager.instance.CommonInsertAdsShow();
				AdsManager.instance.isCanShowInsert_2 = false;
				StartCoroutine("ResetTimeGG2");
			}
			if (UIControler.instence.ggVal == 3 && AdsManager.instance.isCanShowInsert_3)
			{
				Debug.Log("展示插屏广告");
				AdsManager.instance.CommonInsertAdsShow();
				AdsManager.instance.isCanShowInsert_3 = false;
				StartCoroutine("ResetTime");
			}
			UIControler.inResultPanel = 0;
		}
		else if (UIControler.inResultPanel >= 2)
		{
			UIControler.inResultPanel = 0;
		}
	}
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
	private void Start()
	{
		// A ggVal of 0 hides the reward panel and skin display. Start runs after OnEnable, so the
		// ad logic there has already run.
		if (UIControler.instence.ggVal == 0)
		{
			jlPanel.SetActive(false);
			showTheContainer.SetActive(false);
		}
		model = showTheContainer.transform.Find("Model_1").gameObject;
		ShowSkinLock();
	}
	/// <summary>
	/// Returns true only when every character is 'j'; an empty string also returns true.
	/// </summary>
	public bool IsAllJ(string str)
	{
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] != 'j')
				return false;
		}
		return true;
	}
	/// <summary>
	/// The panel is hidden when the GGValSave preference is 0 or no skin is locked. Otherwise, the
	/// first non-'j' index i loads texture man(i+1), shows the model and stores i in
	/// SDKManager.skinLockNum. For example, with "j123456789AB", i is 1 and man2 is loaded.
	/// </summary>
	void ShowSkinLock()
	{
		if (PlayerPrefs.GetInt("GGValSave") == 0 || IsAllJ(SDKManager._instance.textureUnLockStr))
		{
			showTheContainer.SetActive(false);
			jlPanel.SetActive(false);
			return;
		}
		print("成功！！！");
		for (int i = 0; i < SDKManager._instance.textureUnLockStr.Length; i++)
		{
			if (SDKManager._instance.textureUnLockStr[i] != 'j')
			{
				print(model.name + "" + i);
				model.transform.Find("Character").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Material/enemyNew/man" + (i + 1));
				showTheContainer.SetActive(true);
				SDKManager._instance.skinLockNum = i;
				break;
			}
		}
	}
	//免费领取皮肤事件
	public void OnFreeGetSkin()
	{
		// Plays a video ad with argument 3. SDKManager.unLockSkinCall unlocks the skin at
		// skinLockNum, the index set by ShowSkinLock.
		AdsManager.instance.UnCommonvideoAdsShow(3);
	}
}
