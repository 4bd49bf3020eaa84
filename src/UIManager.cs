/*
 * Holds the round's UI. Awake reads the ad mode ggVal, which GoManager's Start also reads. Start
 * counts scene entries in PlayerPrefs and preloads video when ads are on. The first frame may show
 * an interstitial under per-mode cooldowns. StartTimer runs a countdown that ends by saving a new
 * best score, showing the interstitial and swapping to the game-over panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI控制类
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager _instance;

    Player_Control playerCs;
    /// <summary>
    /// 游戏结束界面
    /// </summary>
    public GameObject gameOverPanel;
    /// <summary>
    /// 游戏中界面
    /// </summary>
    public GameObject playingPanel;

    /// <summary>
    /// 计时器
    /// </summary>
    public GameObject timer;
    /// <summary>
    /// 秒数
    /// </summary>
    public Text timeSecond_Text;
    /// <summary>
    /// Tens digit of the seconds; timeSecond_Text shows the ones digit. For example, 47 shows 4 and
    /// 7.
    /// </summary>
    public Text timeSScond_Text;

    /// <summary>
    /// 分钟
    /// </summary>
    public Text timeMinute_Text;

    int timeMinute = 2;
    int timeSecond;

    /// <summary>
    /// Start raises it to at least 1, so Update's first branch runs on the first frame and then
    /// zeroes it. Whether an ad shows depends only on the mode's flag at that moment.
    /// </summary>
    public int inMainSceneTimes;

    /// <summary>
    /// 那种广告开关
    /// </summary>
    public int ggVal;

    //进入结算界面的次数
    public static int inResultTimes;

    /// <summary>
    /// 判断时间是否到
    /// </summary>
    public bool isTimeOut;

    private void Awake()
    {
        _instance = this;
        // A value of 0 turns off video preloading here and the banner in GoManager.Start.
        ggVal = PlayerPrefs.GetInt("GGValSave");
    }

    private void Start()
    {
        playerCs = GameObject.Find("Waimai").transform.GetComponent<Player_Control>();

        inMainSceneTimes = PlayerPrefs.GetInt("InCityMainScene");
        inMainSceneTimes++;
        PlayerPrefs.SetInt("InCityMainScene", inMainSceneTimes);

        if (ggVal != 0)
        {
            AdsManager.instance.PreLoadVideo();
        }
    }

    private void Update()
    {
        if (inMainSceneTimes >= 1)//设置主页面插屏多久构造一次
        {
            if (ggVal == 1)
            {

                if (AdsManager.instance.isCanShowInsert_1)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_1 = false;
                    StartCoroutine("ResetTimeGG1");
                    inMainSceneTimes = 0;
                    PlayerPrefs.SetInt("InCityMainScene", inMainSceneTimes);
                }
            }
            else if (ggVal == 2)
            {
                if (AdsManager.instance.isCanShowInsert_2)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_2 = false;
                    StartCoroutine("ResetTimeGG2");
                    inMainSceneTimes = 0;
                    PlayerPrefs.SetInt("InCityMainScene", inMainSceneTimes);
                }
                
            }
            else if (ggVal == 3)
            {
                if (AdsManager.instance.isCanShowInsert_3)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_3 = false;
                    StartCoroutine("ResetTime");

                }
                
            }
            // Zeroed even when the flag blocked the ad, so an entry never carries over to a later
            // frame.
            inMainSceneTimes = 0;
            PlayerPrefs.SetInt("InCityMainScene", inMainSceneTimes);
        }
        else if (inMainSceneTimes >= 3)
        {
            inMainSceneTimes = 0;
            PlayerPrefs.SetInt("InCityMainScene", inMainSceneTimes);
        }
    }
    IEnumerator ResetTime()
    {
        yield return new WaitForSeconds(0f);
        AdsManager.instance.isCanShowInsert_3 = true;
    }
    IEnumerator ResetTimeGG1()
    {
        yield return new WaitForSeconds(80f);
        AdsManager.instance.isCanShowInsert_1 = true;
    }
    IEnumerator ResetTimeGG2()
    {
        yield return new WaitForSeconds(30f);
        AdsManager.instance.isCanShowInsert_2 = true;
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    void SetSecond()
    {
        // Starts at 1:59 regardless of the field's initial 2.
        timeMinute = 1;
        timeSecond = 59;
        timeSecond_Text.text = (timeSecond % 10).ToString();
        timeSScond_Text.text = (timeSecond / 10).ToString();
        timeMinute_Text.text = timeMinute.ToString();
        // The first tick comes 1 s later, and StartTimer adds another 1 s before this. The round
        // therefore ends about 121 s after StartTimer.
        InvokeRepeating("CountDownSecond", 1, 1f);
    }
    //数秒方法
    void CountDownSecond()
    {
        // Once time is up the repeating call keeps firing, and this guard makes each later call do
        // nothing.
        if (timeMinute == 0 && timeSecond == 0)
        {
            return;
        }
        timeSecond--;
        // Trace: from 1:01 the next tick reaches 0 with minutes left, so timeMinute becomes 0 and
        // timeSecond becomes 60. The display reads 1:00 for one second; the next tick shows 0:59
        // while SubTimeMinute updates the minute digit.
        if (timeSecond == 0)
        {
            if (timeMinute == 0)
            {
                timeSecond_Text.text = 0 + "";
                timeSScond_Text.text = 0 + "";
                print("时间到");
                GoManager._instance.ShowInertAd(1);

                // Only a takeCount above the saved best is written, through GoManager's JSON save.
                if (playerCs.takeCount > AllManager.topScore)
                {
                    AllManager.topScore = playerCs.takeCount;
                    GoManager._instance.SaveJson();
                }

                isTimeOut = true;
                playingPanel.SetActive(false);
                gameOverPanel.SetActive(true);
                playerCs.playerMsguUIPanel.SetActive(false);
                playerCs.joystick.SetActive(false);
                GoManager._instance.StopAllCoroutines();//结束所有协程
                AudioManager._instance.GameWinMusic_Play();
                return;
            }
            else
            {
                timeMinute -= 1;
                Invoke("SubTimeMinute", 1f);
                timeSecond_Text.text = 0 + "";
                timeSScond_Text.text = 0 + "";
                timeSecond = 60;

            }
        }
        else
        {
            timeSecond_Text.text = (timeSecond % 10).ToString();
            timeSScond_Text.text = (timeSecond / 10).ToString();
        }

    }
    void SubTimeMinute()
    {
        timeMinute_Text.text = timeMinute.ToString();
    }


    public void StartTimer()
    {
        // A one-second delay before SetSecond shows 1:59 and starts the per-second countdown.
        Invoke("SetSecond", 1f);
    }

}
