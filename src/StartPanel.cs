/*
 * Drives the start screen: at startup it picks a random player name, saves it, and localizes texts
 * and sprites from the saved language. When UIManager's ggVal is 0, it also hides the ad-related
 * buttons and unlocks every hat. The left and right buttons step a 1-to-10 selection. With the
 * colour toggle on, that selection changes and saves the skin material and may show an
 * interstitial ad; with it off, only the hat lock display changes. SwitchTheHat keeps the lock
 * image in step with AllManager.capLockList, and the start button refuses to begin while that
 * image shows; otherwise it starts the timer and the player and hides this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using System.IO;

/// <summary>
/// 游戏开始脚本
/// </summary>
public class StartPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened panel is the one other scripts reach.
    /// </summary>
    public static StartPanel _instance;

    public GameObject settingPanel;
    public Transform player;
    /// <summary>
    /// Fetched in Start, so it stays null until Start has run; OnStartGameButton uses it to set the
    /// player's name label.
    /// </summary>
    private Player_Control playerCs;
    //枚举数组
    public List<int> enemySkinIndexArr = new List<int>();

    public List<GameObject> arrIndicationArr = new List<GameObject>();

    public InputField nameInputFile;
    public GameObject AdButton;
    public GameObject toggles;
    //激励广告相关面板
    public GameObject stimulateUIs;

    //新增10人的按钮
    public GameObject startAddPeo;
    /// <summary>
    /// SwitchTheHat shows this only for a locked entry while ggVal is nonzero; Start hides it when
    /// ggVal is 0 or the lock image is hidden.
    /// </summary>
    public GameObject unLockSkin;

    [HideInInspector]
    public bool isStartGame;

    public Text topScoreLabel;

    //颜色/帽子切换
    public Toggle colorTogglel;
    public Toggle capToggle;
    /// <summary>
    /// Its visibility is the lock state: Start reads activeSelf and OnStartGameButton reads
    /// activeInHierarchy.
    /// </summary>
    public Image lockimg;
    public Button ulockButton;

    //皮肤材质数组
    public Material[] skinMaterialArr;

    //玩家手上的帽子个数
    private int playerCapNum = 1;

    public bool isGameOver;
    //是否是中文界面：0==中文，1==英文
    public int languageType;

    //需要替换的图片列表image
    public Image logo;
    public Image startBtn;
    public Image startWdBtn;
    public Image startSjBut;
    public Text nameText;

    public Image noTime;
    public Button continueBtn;
    //需要替换的图片列表image
    public Sprite[] changeSprArr;

    public Text clickContinue; public Text failedText; public Text returnMainText;
    public Text okText; public Text cancelText;

    /// <summary>
    /// Filled only by ReadJson with the parsed root of the language file.
    /// </summary>
    JsonData json;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key never saved, so a first run gets language 0. Find
    /// needs a child named PlayerChlidrens under player, or the log line throws.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        Debug.Log("小弟人数" + player.transform.Find("PlayerChlidrens").childCount);
        languageType = PlayerPrefs.GetInt("LanguageTypeSave");
    }
    // Start is called before the first frame update
    void Start()
    {
        //开始的时候，名字随机取值
        int randomIndex = Random.Range(0, AllManager.enemyNameArray.Length);
        // The index is drawn from enemyNameArray's length but also used on enemyNameArrayEnglish,
        // so the English array must be at least as long. The chosen name is saved at once, so each
        // launch replaces the previous player name.
        if (languageType == 0)
        {
            if (AllManager.enemyNameArray[randomIndex] != null)
            {
                AllManager.playerName = AllManager.enemyNameArray[randomIndex];
                GoManager._instance.SaveJson();
            }
        }
        else
        {
            if (AllManager.enemyNameArrayEnglish[randomIndex] != null)
            {
                AllManager.playerName = AllManager.enemyNameArrayEnglish[randomIndex];
                GoManager._instance.SaveJson();
            }
        }

        nameInputFile.text = AllManager.playerName;
        nameText.text = AllManager.playerName;
        playerCs = player.GetComponent<Player_Control>();
        //获取顶级得分,并显示
        topScoreLabel.text = AllManager.topScore.ToString();
        // With ggVal 0 every capLockList entry is cleared, so every selection counts as unlocked
        // and SwitchTheHat never shows the lock.
        if (UIManager._instance.ggVal == 0)
        {
            startAddPeo.SetActive(false);
            unLockSkin.SetActive(false);
            stimulateUIs.SetActive(false);
            for (int i = 0; i < AllManager.capLockList.Count; i++)
            {
                if (AllManager.capLockList[i] == true)
                {
                    AllManager.capLockList[i] = false;
                }
            }
        }
        // Keeps the unlock button hidden whenever the lock image is hidden, whatever the Inspector
        // set.
        if (lockimg.gameObject.activeSelf == false)
        {
            unLockSkin.SetActive(false);
        }

        // Language 0 maps to sprite set 1 (slots 0 to 5), any other value to set 2 (slots 6 to
        // 11).
        if (languageType == 0)
        {
            ChangeLanguageSpr(1);
        }
        else
        {
            ChangeLanguageSpr(2);
        }
        ChangeText();
    }

    //读取Json
    public void ReadJson()
    {
        print("语言jSON++++" + Application.dataPath);
        // Reads the whole file from the Resources folder under Application.dataPath and parses it
        // with LitJson; json[0][0] is the first entry of the root's first element.
        StreamReader sr = new StreamReader(Application.dataPath + "/Resources/moreLangusge.json");
        string jsonStr = sr.ReadToEnd();
        sr.Close();
        print("JSON的string" + jsonStr);
        json = JsonMapper.ToObject(jsonStr);
        print("语言jSON" + json[0][0]);
    }

    //替换字符
    public void ChangeText()
    {
        // Uses entries 7 to 11 of the language lists, so each list needs at least twelve entries.
        if (languageType == 0)
        {
            clickContinue.text = AdsManager.instance.chineseLanguage[8];
            failedText.text = AdsManager.instance.chineseLanguage[7];
            returnMainText.text = AdsManager.instance.chineseLanguage[9];
            okText.text = AdsManager.instance.chineseLanguage[10];
            cancelText.text = AdsManager.instance.chineseLanguage[11];
        }
        else
        {
            clickContinue.text = AdsManager.instance.englishLanguage[8];
            failedText.text = AdsManager.instance.englishLanguage[7];
            returnMainText.text = AdsManager.instance.englishLanguage[9];
            okText.text = AdsManager.instance.englishLanguage[10];
            cancelText.text = AdsManager.instance.englishLanguage[11];
        }
    }
    //切换语言的图片
    public void ChangeLanguageSpr(int type)
    {
        // Each set takes six consecutive sprites, so changeSprArr needs twelve; a type other than
        // 1 or 2 leaves every sprite unchanged.
        if (type == 1)
        {
            logo.sprite = changeSprArr[0];
            startBtn.sprite = changeSprArr[1];
            startWdBtn.sprite = changeSprArr[2];
            startSjBut.sprite = changeSprArr[3];
            noTime.sprite = changeSprArr[4];
            continueBtn.GetComponent<Image>().sprite = changeSprArr[5];
        }
        else if (type == 2)
        {
            logo.sprite = changeSprArr[6];
            startBtn.sprite = changeSprArr[7];
            startWdBtn.sprite = changeSprArr[8];
            startSjBut.sprite = changeSprArr[9];
            noTime.sprite = changeSprArr[10];
            continueBtn.GetComponent<Image>().sprite = changeSprArr[11];
        }
    }

    public void OnSettingButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        settingPanel.SetActive(true);
    }

    /// <summary>
    /// 游戏开始按钮
    /// </summary>
    public void OnStartGameButton()
    {
        AudioManager._instance.ButtonAudio_Play();

        // The list is reset and seeded with the saved skin index before the lock check, so even a
        // refused start leaves it holding just that one index.
        enemySkinIndexArr.Clear();
        //把玩家手上的帽子索引加入到敌人皮肤的数组里面，从而使敌人不生成与玩家重复的皮肤（原因：点击开始时先清空列表中的皮肤，然后玩家的皮肤再变化）
        int playerSkinIndex = PlayerPrefs.GetInt("SkinMaterIndex");
        Debug.Log("玩家皮肤ID" + playerSkinIndex);
        enemySkinIndexArr.Add(playerSkinIndex);

        // activeInHierarchy is false when any parent is hidden, so a lock image under an inactive
        // parent does not block the start.
        if (lockimg.gameObject.activeInHierarchy == true)
        {
            if (languageType == 0)
            {
                GoManager._instance.ShowHint("该道具还未解锁！");
            }
            else
            {
                GoManager._instance.ShowHint("Not Unlock！");
            }
            return;
           
        }

        PlayerPrefs.SetInt("AddTenPerple", 0);

        isStartGame = true;
        AllManager.isGetCap = true;

        // Takes the current 1-based selection, e.g. 10 after one left press from the initial 1.
        AllManager.selectCapNum = playerCapNum;
        UIManager._instance.timer.SetActive(true);
        UIManager._instance.StartTimer();
        playerCs.nameLabel.text = AllManager.playerName;
        player.GetComponent<Player_Control>().PlayerStart();
        gameObject.SetActive(false);
        // SaveJson is still called after this panel has been hidden.
        GoManager._instance.SaveJson();
    }

    //切换帽子的开关
    private void SwitchTheHat(int index)
    {
        // index is 1-based like playerCapNum, so index 1 checks capLockList[0]. A locked entry
        // with ggVal 0 changes nothing, and the lock image keeps its previous state.
        // unlockingCapNum receives the 0-based locked entry for GoManager.
        if (AllManager.capLockList[index - 1] == false)
        {
            lockimg.gameObject.SetActive(false);
            unLockSkin.SetActive(false);
        }
        else
        {
            if (UIManager._instance.ggVal != 0)
            {
                GoManager._instance.unlockingCapNum = index - 1;  
                lockimg.gameObject.SetActive(true); 
                unLockSkin.SetActive(true); 
            }
        }
    }

    /// <summary>
    /// 左按钮切换颜色
    /// </summary>
    public void OnLeftSelectColorButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        // The selection wraps within 1 to 10 in both modes, one per capLockList entry.
        if (colorTogglel.isOn == true)
        {
            // Stepping left from 1 wraps to 10; otherwise the value drops by one, e.g. 4 to 3.
            if (playerCapNum == 1)
            {
                playerCapNum = 10;
            }
            else
            {
                playerCapNum--;
            }

            // Only even selections can trigger an interstitial. Each ggVal has its own flag,
            // cleared when the ad shows and restored by its coroutine. So ggVal 1 shows at most
            // one ad per 80 s, ggVal 2 one per 30 s, and ggVal 3 one after a zero-second wait.
            if (playerCapNum % 2 == 0)
            {
                if (UIManager._instance.ggVal == 1 && AdsManager.instance.isCanShowInsert_1 == true)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_1 = false;
                    StartCoroutine("ResetTimeGG1");

                }
                if (UIManager._instance.ggVal == 2 && AdsManager.instance.isCanShowInsert_2 == true)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_2 = false;
                    StartCoroutine("ResetTimeGG2");

                }
                if (UIManager._instance.ggVal == 3 && AdsManager.instance.isCanShowInsert_3 == true)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_3 = false;
                    StartCoroutine("ResetTime");

                }
            }

            SwitchTheHat(playerCapNum);
            // The preview shows the chosen material even when it is locked. Only an unlocked
            // choice is stored on the player and saved; a locked one falls back to material 0.
            // E.g. selection 3 with capLockList[2] true previews skinMaterialArr[2] but saves
            // index 0.
            player.gameObject.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = skinMaterialArr[playerCapNum - 1];
            if (AllManager.capLockList[playerCapNum - 1] == false)
            {
                playerCs.playerMaterial = skinMaterialArr[playerCapNum - 1];
                PlayerPrefs.SetInt("SkinMaterIndex", playerCapNum - 1);
            }
            else
            {
                playerCs.playerMaterial = skinMaterialArr[0];
                PlayerPrefs.SetInt("SkinMaterIndex", 0);
            }
        }
        else
        {
            // In hat mode only the selection and the lock display change: no material, no saved
            // index, no ad.
            if (playerCapNum == 1)
            {
                playerCapNum = 10;
            }
            else
            {
                playerCapNum--;
            }
            SwitchTheHat(playerCapNum);
        }
    }

    /// <summary>
    /// These coroutines are started by name, so their method names must match the strings passed to
    /// StartCoroutine.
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
    /// 右按钮切换颜色
    /// </summary>
    public void OnRightSelectColorButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        if (colorTogglel.isOn == true)
        {
            // Mirrors the left button: both modes wrap 10 to 1, with the same ad and save rules.
            if (playerCapNum == 10)
            {
                playerCapNum = 1;
            }
            else
            {
                playerCapNum++;
            }

            if (playerCapNum % 2 == 0)
            {
                if (UIManager._instance.ggVal == 1 && AdsManager.instance.isCanShowInsert_1 == true)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_1 = false;
                    StartCoroutine("ResetTimeGG1");

                }
                if (UIManager._instance.ggVal == 2 && AdsManager.instance.isCanShowInsert_2 == true)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_2 = false;
                    StartCoroutine("ResetTimeGG2");

                }
                if (UIManager._instance.ggVal == 3 && AdsManager.instance.isCanShowInsert_3 == true)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_3 = false;
                    StartCoroutine("ResetTime");

                }
            }

            SwitchTheHat(playerCapNum);
            print("更换模型的皮肤所在" + player.gameObject.transform.GetChild(1).name);
            // Child 1 of the player must carry a SkinnedMeshRenderer; the left button uses the
            // same child index.
            player.gameObject.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = skinMaterialArr[playerCapNum - 1];
            if (AllManager.capLockList[playerCapNum - 1] == false)
            {
                playerCs.playerMaterial = skinMaterialArr[playerCapNum - 1];
                PlayerPrefs.SetInt("SkinMaterIndex", playerCapNum - 1);
            }
            else
            {
                playerCs.playerMaterial = skinMaterialArr[0];
                PlayerPrefs.SetInt("SkinMaterIndex", 0);
            }
        }
        else
        {
            if (playerCapNum == 10)
            {
                playerCapNum = 1;
            }
            else
            {
                playerCapNum++;
            }
            SwitchTheHat(playerCapNum);
        }
    }

    /// <summary>
    /// Any nonzero adNum shows the button, including negative values.
    /// </summary>
    public void ShowAdButton()
    {
        AdButton.SetActive(AllManager.adNum != 0);
    }

    #region 挑战不成功激励视频广告逻辑

    public void OnReturnMainScene()
    {
        // Loads the scene by its name, so a scene named play1 must be in the build settings.
        SceneManager.LoadScene("play1");
    }
    #endregion
}
