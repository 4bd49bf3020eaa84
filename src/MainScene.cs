/*
 * Main menu of the game. Start seeds two play counters in PlayerPrefs, shows a banner if any of
 * four AdsManager flags is set, and applies the saved language. The language is stored under
 * "LanguageTypeSave" as 0 or 1, while ChangeLanguage takes 1 or 2. FixedUpdate reapplies the
 * stored value every physics step, so a value written elsewhere shows up within one step. The
 * scene buttons show the slider and load a scene asynchronously. The focus handler records when
 * the app leaves the foreground and, after a long enough absence, shows one interstitial gated by
 * a per-slot flag that a coroutine later restores.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;


public class MainScene : MonoBehaviour
{
    public Slider loading_Silder;                                //进小游戏中的 加载 进度条
    public GameObject moreGamesBtn;                              //点击 更多游戏
    public GameObject privacyBtn;                                //点击 隐私协议
    public Image logo;                                           //logo
    public Button selectLanguage;   //选择语言按钮
    public GameObject languagePan;  //语言选择界面
    public Button wrestlingMode;  //选择比赛模式
    public Button deliverMode;
    public Text title;

    public Button chineseBtn;        //选择中文
    public Button englishBtn;       //选择 english

    /// <summary>
    /// ChangeLanguage reads indices 0 to 3 for Chinese and 6 to 9 for English, so the array needs
    /// at least ten entries; indices 4 and 5 are not read here.
    /// </summary>
    public Sprite[] changeSprArr;   //修改的图片文字    “请选择语言”,“选择语言”按钮,“搬砖模式”,“城市模式”
    int inRunMainSceneTimes;        //进入搬砖的次数
    int inCityMainSceneTimes;       //进入城市模式的次数

    /// <summary>
    /// Written only when focus is lost and compared against the current real time when focus
    /// returns.
    /// </summary>
    float startHitTime;                //进入后台的时刻
    float time;                        //时间
    /// <summary>
    /// Overwritten from PlayerPrefs every FixedUpdate, so a value set on this field in the
    /// Inspector does not last.
    /// </summary>
    public int languageType;           //语言的种类   0---中文  1---英语  
    public bool isChangeLanuage;       //是否同步
    string moreGamesURL = "https://app.cdo.oppomobile.com/home/game/simple";    //更多应用链接

    JsonData json;                     //json对象


    // Start is called before the first frame update
    void Start()
    {

        // The counters are seeded only when the key is missing, so stored counts survive later
        // launches.
        if (!PlayerPrefs.HasKey("InRunMainScene"))
        {
            PlayerPrefs.SetInt("InRunMainScene", 0);
        }
        if (!PlayerPrefs.HasKey("InCityMainScene"))
        {
            PlayerPrefs.SetInt("InCityMainScene", 0);
        }

        if (AdsManager.instance.isAds_GG1 || AdsManager.instance.isAds_GG2 || AdsManager.instance.isAds_GG3 || AdsManager.instance.isAds_GG4)
        {
           AdsManager.instance.BannerShow();
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first launch gets Chinese (type 1).
        // Any other stored value selects English (type 2).
        languageType = PlayerPrefs.GetInt("LanguageTypeSave");
        if (PlayerPrefs.GetInt("LanguageTypeSave") == 0)
        {
            print("中文");
            ChangeLanguage(1);
        }
        else
        {
            ChangeLanguage(2);
        }
    }


    public void ReadJson()
    {
        print("语言jSON++++" + Application.dataPath);
        // Reads the whole file in one synchronous call and parses it with LitJson. The log below
        // indexes json[0][0], so the top-level value must have a first element that can itself be
        // indexed.
        StreamReader reader = new StreamReader(Application.dataPath + "/Resources/moreLangusge.json");//实例化一个reader对象依据文件流通过操作文件对象返回文件路径（读取路径下的文件）
        string jsonStr = reader.ReadToEnd();
        reader.Close();

        print("JSON的string" + jsonStr);
        json = JsonMapper.ToObject(jsonStr);


        print("语言jSON" + json[0][0]);


    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        // ChangeLanguage writes back 0 or 1, so after one step any nonzero stored value has become
        // 1.
        languageType = PlayerPrefs.GetInt("LanguageTypeSave");
        if(languageType == 0)
        {
            ChangeLanguage(1);
        }
        else
        {
            ChangeLanguage(2);
        }
    }


    IEnumerator scaleBtn()
    {
        // Shrinks the button to 80 percent for one second and then restores full scale.
        moreGamesBtn.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        yield return new WaitForSeconds(1f);
        moreGamesBtn.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 游戏进入后台
    /// </summary>
    /// <param name="focus"></param>
    private void OnApplicationFocus(bool focus)
    {
        if (focus)              //回到了前台
        {
            Debug.Log("进入前台");
            //进入后台大于10 s 后回到前台时，展示插屏
            if ((Time.realtimeSinceStartup - startHitTime) >= 10)
            {
                // ggval picks which slot's flag gates the ad. Each branch clears its flag and
                // starts a coroutine that sets it back: after 80 s for slot 1, 30 s for slot 2,
                // and after a zero-second wait for slot 3.
                if (AdsManager.instance.ggval == 1)    //只有 第一个广告是 插屏 且在占屏的时候
                {
                    if (AdsManager.instance.isCanShowInsert_1 == true)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_1 = false;
                        // The coroutines are started by name, so these strings must match the
                        // method names exactly.
                        StartCoroutine("ResetTimeGG1");
                    }
                }
                if (AdsManager.instance.ggval == 2)    //只有 第一个广告是 插屏 且在占屏的时候
                {
                    if (AdsManager.instance.isCanShowInsert_2 == true)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_2 = false;
                        StartCoroutine("ResetTimeGG2");
                    }

                }
                if (AdsManager.instance.ggval == 3)           //第一个广告不是插屏
                {
                    if (AdsManager.instance.isCanShowInsert_3 == true)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_3 = false;
                        StartCoroutine("ResetTime");
                    }
                }
            }

        }
        else               //进入了后台  ，记录当前的时刻
        {
            Debug.Log("进入后台");           //记录进入后台的时刻
            // realtimeSinceStartup keeps counting while the app is paused, unlike Time.time, so
            // the difference measures the real time spent in the background.
            startHitTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// 重置插屏广告的时间 3 的情况
    /// </summary>
    /// <returns></returns>
    IEnumerator ResetTime()
    {
        yield return new WaitForSeconds(0f);
        AdsManager.instance.isCanShowInsert_3 = true;
    }


    /// <summary>
    /// 重置插屏广告的时间 1 的情况
    /// </summary>
    /// <returns></returns>
    IEnumerator ResetTimeGG1()
    {
        yield return new WaitForSeconds(80f);
        AdsManager.instance.isCanShowInsert_1 = true;
    }

    /// <summary>
    /// 重置插屏广告的时间 2 的情况
    /// </summary>
    /// <returns></returns>
    IEnumerator ResetTimeGG2()
    {
        yield return new WaitForSeconds(30f);
        AdsManager.instance.isCanShowInsert_2 = true;
    }

    /// <summary>
    /// 打开 搬砖 游戏
    /// </summary>
    public void OnOpenRunGame()
    {
        // The slider is made visible before loading starts, because Loading_CR writes its value
        // every frame.
        if (!loading_Silder.gameObject.activeSelf)
        {
            loading_Silder.gameObject.SetActive(true);
        }
        StartCoroutine(Loading_CR("Play"));
    }

    /// <summary>
    /// 打开 城市 游戏
    /// </summary>
    public void OnOpenCityGame()
    {
        if (!loading_Silder.gameObject.activeSelf)
        {
            loading_Silder.gameObject.SetActive(true);
        }
        StartCoroutine(Loading_CR("MainScene"));
    }

    /// <summary>
    /// 点击 更多游戏
    /// </summary>
    public void OnMoreGames()
    {
        AdsManager.instance.MoreGame();
    }

    /// <summary>
    /// 点击 隐私条例
    /// </summary>
    public void onPrivacy()
    {
        AdsManager.instance.privacy();
    }


    /// <summary>
    /// 加载进游戏
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    IEnumerator Loading_CR(string sceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName); //返回异步对象

        // The slider is given the raw async.progress, which ranges from 0 to 1, so the slider's
        // range should match. Unity's progress can stall near 0.9 until the new scene activates.
        while (!async.isDone)//异步对象isDone属性表示是否加载完毕
        {
            loading_Silder.value = async.progress;
            yield return null;
        }
    }

    /// <summary>
    /// 弹出语言选择界面
    /// </summary>
    public void OnOpenSelectLanPan()
    {
        languagePan.SetActive(true);
    }

    /// <summary>
    /// 关闭选择语言界面
    /// </summary>
    public void OnCloseSelectLanPan()
    {
        languagePan.SetActive(false);
    }


    /// <summary>
    /// 修改语言种类
    /// </summary>   type = 1--中文   type = 2--英语
    public void ChangeLanguage(int type)
    {
        // Any type other than 1 or 2 changes nothing, including the saved preference.
        if (type == 1)
        {
            logo.sprite = changeSprArr[0];
            selectLanguage.GetComponent<Image>().sprite = changeSprArr[1];
            wrestlingMode.GetComponent<Image>().sprite = changeSprArr[2];
            deliverMode.GetComponent<Image>().sprite = changeSprArr[3];
            title.text = "请选择你的语言";
            // The saved value is one less than the type argument, which is why Start and
            // FixedUpdate map a stored 0 back to ChangeLanguage(1).
            PlayerPrefs.SetInt("LanguageTypeSave", 0);
        }
        else if (type == 2)
        {
            logo.sprite = changeSprArr[6];
            selectLanguage.GetComponent<Image>().sprite = changeSprArr[7];
            wrestlingMode.GetComponent<Image>().sprite = changeSprArr[8];
            deliverMode.GetComponent<Image>().sprite = changeSprArr[9];
            title.text = "Please Select Your Language";
            PlayerPrefs.SetInt("LanguageTypeSave", 1);
            print("当前语言种类" + PlayerPrefs.GetInt("LanguageTypeSave"));
        }
        
    }
}
