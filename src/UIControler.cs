/*
 * Runs the main-menu and match-start screen: it restores saved settings from PlayerPrefs,
 * localises texts and sprites, and lets the player browse body textures and head props. The start
 * button triggers a three-second countdown, after which StartAction spawns eight named enemies on
 * the active map and hands control to Manager. State shared across scene loads lives in
 * PlayerPrefs keys (language, ad mode, map index, skin index, invincibility, scene-visit count)
 * and in the static fields. Interstitial ads are gated by flags on AdsManager that coroutines here
 * re-enable after a delay chosen by ggVal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIControler : MonoBehaviour
{
    public CameraManager cameraManager;
    public GameObject mainPanel;
    public GameObject resultPanel;
    /// <summary>
    /// Static handle set in Awake; the last UIControler to wake overwrites it.
    /// </summary>
    public static UIControler instence;

    public Transform enemyPoint;

    public Material[] arr;

    /// <summary>
    /// Index of the body texture being previewed, kept within 0..11 by setPlayerSkin, which maps it
    /// to Material/enemyNew/man1..man12.
    /// </summary>
    int skinCount = 0;

    public GameObject sound1;
    public GameObject sound2;


    /// <summary>
    /// Countdown value shown on TimerLabel; Timer decrements it once per second and startGame
    /// resets it to 3.
    /// </summary>
    private int timer = 3;

    [HideInInspector]
    public bool isPause = true;
    [HideInInspector]
    //玩家
    public PlayerControler player;
    public Text TimerLabel;

    public GameObject Hint;

    /// <summary>
    /// Stays true until backClick, so only the first startGame on this instance schedules the
    /// repeating Timer call; later calls reuse the running schedule.
    /// </summary>
    bool isOne = true;

    /// <summary>
    /// 1 means sound on, 0 means muted; mirrors the "audioSource" PlayerPrefs key.
    /// </summary>
    public int PlayAudio = 1;

    [HideInInspector]
    public int sceneType = 0;

    /// <summary>
    /// Counts skin-button presses across both skin modes; every even count attempts an
    /// interstitial.
    /// </summary>
    int skinCountBtCount;

    [HideInInspector]
    public static int customsNum = 0;
    [HideInInspector]
    public static int inResultPanel;
    /// <summary>
    /// Number of playable maps; Awake wraps any saved customsNum at or above this back to 0.
    /// </summary>
    int mapCount = 3;
    public Transform maps;


    public GameObject enemys;

    /// <summary>
    /// 1 browses body textures, 2 browses head props; set by the two toggles.
    /// </summary>
    int skinTypeNum = 1;
    public GameObject failPanel;
    public AudioSource bgm;
    public AudioSource click;
    public GameObject jlStartButton;
    public GameObject jlAddLvButton;
    public GameObject jlcolorButton;
    public GameObject jlSkinButton;
    public Transform startButton;
    public InputField inputField;
    public GameObject gamePanel;
    public GameObject stuggleImg;
    public Transform headParent;

    public GameObject yanwuRight;
    public GameObject yanwuLeft;

    /// <summary>
    /// Index of the head prop being previewed, kept within 0..12; 0 means no head object is
    /// attached.
    /// </summary>
    int skinCount2;

    /// <summary>
    /// Copy of the "InRunMainScene" counter; Start increments it so the first Update after a scene
    /// load sees at least 1 and tries an interstitial.
    /// </summary>
    int inMainSceneTimes;

    public Toggle skinToggle;
    public Toggle colorToggle;
    public GameObject lockImg;

    /// <summary>
    /// Ad mode read from "GGValSave": 0 hides the reward buttons and skips video preloading; 1, 2
    /// and 3 pick the interstitial cooldown coroutine.
    /// </summary>
    public int ggVal;

    public int languageType;//0代表中文，其他代表英文

    public Image logo;
    public Image startBtn;
    public Image startWdBtn;
    public Image startSjBut;
    public Text nameText;
    public Button backBtn;
    public Button getSkinBtn;
    public Sprite[] changeSprArr;
    public Text hitText;
    public Text resultText;
    public Text jlHint;
    public Text msg;
    public Text returnText;

    private JsonData json;

    /// <summary>
    /// Sets the static instance first so other components can reach it, then loads language, ad
    /// mode, sound state and map index. Only the map child whose index equals customsNum stays
    /// active; e.g. a saved value of 3 with mapCount 3 wraps to 0 and map 0 is shown.
    /// </summary>
    private void Awake()
    {
        instence = this;
        languageType = PlayerPrefs.GetInt("LanguageTypeSave");
        print("当前语言种类" + languageType);
        ggVal = PlayerPrefs.GetInt("GGValSave");
        AdsManager.instance.PayAfterCheck();
        if (PlayerPrefs.HasKey("audioSource"))
        {
            PlayAudio = PlayerPrefs.GetInt("audioSource");
            // sound1 and sound2 are mutually exclusive indicators; Update later reads
            // sound1.activeSelf as the source of truth for muting.
            if (PlayAudio == 1)
            {
                sound1.SetActive(true);
                sound2.SetActive(false);
            }
            else
            {
                sound2.SetActive(true);
                sound1.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("customsNum"))
        {
            customsNum = PlayerPrefs.GetInt("customsNum");
        }
        if (customsNum >= mapCount)
        {
            customsNum = 0;
        }
        for (int i = 0; i < maps.childCount; i++)
        {
            if (i == customsNum)
            {
                maps.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                maps.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Runs after Awake, so player lookup, button layout and texts use the values Awake loaded. The
    /// name shown in English mode is fixed to "tourists", while the random English name is still
    /// written to "playerName" and used by startGame.
    /// </summary>
    void Start()
    {
        inMainSceneTimes = PlayerPrefs.GetInt("InRunMainScene");
        inMainSceneTimes += 1;
        PlayerPrefs.SetInt("InRunMainScene", inMainSceneTimes);
        player = GameObject.Find("player").GetComponent<PlayerControler>();
        SetJlButton();
        // A new random name is picked on every start. The index comes from
        // AllManager.enemyNameArray's length but is also used on the English array, so both arrays
        // must be the same length.
        int nameIndex = UnityEngine.Random.Range(0, AllManager.enemyNameArray.Length);
        if (languageType == 0)
        {
            if (AllManager.enemyNameArray[nameIndex] != null)
            {
                PlayerPrefs.SetString("playerName", AllManager.enemyNameArray[nameIndex]);
            }
        }
        else
        {
            if (AllManager.enemyNameArrayEnglish[nameIndex] != null)
            {
                PlayerPrefs.SetString("playerName", AllManager.enemyNameArrayEnglish[nameIndex]);
            }
        }
        SDKManager._instance.playerName = PlayerPrefs.GetString("playerName");
        if (languageType == 0)
        {
            inputField.text = SDKManager._instance.playerName;
            nameText.text = SDKManager._instance.playerName;
        }
        else
        {
            inputField.text = "tourists";
            nameText.text = "tourists";
        }
        yanwuRight.SetActive(false);
        yanwuLeft.SetActive(false);
        if (languageType == 0)
        {
            ChangeLanguageSpr(1);
        }
        else
        {
            ChangeLanguageSpr(2);
        }
        changeText();
        int skinIndex = PlayerPrefs.GetInt("SkinIndex");
        // Applies the saved body texture; SkinIndex 0 loads man1, SkinIndex 5 loads man6.
        PlayerControler.instence.transform.Find("Character").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Material/enemyNew/man" + (skinIndex + 1));

        if (ggVal != 0)
        {
            AdsManager.instance.PreLoadVideo();
        }

        // Restores a bought invincibility that has not yet been consumed by StartAction; a first
        // run creates the key with 0.
        if (PlayerPrefs.HasKey("isInvincibleTime"))
        {
            if (PlayerPrefs.GetInt("isInvincibleTime") == 0)
            {
                player.isInvincible = false;
            }
            else
            {
                player.isInvincible = true;
                jlStartButton.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("isInvincibleTime", 0);
        }
    }
    /// <summary>
    /// Reads moreLangusge.json from the Resources folder under Application.dataPath with a
    /// StreamReader and parses it with LitJson into the json field.
    /// </summary>
    public void ReadJson()
    {
        print("语言jSON++++" + Application.dataPath);
        StreamReader sr = new StreamReader(Application.dataPath + "/Resources/moreLangusge.json");
        string str = sr.ReadToEnd();
        sr.Close();
        print("JSON的string" + str);
        json = JsonMapper.ToObject(str);
        print("语言jSON" + json[0][0]);
    }
    /// <summary>
    /// Fills the localised labels from AdsManager's language arrays; both arrays must hold at least
    /// eight entries, and entries 2 to 5 are joined with line breaks into the hint text.
    /// </summary>
    public void changeText()
    {
        if (languageType == 0)
        {
            hitText.text = AdsManager.instance.chineseLanguage[2] + "\n" + AdsManager.instance.chineseLanguage[3] + "\n" + AdsManager.instance.chineseLanguage[4] + "\n" + AdsManager.instance.chineseLanguage[5];
            resultText.text = AdsManager.instance.chineseLanguage[0];
            jlHint.text = AdsManager.instance.chineseLanguage[1];
            msg.text = AdsManager.instance.chineseLanguage[7];
            returnText.text = AdsManager.instance.chineseLanguage[6];
        }
        else
        {
            hitText.text = AdsManager.instance.englishLanguage[2] + "\n" + AdsManager.instance.englishLanguage[3] + "\n" + AdsManager.instance.englishLanguage[4] + "\n" + AdsManager.instance.englishLanguage[5];
            resultText.text = AdsManager.instance.englishLanguage[0];
            jlHint.text = AdsManager.instance.englishLanguage[1];
            msg.text = AdsManager.instance.englishLanguage[7];
            returnText.text = AdsManager.instance.englishLanguage[6];
        }
    }
    /// <summary>
    /// Swaps localised images; changeSprArr must hold at least twelve sprites, with 0–3, 8 and 10
    /// for type 1 and 4–7, 9 and 11 for type 2. Any other type changes nothing.
    /// </summary>
    public void ChangeLanguageSpr(int type)
    {
        if (type == 1)
        {
            logo.sprite = changeSprArr[0];
            startBtn.sprite = changeSprArr[1];
            startWdBtn.sprite = changeSprArr[2];
            startSjBut.sprite = changeSprArr[3];
            backBtn.GetComponent<Image>().sprite = changeSprArr[8];
            getSkinBtn.GetComponent<Image>().sprite = changeSprArr[10];
        }
        else if (type == 2)
        {
            print("英文图片");
            logo.sprite = changeSprArr[4];
            startBtn.sprite = changeSprArr[5];
            startWdBtn.sprite = changeSprArr[6];
            startSjBut.sprite = changeSprArr[7];
            backBtn.GetComponent<Image>().sprite = changeSprArr[9];
            getSkinBtn.GetComponent<Image>().sprite = changeSprArr[11];
        }
    }
    /// <summary>
    /// Reads "GGValSave" directly rather than ggVal; with 0 the reward buttons are hidden and the
    /// start button is moved to x = 0 so it sits centred alone.
    /// </summary>
    public void SetJlButton()
    {
        if (PlayerPrefs.GetInt("GGValSave") == 0)
        {
            jlStartButton.SetActive(false);
            jlAddLvButton.SetActive(false);
            Vector3 v3 = startButton.localPosition;
            v3.x = 0;
            startButton.localPosition = v3;
        }
        else
        {
            jlStartButton.SetActive(true);
            jlAddLvButton.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (sound1.activeSelf)
        {
            bgm.mute = false;
            click.mute = false;
            PlayerPrefs.SetInt("audioSource", 1);
        }
        else
        {
            bgm.mute = true;
            click.mute = true;
            PlayerPrefs.SetInt("audioSource", 0);
        }
        // After an interstitial attempt the counter is reset to 0 and saved, so later frames skip
        // this block until the scene is entered again.
        if (inMainSceneTimes >= 1)
        {
            if (ggVal == 1)
            {
                if (AdsManager.instance.isCanShowInsert_1)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_1 = false;
                    // Coroutines are started by name, so renaming ResetTimeGG1, ResetTimeGG2 or
                    // ResetTime breaks these calls without a compile error.
                    StartCoroutine("ResetTimeGG1");
                }
            }
            if (ggVal == 2)
            {
                if (AdsManager.instance.isCanShowInsert_2)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_2 = false;
                    StartCoroutine("ResetTimeGG2");
                }
            }
            if (ggVal == 3)
            {
                if (AdsManager.instance.isCanShowInsert_3)
                {
                    Debug.Log("展示插屏广告");
                    AdsManager.instance.CommonInsertAdsShow();
                    AdsManager.instance.isCanShowInsert_3 = false;
                    StartCoroutine("ResetTime");
                }
            }
            inMainSceneTimes = 0;
            PlayerPrefs.SetInt("InRunMainScene", inMainSceneTimes);
        }
        else
        {
            if (inMainSceneTimes >= 3)
            {
                inMainSceneTimes = 0;
                PlayerPrefs.SetInt("InRunMainScene", inMainSceneTimes);
            }
        }
        if (mainPanel.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene("play1");
            }
        }
    }

    /// <summary>
    /// Bound to the colour toggle; on activation it switches to body-texture mode and calls
    /// setPlayerSkin(0) to refresh the preview and lock state without moving the index.
    /// </summary>
    public void colorToggleClick(bool ison)
    {
        if (ison)
        {
            skinTypeNum = 1;
            setPlayerSkin(0);
        }
    }


    public void skinToggleClick(bool ison)
    {
        if (ison)
        {
            skinTypeNum = 2;
            setPlayerSkin(0);
        }
    }

    /// <summary>
    /// i is the step added to the current index in the active mode. Each call bumps
    /// skinCountBtCount, so the second, fourth and later presses try an interstitial if the
    /// ggVal-matching flag allows it.
    /// </summary>
    public void setPlayerSkin(int i)
    {
        if (skinTypeNum == 1)
        {
            Material m = PlayerControler.instence.transform.Find("Character").GetComponent<SkinnedMeshRenderer>().materials[0];
            skinCount = skinCount + i;
            skinCountBtCount++;
            if (skinCountBtCount % 2 == 0)
            {
                if (ggVal == 1)
                {
                    if (AdsManager.instance.isCanShowInsert_1)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_1 = false;
                        StartCoroutine("ResetTimeGG1");
                    }
                }
                if (ggVal == 2)
                {
                    if (AdsManager.instance.isCanShowInsert_2)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_2 = false;
                        StartCoroutine("ResetTimeGG2");
                    }
                }
                if (ggVal == 3)
                {
                    if (AdsManager.instance.isCanShowInsert_3)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_3 = false;
                        StartCoroutine("ResetTime");
                    }
                }
            }
            // Wraps in both directions: from 0 with i = -1 the index becomes 11 and loads man12;
            // from 11 with i = 1 it becomes 0 and loads man1.
            if (skinCount < 0)
            {
                skinCount = 11;
            }
            if (skinCount > 11)
            {
                skinCount = 0;
            }
            print("皮肤总长度" + SDKManager._instance.textureUnLockStr.Length);
            // A 'j' at this position of textureUnLockStr marks the texture as unlocked; a locked
            // one is still previewed but SkinIndex is saved as 0 and lockImg makes startGame
            // refuse to start.
            if (SDKManager._instance.textureUnLockStr[skinCount] != 'j')
            {
                lockImg.SetActive(true);
                PlayerPrefs.SetInt("SkinIndex", 0);
            }
            else
            {
                lockImg.SetActive(false);
                PlayerPrefs.SetInt("SkinIndex", skinCount);
            }
            PlayerControler.instence.transform.Find("Character").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Material/enemyNew/man" + (skinCount + 1));


        }
        else if (skinTypeNum == 2)
        {
            skinCountBtCount++;
            if (skinCountBtCount % 2 == 0)
            {
                if (ggVal == 1)
                {
                    if (AdsManager.instance.isCanShowInsert_1)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_1 = false;
                        StartCoroutine("ResetTimeGG1");
                    }
                }
                if (ggVal == 2)
                {
                    if (AdsManager.instance.isCanShowInsert_2)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_2 = false;
                        StartCoroutine("ResetTimeGG2");
                    }
                }
                if (ggVal == 3)
                {
                    if (AdsManager.instance.isCanShowInsert_3)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_3 = false;
                        StartCoroutine("ResetTime");
                    }
                }
            }
            // Head range is 0..12, e.g. stepping back from 0 gives 12 and loads head_13.
            skinCount2 = skinCount2 + i;
            if (skinCount2 < 0)
            {
                skinCount2 = 12;
            }
            if (skinCount2 > 12)
            {
                skinCount2 = 0;
            }
            if (SDKManager._instance.skinUnLockStr[skinCount2] != 'j')
            {
                lockImg.SetActive(true);
            }
            else
            {
                lockImg.SetActive(false);
            }
            // The prefab is loaded even for index 0 but only instantiated when skinCount2 > 0, so
            // index 0 leaves the head slot empty.
            GameObject head = Resources.Load("head/head_" + (skinCount2 + 1)) as GameObject;
            // Only the first child is destroyed; this assumes headParent holds at most one head at
            // a time.
            if (headParent.childCount > 0)
            {
                Destroy(headParent.GetChild(0).gameObject);
            }
            if (skinCount2 > 0)
            {
                GameObject obj = Instantiate(head);
                obj.transform.SetParent(headParent);
                obj.transform.localPosition = new Vector3(0, 0.25f, 0);
                obj.transform.localEulerAngles = Vector3.zero;
            }
        }


    }
    /// <summary>
    /// Re-enables the ggVal 3 interstitial flag after a zero-second wait, i.e. on a following
    /// frame.
    /// </summary>
    IEnumerator ResetTime()
    {
        yield return new WaitForSeconds(0f);
        AdsManager.instance.isCanShowInsert_3 = true;
    }
    /// <summary>
    /// ggVal 1 cooldown: another interstitial is allowed 80 seconds after the last one.
    /// </summary>
    IEnumerator ResetTimeGG1()
    {
        yield return new WaitForSeconds(80f);
        AdsManager.instance.isCanShowInsert_1 = true;
    }
    /// <summary>
    /// ggVal 2 cooldown: 30 seconds between interstitials.
    /// </summary>
    IEnumerator ResetTimeGG2()
    {
        yield return new WaitForSeconds(30f);
        AdsManager.instance.isCanShowInsert_2 = true;
    }
    /// <summary>
    /// Blocked while the previewed skin is locked. Otherwise it hides the menu, shows the countdown
    /// at 3 and starts the camera intro; the repeating Timer call, one second apart, eventually
    /// runs StartAction.
    /// </summary>
    public void startGame(int i)
    {
        if (lockImg.activeInHierarchy)
        {
            Manager._instance.ShowPopupHint("请先解锁该皮肤");
            return;
        }
        gamePanel.SetActive(true);
        SDKManager._instance.playerName = PlayerPrefs.GetString("playerName");
        print("玩家存在吗" + player);
        //玩家名字
        player.nameLabel.text = SDKManager._instance.playerName;
        cameraManager.PlayStartAnim();
        mainPanel.SetActive(false);
        TimerLabel.gameObject.SetActive(true);
        Hint.SetActive(true);
        timer = 3;
        TimerLabel.text = timer.ToString();
        isPause = true;
        if (isOne)
        {
            InvokeRepeating("Timer", 1, 1);
        }
    }
    /// <summary>
    /// Asks AdsManager for purchase 0 with a language-specific value and label; InvincivbleCall is
    /// the handler that applies the invincibility.
    /// </summary>
    public void OnWdButtonClick()
    {
        if (languageType == 0)
        {
            AdsManager.instance.PayProp(0, 6f, "无敌能力");
        }
        else
        {
            AdsManager.instance.PayProp(0, 1f, "Invulnerable Time");
        }
    }
    /// <summary>
    /// The string argument is not used; the stored flag is 1 until StartAction consumes it, so
    /// invincibility carries over to the next match even across restarts.
    /// </summary>
    public void InvincivbleCall(string str)
    {
        player.isInvincible = true;
        PlayerPrefs.SetInt("isInvincibleTime", 1);
        jlStartButton.SetActive(false);
        print("开启无敌模式");
    }
    /// <summary>
    /// Same pattern as the invincibility button, with purchase id 1 and its own labels.
    /// </summary>
    public void OnAddLevelClick()
    {
        if (languageType == 0)
        {
            AdsManager.instance.PayProp(1, 6f, "加强能力");
        }
        else
        {
            AdsManager.instance.PayProp(1, 1f, "Upgrade Ability");
        }
    }
    /// <summary>
    /// Starts the match: consumes a pending invincibility for 20 seconds, clears "AddLevelTime",
    /// unpauses, and spawns eight enemies whose positions Manager keeps in enemyPosList1.
    /// </summary>
    public void StartAction()
    {
        gamePanel.SetActive(true);
        yanwuRight.SetActive(true);
        yanwuLeft.SetActive(true);
        if (player.isInvincible)
        {
            player.wdEffect.SetActive(true);
            PlayerPrefs.SetInt("isInvincibleTime", 0);
            Invoke("CloseInvincible", 20f);
        }
        PlayerPrefs.SetInt("AddLevelTime", 0);
        isPause = false;
        PlayerControler.instence.setPlayerAnim();
        GameObject enemy = Resources.Load<GameObject>("Prefab/Player/enemy/enemy");
        Manager._instance.enemyPosList1 = new Vector3[8];
        // Spawn area depends on the map. Integer Random.Range excludes its maximum, so map 0 gives
        // x in −17..16 and z in −8..2, while the float ranges of maps 1 and 2 for z include both
        // ends.
        if (customsNum == 0)
        {
            for (int i = 0; i < Manager._instance.enemyPosList1.Length; i++)
            {
                float disX = UnityEngine.Random.Range(-17, 17);
                float disZ = UnityEngine.Random.Range(-8, 3);
                Manager._instance.enemyPosList1[i] = new Vector3(disX, 0, disZ);
            }
        }
        else if (customsNum == 1)
        {
            for (int i = 0; i < Manager._instance.enemyPosList1.Length; i++)
            {
                float disX = UnityEngine.Random.Range(-7, 8);
                float disZ = UnityEngine.Random.Range(-5.5f, 11f);
                Manager._instance.enemyPosList1[i] = new Vector3(disX, 0, disZ);
            }
        }
        else if (customsNum == 2)
        {
            for (int i = 0; i < Manager._instance.enemyPosList1.Length; i++)
            {
                float disX = UnityEngine.Random.Range(-15, 16);
                float disZ = UnityEngine.Random.Range(-7f, 8f);
                Manager._instance.enemyPosList1[i] = new Vector3(disX, 0, disZ);
            }
        }
        // Per enemy, a random texture from man1 to man11 is applied, since integer Range(1, 12)
        // never returns 12.
        List<string> usedNames = new List<string>();
        for (int i = 0; i < Manager._instance.enemyPosList1.Length; i++)
        {
            GameObject obj = Instantiate(enemy);
            obj.transform.SetParent(enemys.transform);
            obj.transform.localPosition = Manager._instance.enemyPosList1[i];
            EnemyControl e = obj.GetComponent<EnemyControl>();
            e.pointTran = Instantiate(enemyPoint, Manager._instance.enemyPosList1[i], Quaternion.identity).transform;
            obj.transform.Find("Character").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Material/enemyNew/man" + UnityEngine.Random.Range(1, 12));
            int nameIndex = UnityEngine.Random.Range(0, SDKManager._instance.enemyNameArray.Length);
            if (languageType == 0)
            {
                // A clash with an earlier name triggers one new random draw and the scan stops
                // there; the chosen name is then recorded and shown on the enemy's label.
                for (int m = 0; m < usedNames.Count; m++)
                {
                    if (usedNames[m].Equals(SDKManager._instance.enemyNameArray[nameIndex]))
                    {
                        nameIndex = UnityEngine.Random.Range(0, SDKManager._instance.enemyNameArray.Length);
                        break;
                    }
                }
                usedNames.Add(SDKManager._instance.enemyNameArray[nameIndex]);
                e.nameLabel.text = SDKManager._instance.enemyNameArray[nameIndex];
            }
            else
            {
                for (int m = 0; m < usedNames.Count; m++)
                {
                    if (usedNames[m].Equals(SDKManager._instance.enemyNameArrayEnglish[nameIndex]))
                    {
                        nameIndex = UnityEngine.Random.Range(0, SDKManager._instance.enemyNameArrayEnglish.Length);
                        break;
                    }
                }
                usedNames.Add(SDKManager._instance.enemyNameArrayEnglish[nameIndex]);
                e.nameLabel.text = SDKManager._instance.enemyNameArrayEnglish[nameIndex];
            }
        }
        // Manager starts play with enemyNum equal to the eight spawned enemies.
        Manager._instance.isPlay = true;
        Manager._instance.enemyNum = Manager._instance.enemyPosList1.Length;
    }
    /// <summary>
    /// Invoked 20 seconds after StartAction when invincibility was active; turns off both the
    /// effect and the flag.
    /// </summary>
    public void CloseInvincible()
    {
        player.wdEffect.SetActive(false);
        player.isInvincible = false;
    }
    /// <summary>
    /// Called every second. Starting at 3 the label shows 2, 1, 0, and on the next tick, with timer
    /// at 0 and isPause still true, the match starts and the counter is reset to 3. After
    /// StartAction clears isPause, further ticks only decrement the hidden counter until the next
    /// startGame resets it.
    /// </summary>
    public void Timer()
    {
        if (timer == 0 && isPause)
        {
            TimerLabel.gameObject.SetActive(false);
            Hint.SetActive(false);
            StartAction();
            timer = 3;
            TimerLabel.text = timer.ToString();

        }
        else
        {
            timer--;
            TimerLabel.text = timer.ToString();
        }
    }
    /// <summary>
    /// Shows the map for the current customsNum, closes the result panel, reloads the "play" scene
    /// and raises the saved visit count, so the next scene's Start and Update handle the
    /// interstitial.
    /// </summary>
    public void backClick()
    {
        isOne = false;
        if (customsNum > mapCount)
        {
            customsNum = 0;
        }
        for (int i = 0; i < maps.childCount; i++)
        {
            if (i == customsNum)
            {
                maps.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                maps.GetChild(i).gameObject.SetActive(false);
            }
        }
        resultPanel.SetActive(false);
        mainPanel.SetActive(true);
        SceneManager.LoadScene("play");
        inMainSceneTimes += 1;
        PlayerPrefs.SetInt("InRunMainScene", inMainSceneTimes);
    }
    /// <summary>
    /// Shows the result panel only, leaving Manager's play state and the player animation
    /// unchanged.
    /// </summary>
    public void setResult1()
    {
        resultPanel.SetActive(true);
    }
    /// <summary>
    /// Ends the match: shows results, stops Manager's play loop and sets the player's "isrun"
    /// animator parameter to 10.
    /// </summary>
    public void setResult()
    {
        resultPanel.SetActive(true);
        Manager._instance.isPlay = false;
        PlayerControler.instence.animator.SetInteger("isrun", 10);
    }
    public void setSound()
    {
        click.Play();
    }
}
