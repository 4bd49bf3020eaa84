/*
 * Builds the end-of-round scoreboard and runs the same every-second-visit interstitial check as
 * the other result screens. Start destroys the player guide objects held by StartPanel, fills the
 * ranking rows from GoManager's player list and marks the game as over. The continue button clears
 * that mark, increments the InCityMainScene counter and loads MainScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour {
	public static GameOverPanel _instance;
	public Transform items;
	public Sprite itemSprite;
	// Use this for initialization
	void Start () {
		
		// Each guide object is destroyed and then the list is cleared, so StartPanel holds no
		// references to destroyed objects.
		if (StartPanel._instance.arrIndicationArr.Count != 0)
		{
			for (int i = 0; i < StartPanel._instance.arrIndicationArr.Count; i++)
			{
				Destroy(StartPanel._instance.arrIndicationArr[i]);//执行销毁玩家指引物的方法
			}
			StartPanel._instance.arrIndicationArr.Clear();
		}
		RankList();
		StartPanel._instance.isGameOver = true;
		UIManager.inResultTimes++;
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
	/// Each coroutine restores its AdsManager flag after the wait. The zero-second wait resumes on
	/// the next frame, while variants 1 and 2 stay blocked for 80 s and 30 s.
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
	/// <summary>
	/// Row i of items is filled from playerList[i], so the list must have at least as many entries
	/// as items has children, and the list order is the display order. Each row must contain a
	/// child named "Itme" plus its 1-based index, e.g. "Itme1" for row 0.
	/// </summary>
	void RankList() {
		for (int i = 0; i < items.childCount; i++)
		{
			
			Transform child = items.GetChild(i).Find("Itme" + (i + 1));
			// An entry with Player_Control gets itemSprite, white text and AllManager.playerName
			// as its name. Any other entry must carry EnemyAI_Control.
			if (GoManager._instance.playerList[i].GetComponent<Player_Control>() != null)
			{
				child.GetComponent<Image>().sprite =itemSprite;
				child.Find("Image").GetComponent<Image>().color = Color.white;
				child.Find("takeCount").GetComponent<Text>().color = Color.white;
				child.Find("x").GetComponent<Text>().color = Color.white;
				child.Find("name").GetComponent<Text>().color = Color.white;
				child.Find("takeCount").GetComponent<Text>().text = GoManager._instance.playerList[i].GetComponent<Player_Control>().takeCount.ToString();
				child.Find("name").GetComponent<Text>().text = AllManager.playerName;
				// dieImg is only ever switched on here, marking entries whose alive flag is false.
				if (!GoManager._instance.playerList[i].GetComponent<Player_Control>().isPlayerBeing)
				{
					child.Find("dieImg").gameObject.SetActive(true);
				}
				
			}
			else
			{
				child.Find("takeCount").GetComponent<Text>().text = GoManager._instance.playerList[i].GetComponent<EnemyAI_Control>().takeCount.ToString();
				child.Find("name").GetComponent<Text>().text = GoManager._instance.playerList[i].GetComponent<EnemyAI_Control>().enemyName;
				if (!GoManager._instance.playerList[i].GetComponent<EnemyAI_Control>().isEnemyBeing)
				{
					child.Find("dieImg").gameObject.SetActive(true);
				}
			}
		}
	}

    public void OnCotinueButton()
    {
        StartPanel._instance.isGameOver = false;
		int runValue = PlayerPrefs.GetInt("InCityMainScene");
		runValue++;
		PlayerPrefs.SetInt("InCityMainScene", runValue);
		SceneManager.LoadScene("MainScene");
	}
}
