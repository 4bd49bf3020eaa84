/*
 * Connects the game to the current Android activity, which it looks up once in Awake and then
 * drives with method calls by name. On startup it asks the activity for an ad strategy number.
 * GetJudgmentNumberAds stores that number in ggval and in PlayerPrefs, and GetJudgeLanguageType
 * does the same for the language index. ggval decides what the Escape key does: strategies 1 to 3
 * show an interstitial, each behind its own flag that a coroutine turns back on after a delay.
 * Strategy 4 starts a repeating interstitial instead. Reward and payment callbacks turn a code
 * string into calls on the UIControler, SDKManager and GoManager singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public AndroidJavaClass _jc;
    public AndroidJavaObject _jo;
    public bool isAds_GG0;
    public bool isAds_GG1;
    public bool isAds_GG2;
    public bool isAds_GG3;
    public bool isAds_GG4;
    /// <summary>
    /// Takes the values 0 to 4, and only through GetJudgmentNumberAds. Any string it does not
    /// recognise leaves this at 0.
    /// </summary>
    public int ggval = 0;  //全局广告参数（判断是否为广告）
    /// <summary>
    /// Set in Awake, so if more than one AdsManager wakes, the last one to do so wins.
    /// </summary>
    public static AdsManager instance;
    public string ggValSave = "GGValSave";
    public string languageTypeSave = "LanguageTypeSave";
    /// <summary>
    /// One cooldown flag for each Escape strategy. A flag is true when that strategy may show its
    /// next interstitial.
    /// </summary>
    public bool isCanShowInsert_1 = false;
    public bool isCanShowInsert_2 = false;
    public bool isCanShowInsert_3 = false;
    public int languageType = 0;//文字字典  0 Chinese 1 English
    private void Awake()
    {
        instance = this;
        // Every later _jo.Call depends on these two lines having run. No method in this class
        // checks _jo for null.
        _jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _jo = _jc.GetStatic<AndroidJavaObject>("currentActivity");//用get函数 从unityplayer静态函数，获取到activity
        // Asks the activity for the ad strategy. The reply is handled by GetJudgmentNumberAds,
        // which takes the number as a string.
        _jo.Call("GetAdNum");
    }
    // Start is called before the first frame update
    void Start()
    {
        isCanShowInsert_1 = true;
        isCanShowInsert_2 = true;
        isCanShowInsert_3 = true;
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button also arrives as KeyCode.Escape, so this branch handles both.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored unless the scene holds an object named exactly UIManager.
            if (GameObject.Find("UIManager") != null)
            {
                Debug.Log("是否能战是广告" + isCanShowInsert_3.ToString());
                // Strategies 0 and 4 show no interstitial here, but they still fall through to
                // ExitAds below.
                if (ggval == 1)
                {
                    if (isCanShowInsert_1)
                    {
                        CommonInsertAdsShow();
                        isCanShowInsert_1 = false;
                        // The coroutine is started by its string name, so renaming ResetTimeGG1
                        // without updating this string silently stops the flag from resetting.
                        StartCoroutine("ResetTimeGG1");
                    }
                }
                else if (ggval == 2)
                {
                    if (isCanShowInsert_2)
                    {
                        CommonInsertAdsShow();
                        isCanShowInsert_2 = false;
                        StartCoroutine("ResetTimeGG2");
                    }
                }
                else if (ggval == 3)
                {
                    if (isCanShowInsert_3)
                    {
                        CommonInsertAdsShow();
                        isCanShowInsert_3 = false;
                        // ResetTime waits 0 seconds, so strategy 3 turns its flag back on almost
                        // at once and has effectively no cooldown.
                        StartCoroutine("ResetTime");
                    }
                }
                // Runs on every Escape press that passes the UIManager check, whether or not an ad
                // was shown.
                ExitAds();
            }
        }
    }
    public void ShowInsertAdGG4()
    {
        // Shows an ad at once and then every 30 seconds. Nothing in this class cancels it, and
        // each extra call adds another schedule of its own.
        InvokeRepeating("CommonInsertAdsShow", 0, 30);
    }

    /// <summary>
    /// 获取android返回给unity广告位置系数
    /// </summary>
    /// <param name="adsNum"></param>
    public void GetJudgmentNumberAds(string adsNum)
    {
        Debug.Log("广告策略" + adsNum);
        // The match is on the exact string, so input such as " 1" or "01" falls to the final else
        // and becomes strategy 0.
        if (adsNum == "0")
        {
            isAds_GG0 = true;
            ggval = 0;
            // The value is saved under the ggValSave key. Nothing in this class reads it back.
            PlayerPrefs.SetInt(ggValSave, ggval);
        }
        else if (adsNum == "1")
        {
            isAds_GG1 = true;
            ggval = 1;
            PlayerPrefs.SetInt(ggValSave, ggval);
        }
        else if (adsNum == "2")
        {
            isAds_GG2 = true;
            ggval = 2;
            PlayerPrefs.SetInt(ggValSave, ggval);
        }
        else if (adsNum == "3")
        {
            isAds_GG3 = true;
            ggval = 3;
            PlayerPrefs.SetInt(ggValSave, ggval);
        }
        else if (adsNum == "4")
        {
            isAds_GG4 = true;
            ggval = 4;
            PlayerPrefs.SetInt(ggValSave, ggval);
            // After a 30-second delay ShowInsertAdGG4 shows an ad straight away, so ads appear at
            // about 30, 60, 90 seconds and so on after this callback.
            this.Invoke("ShowInsertAdGG4", 30);
        }
        else
        {
            isAds_GG0 = true;
            ggval = 0;
            PlayerPrefs.SetInt(ggValSave, ggval);
        }
    }
    /// <summary>
    /// 当前系统语言回调
    /// </summary>
    /// <param name="langNum"></param>
    public void GetJudgeLanguageType(string langNum)
    {
        Debug.Log("当前系统语言种类" + langNum);
        // Unrecognised values default to 1 (English), whereas the ad strategy defaults to 0.
        if (langNum == "0")
        {
            //目前是汉语
            languageType = 0;
            // The value is saved under the languageTypeSave key, which is separate from ggValSave.
            PlayerPrefs.SetInt(languageTypeSave,languageType);

        }
        else if (langNum == "1")
        {
            //目前是英语
            languageType = 1;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else if (langNum == "2")
        {
            //目前是繁体
            languageType = 2;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else if (langNum == "3")
        {
            //目前是法语
            languageType = 3;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else if (langNum == "4")
        {
            //目前是德语
            languageType = 4;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else if (langNum == "5")
        {
            //目前是西班牙
            languageType = 5;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else if (langNum == "6")
        {
            //目前是意大利
            languageType = 6;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else if (langNum == "7")
        {
            //目前是葡萄牙
            languageType = 7;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
        else
        {
            //默认是英语
            languageType = 1;
            PlayerPrefs.SetInt(languageTypeSave, languageType);
        }
    }

    /// <summary>
    /// Resets the strategy 3 flag that Update cleared.
    /// </summary>
    IEnumerator ResetTime()
    {
        yield return new WaitForSeconds(0f);
        isCanShowInsert_3 = true;

    }
    IEnumerator ResetTimeGG1()
    {
        // Strategy 1 allows at most one Escape interstitial every 80 seconds.
        yield return new WaitForSeconds(80f);
        isCanShowInsert_1 = true;

    }

    IEnumerator ResetTimeGG2()
    {
        // Strategy 2 allows at most one Escape interstitial every 30 seconds.
        yield return new WaitForSeconds(30f);
        isCanShowInsert_2 = true;

    }


    /// <summary>
    /// 视频预加载
    /// </summary>
    public void PreLoadVideo()
    {
        _jo.Call("PreLoadVideo");
    }

    /// <summary>
    /// 普通通用广告插屏回调
    /// </summary>
    /// <param name="num"></param>
    public void UnCommonvideoAdsShow(int num)
    {
        // Passes num through unchanged to the activity's ShowInsertGG1.
        _jo.Call("ShowInsertGG1", num);
    }
    /// <summary>
    /// 关卡解锁视频回调广告助力回调
    /// </summary>
    /// <param name="reward"></param>
    public void Invinciable(string reward)
    {
        // The reward string is ignored. The grant depends only on which callback was invoked.
        UIControler.instence.InvincivbleCall("");
    }
    /// <summary>
    /// 广告加载次数回调
    /// </summary>
    /// <param name="reward"></param>
    public void HoisitingCapacity(string reward)
    {
        SDKManager._instance.AddLevelCall("");
    }
    /// <summary>
    /// 跑酷视频回调
    /// </summary>
    /// <param name="reward"></param>
    public void SkinUnlock_Run(string reward)
    {
        // Not reachable from GivePayProp. It runs only when this method is called directly.
        SDKManager._instance.unLockSkinCall("");

    }
    /// <summary>
    /// 城市添加人数
    /// </summary>
    /// <param name="reward"></param>
    public void AddPeople_City(string reward)
    {
        GoManager._instance.AddPedestrianCall("");

    }
    /// <summary>
    /// 城市解锁
    /// </summary>
    /// <param name="reward"></param>
    public void SkinUnlock_City(string reward)
    {
        GoManager._instance.UnlockingCapCall("");
    }
    /// <summary>
    /// 普通广告展现
    /// </summary>
    public void CommonInsertAdsShow()
    {
        _jo.Call("ShowAdsGG");
    }

    public void BannerShow()
    {
        _jo.Call("showBanner");
    }
    /// <summary>
    /// 内购付费点击
    /// </summary>
    /// <param name="id"></param>
    /// <param name="price"></param>
    /// <param name="propName"></param>
    public void PayProp(int id, float price, string propName)
    {
        // Sends the item id, price and name to the activity's GetPayTypeNum. The result comes back
        // through the callbacks below.
        _jo.Call("GetPayTypeNum", id, price, propName);
    }
    public void PayAfterCheck()
    {
        _jo.Call("PaySelectAds");
    }

    /// <summary>
    /// 失败补点击回调自主验证
    /// </summary>
    /// <param name="reward"></param>
    public void OnPayReissueAds(string reward)
    {
        // Uses the same grant path as GetAdsClickCallBack, so both routes hand out identical
        // rewards for the same code.
        GivePayProp(reward);
    }
    /// <summary>
    /// 广告真实点击回调
    /// </summary>
    /// <param name="reward"></param>
    public void GetAdsClickCallBack(string reward)
    {
        Debug.Log("相应订单payID" + reward);
        GivePayProp(reward);
    }

    /// <summary>
    /// 付费数据发放
    /// </summary>
    /// <param name="s"></param>
    public void GivePayProp(string s)
    {
        // Code "0" grants invincibility, "1" grants HoisitingCapacity and "2" adds city
        // pedestrians. Any other string, including null, grants nothing.
        switch (s)
        {
            case "0":
                Invinciable("");
                break;
            case "1":
                HoisitingCapacity("");
                break;
            case "2":
                AddPeople_City("");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 发放失败清除
    /// </summary>
    /// <param name="data"></param>
    public void CrearPayData(string data)
    {
        print("清除支付数据" + data);
        // Resets three reward-related PlayerPrefs keys to 0. Neither the ad strategy key nor the
        // language key is touched.
        PlayerPrefs.SetInt("AddLevelTime", 0);
        PlayerPrefs.SetInt("isInvincibleTime",0);
        PlayerPrefs.SetInt("AddTenPerple",0);
    }
    public void ExitAds()
    {
        _jo.Call("ExitGame");
    }

    public void SureExitGame(bool s)
    {
        Debug.Log("确认退出" + s);
        // Quits whatever the value of s.
        Application.Quit();
    }

    /// <summary>
    /// 更多游戏调用
    /// </summary>
    public void MoreGame()
    {
        _jo.Call("MoreGame");
    }

    /// <summary>
    /// 隐私条款
    /// </summary>
    public void privacy()
    {
        _jo.Call("privacy");
    }

    //文字字典

    public string[] chineseLanguage = new string[] { "您获胜了!", "点击领取免费获得此皮肤", "拖动屏幕走动", "单击抓起对手", "双击将对手扔出去", "连点屏幕挣脱","返回","游戏失败","点 击 继 续","是否返回主界面？","确定","取消"};
    /// <summary>
    /// Used in parallel with chineseLanguage: the same index holds the same text in each, and both
    /// arrays have 12 entries. Any entry added to one must be added at the same position in the
    /// other.
    /// </summary>
    public string[] englishLanguage = new string[] { "You Won!", "Click to get this skin for free", "Drag the screen around", "Click to grab the opponent", "Double click to throw the opponent out", "The dot screen breaks free","Return", "Game Failure", "Continue", "Do you want to return to the main interface?","Determine", "Cancel"};
}
