/*
 * Runs the play scene. Awake loads saved progress from a JSON file into AllManager, resets the
 * daily skin-claim counter when the date changes, and caches the marker points. Start finds the
 * scene containers, schedules pedestrian waves and spawns the enemy leaders. The player and the
 * enemies in playerList call GatherPedestrians and MeetLeaders to absorb nearby pedestrians and
 * weaker leaders, and TakeCountSort ranks them for RankPanel. The class also routes ad callbacks,
 * the Escape key, hint popups and the skin unlock, and writes progress back with SaveJson.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 游戏管理类：管理玩家，管理场景里的人物行为
/// </summary>
public class GoManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it is only valid once this component has woken; UIManager and other
    /// scripts reach the manager through it.
    /// </summary>
    public static GoManager _instance;

    //行人的标记点
    public List<Transform> mayPointList = new List<Transform>();

    //玩家主动控制对象列表
    public List<Transform> playerList = new List<Transform>();
    //批次数
    int batchCount =1;

    //路人的批次数
    int batchNum;
    //创建路人的计数
    int pedCreateCount;
    //敌人创建的数量
    int enemyCount = 9;

    //标记点的父对象
    public Transform genericpPoint;

    //玩家跟随对象父物体
    public GameObject playerChlids;

    //菜单面板
    public GameObject escPanel;

    public GameObject startPanel;

    //路人列表对象
    public Transform pedestrianList;
    //敌人父对象
    Transform enemys;
    Transform canvas;
    [HideInInspector]
    public Transform infectedPersonList;

    //给玩家自己用的属性
    [HideInInspector]
    public Player_Control playerCs;
    [HideInInspector]
    public Transform playerChlidGo;
    [HideInInspector]
    public Transform followers;

    /// <summary>
    /// Makes the +10 start bonus apply at most once per manager. If Start applies it from the saved
    /// flag, a later ad callback does nothing.
    /// </summary>
    bool isAdd = true;
    [HideInInspector]
    public int unlockingCapNum;
    /// <summary>
    /// Realtime at the moment the app lost focus, compared when focus returns.
    /// </summary>
    float startHitTime;

    /// <summary>
    /// Read from PlayerPrefs, so it is 0 when the key was never set. 0 selects enemyNameArray and
    /// the non-English hints; any other value selects the English ones.
    /// </summary>
    public int languageType;

    //领导者碰到路人或其他领导者的距离
    public float catchDistance = 1.5f;
    private void Awake()
    {
        _instance = this;
        // Loading must come before the date check, so AllManager.day holds the saved day rather
        // than a default.
        LoadJson();
        AdsManager.instance.PayAfterCheck();
        for (int i = 0; i < genericpPoint.childCount; i++)
        {
            mayPointList.Add(genericpPoint.GetChild(i));
        }
        // Whole days since DateTime.MinValue for the local date. The number changes only at local
        // midnight, so two launches on the same day compare equal.
        int today = (DateTime.Today - DateTime.MinValue).Days;
        if (AllManager.day != today)
        {
            AllManager.day = today;
            // Zeroing and saving at once restarts the limit of two claims checked in
            // OnUnlockingCapButtonClick, even if no claim is made today.
            AllManager.capGetCount = 0;
            SaveJson();
            print("新的一天又开始了");
        }
        languageType = PlayerPrefs.GetInt("LanguageTypeSave");
    }

    /// <summary>
    /// int.Parse throws on a non-numeric str, and then the ad button is not refreshed.
    /// </summary>
    public void SetAdNum(string str)
    {
        AllManager.adNum = int.Parse(str);
        StartPanel._instance.ShowAdButton();
        print("Unity取到参数：" + AllManager.adNum);

    }

    void Start()
    {
        playerChlidGo = GameObject.Find("playerLists").transform;
        pedestrianList = GameObject.Find("PedestrianList").transform;
        infectedPersonList = GameObject.Find("InfectedPersonList").transform;
        enemys = GameObject.Find("EnemyList").transform;
        playerCs = GameObject.Find("Waimai").GetComponent<Player_Control>();
        canvas = GameObject.Find("Canvas").transform;
        // The player enters playerList before CreateEnemys, so it starts at index 0.
        playerList.Add(playerCs.transform);
        followers = GameObject.Find("Followers").transform;
        print("创建敌人");

        int time = 0;
        for (int i = 0; i < 4; i++)
        {
            // Four pedestrian waves are scheduled at 0, 4, 8 and 12 seconds; each call fills every
            // marker point once and bumps pedCreateCount.
            Invoke("InitCreatePedestrian", time);
            time += 4;
        }

        // Must follow the followers lookup, because each enemy takes a Followers child as its
        // follower store.
        CreateEnemys();

        // Reads UIManager's ggVal, which UIManager loads in its own Awake, before any Start runs
        // in the scene. Zero means no banner.
        if (UIManager._instance.ggVal != 0)
        {
            AdsManager.instance.BannerShow();
        }

        // A nonzero saved flag applies the +10 bonus at once. The first run creates the key as 0.
        if (PlayerPrefs.HasKey("AddTenPerple"))
        {
            if (PlayerPrefs.GetInt("AddTenPerple") != 0)
            {
                AddPedestrianCall("");
            }
        }
        else
        {
            PlayerPrefs.SetInt("AddTenPerple", 0);
        }
    }

    private void Update()
    {
        AndroidReturnButton();
    }

    /// <summary>
    /// Shows an interstitial when the app returns after 10 or more seconds away. Example: away at
    /// 100 s and back at 108 s shows nothing; back at 112 s shows one. Each ggval mode has its own
    /// flag and its own re-enable wait: mode 1 waits 80 s, mode 2 waits 30 s, mode 3 yields a
    /// zero-second wait. startHitTime begins at 0, so a focus gain before any background event is
    /// measured from launch.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Debug.Log("进入前台");
            if (Time.realtimeSinceStartup - startHitTime >= 10)
            {
                if (AdsManager.instance.ggval == 1)
                {
                    if (AdsManager.instance.isCanShowInsert_1)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_1 = false;
                        StartCoroutine("ResetTimeGG1");
                    }

                }
                else if (AdsManager.instance.ggval == 2)
                {
                    if (AdsManager.instance.isCanShowInsert_2)
                    {
                        Debug.Log("展示插屏广告");
                        AdsManager.instance.CommonInsertAdsShow();
                        AdsManager.instance.isCanShowInsert_2 = false;
                        StartCoroutine("ResetTimeGG2");
                    }
                    
                }
                else if (AdsManager.instance.ggval == 3)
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
        }
        else
        {
            Debug.Log("进入后台");
            startHitTime = Time.realtimeSinceStartup;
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
    /// If neither menu is showing, Escape opens escPanel. If either is showing, Escape reloads the
    /// play1 scene, so a second press reloads. escPanel is tested with activeInHierarchy and
    /// startPanel with activeSelf.
    /// </summary>
    void AndroidReturnButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!escPanel.activeInHierarchy && !startPanel.activeSelf)
            {
                escPanel.SetActive(true);
            }
            else
            {
                SceneManager.LoadScene("play1");
            }
        }
    }
    /// <summary>
    ///初始化生成路人
    /// </summary>
    private void InitCreatePedestrian()
    {
        for (int i = 0; i < mayPointList.Count; i++)
        {
            GameObject pedestrian = Instantiate(Resources.Load("Pedestrian1") as GameObject, pedestrianList);
            // localPosition takes the marker's world position, so pedestrians land on their
            // markers only while pedestrianList sits at the origin without rotation or scale.
            // Rotation is copied from the marker's local rotation.
            pedestrian.transform.localPosition = mayPointList[i].position;
            pedestrian.transform.localRotation = mayPointList[i].localRotation;
        }
        pedCreateCount++;
    }

    /// <summary>
    /// 创建敌人
    /// </summary>
    private void CreateEnemys()
    {
        List<string> usedNames = new List<string> { };
        List<int> usedPoints = new List<int> { };

        // The player's name is seeded into usedNames so no enemy gets the same name.
        usedNames.Add(AllManager.playerName);
        print("创建敌人_111");
        for (int i = 0; i < enemyCount; i++)
        {
            bool isOnly;
            int num = UnityEngine.Random.Range(0, AllManager.enemyNameArray.Length);
            do
            {
                isOnly = true;
                if (languageType == 0)
                {
                    for (int j = 0; j < usedNames.Count; j++)
                    {
                        if (usedNames[j].Equals(AllManager.enemyNameArray[num]))
                        {
                            isOnly = false;
                            num = UnityEngine.Random.Range(0, AllManager.enemyNameArray.Length);
                            break;
                        }

                    }
                    // Inside a do-while, continue jumps to the while test. isOnly is false there,
                    // so the loop repeats with the freshly rolled num instead of adding the
                    // duplicate.
                    if (!isOnly)
                        continue;
                    usedNames.Add(AllManager.enemyNameArray[num]);
                }
                else
                {
                    for (int j = 0; j < usedNames.Count; j++)
                    {
                        if (usedNames[j].Equals(AllManager.enemyNameArrayEnglish[num]))
                        {
                            isOnly = false;
                            num = UnityEngine.Random.Range(0, AllManager.enemyNameArrayEnglish.Length);
                            break;
                        }

                    }
                    if (!isOnly)
                        continue;

                    usedNames.Add(AllManager.enemyNameArrayEnglish[num]);
                }
            } while (!isOnly);




            int index = UnityEngine.Random.Range(0, mayPointList.Count);
            do
            {
                isOnly = true;
                for (int j = 0; j < usedPoints.Count; j++)
                {
                    if (usedPoints[j] == index)
                    {
                        isOnly = false;
                        index = UnityEngine.Random.Range(0, mayPointList.Count);
                        break;
                    }
                }
            } while (!isOnly);
            // Recording the index stops a later enemy from spawning on the same marker.
            usedPoints.Add(index);

            GameObject enemyPrefab = Resources.Load("Enemy1") as GameObject;
            //给标记点创建enemy

            GameObject enemy = Instantiate(enemyPrefab, enemys);
            // Suffixes the prefab name with i; with prefab name Enemy1, enemy 0 becomes Enemy10
            // and enemy 8 becomes Enemy18.
            enemy.name = enemyPrefab.name + i;
            // Enemies start inactive, and MeetLeaders skips inactive leaders.
            enemy.SetActive(false);


            EnemyAI_Control enemyCS = enemy.GetComponent<EnemyAI_Control>();
            if (languageType == 0)
            {
                enemyCS.enemyName = AllManager.enemyNameArray[num];
            }
            else
            {
                enemyCS.enemyName = AllManager.enemyNameArrayEnglish[num];
            }
            // Worked values: i = 0 gives type 2, layer 14, childLayer 15 and Followers child 1. i
            // = 8 gives type 10, layer 30, childLayer 31 and child 9. These stay within Unity's 32
            // layers only while enemyCount is 9 or less.
            enemyCS.characterType = (CharacterType)(i + 2);
            enemyCS.gameObject.layer = (i + 14) + i;
            enemyCS.childLayer = (i + 15) + i;
            enemyCS.childsStore = followers.GetChild(i + 1);

            enemy.transform.localPosition = mayPointList[index].position;
            playerList.Add(enemy.transform);

        }
    }

    /// <summary>
    /// 检查路人数量，不够就发动创建
    /// </summary>
    public void DetectionCreatePedestrian()
    {
        // Refills only when fewer than 140 pedestrians remain and the first two waves have run. A
        // refill adds one pedestrian per marker, so with N markers the count can reach 139 + N.
        // Unlike the initial waves, it does not copy marker rotation.
        if (pedestrianList.childCount < 140 && pedCreateCount >= 2)
        {
            ///给标记点创建行人
            for (int i = 0; i < mayPointList.Count; i++)
            {
                GameObject pedestrian = Instantiate(Resources.Load("Pedestrian1") as GameObject);
                pedestrian.transform.SetParent(pedestrianList);
                pedestrian.transform.localPosition = mayPointList[i].position;
            }
            print("低于100,创建路人");
        }
        Debug.Log("路人人数" + pedestrianList.childCount);

    }
    /// <summary>
    /// Selection sort, descending by takeCount. Ties keep whichever entry the scan found first,
    /// because only a strictly larger count moves the index. Example: player 5, enemy 8, enemy 3
    /// sorts to 8, 5, 3.
    /// </summary>
    public void TakeCountSort()
    {
        for (int i = 0; i < playerList.Count - 1; i++)
        {
            int max;
            if (playerList[i].GetComponent<Player_Control>() != null)
            {
                max = playerList[i].GetComponent<Player_Control>().takeCount;
            }
            else
            {
                max = playerList[i].GetComponent<EnemyAI_Control>().takeCount;
            }
            int index = i;
            for (int j = i + 1; j < playerList.Count; j++)
            {
                if (playerList[j].GetComponent<EnemyAI_Control>() != null)
                {
                    if (playerList[j].GetComponent<EnemyAI_Control>().takeCount > max)
                    {
                        max = playerList[j].GetComponent<EnemyAI_Control>().takeCount;
                        index = j;
                    }
                }
                else
                {
                    if (playerList[j].GetComponent<Player_Control>().takeCount > max)
                    {
                        max = playerList[j].GetComponent<Player_Control>().takeCount;
                        index = j;
                    }
                }
            }

            //与第一个交换
            if (index != i)
            {
                Transform swap = playerList[i];
                playerList[i] = playerList[index];
                playerList[index] = swap;
            }
        }
        // The rank is the 1-based position of the Player_Control entry, so 2 in the example above.
        // It stays 0 if no entry has one, and an eliminated player still keeps its slot.
        int playerRank = 0;
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].GetComponent<Player_Control>() != null)
            {
                playerRank = i + 1;
            }
        }
        RankPanel._instance.UpdateRankPanel(playerList, playerRank);

    }

    /// <summary>
    /// 领导者带走身边的自由路人（玩家和敌人共用），返回加入的路人
    /// </summary>
    public List<Transform> GatherPedestrians(Transform lead, Transform store, int layer, Material skin)
    {
        List<Transform> joined = new List<Transform>();
        // Walks from the last child to the first, so indices stay valid if JoinLead moves a
        // pedestrian out of pedestrianList.
        for (int i = pedestrianList.childCount - 1; i >= 0; i--)
        {
            Transform pedestrian = pedestrianList.GetChild(i);
            if (Vector3.Distance(pedestrian.position, lead.position) < catchDistance)
            {
                pedestrian.GetComponent<Pedestrian_Control>().JoinLead(lead, store, layer, skin);
                joined.Add(pedestrian);
            }
        }
        return joined;
    }

    /// <summary>
    /// 领导者相遇（玩家和敌人共用）：人多的带走人少的队伍和人数，人少的出局；返回得到的人数
    /// </summary>
    public int MeetLeaders(Transform lead, int takeCount, Transform store, int layer, Material skin)
    {
        // Only a leader with a strictly smaller takeCount is absorbed; equal counts leave both.
        // Example: a lead with 12 meets one with 7, takes over its followers, gains 7, and the
        // loser is deactivated. The caller's own takeCount is not changed here; the total gain is
        // returned.
        int gain = 0;
        for (int i = 0; i < playerList.Count; i++)
        {
            Transform other = playerList[i];
            if (other == lead || !other.gameObject.activeSelf || Vector3.Distance(other.position, lead.position) >= catchDistance)
            {
                continue;
            }
            Player_Control otherPlayer = other.GetComponent<Player_Control>();
            EnemyAI_Control otherEnemy = other.GetComponent<EnemyAI_Control>();
            int otherCount = otherPlayer != null ? otherPlayer.takeCount : otherEnemy.takeCount;
            if (otherCount >= takeCount)
            {
                continue;
            }
            // The player's followers live under playerChlidGo; each enemy's live under its
            // childsStore.
            Transform otherStore = otherPlayer != null ? playerChlidGo : otherEnemy.childsStore;
            // Always takes child 0, so the loop ends only because each JoinLead call takes that
            // child out of otherStore.
            while (otherStore.childCount > 0)
            {
                otherStore.GetChild(0).GetComponent<Pedestrian_Control>().JoinLead(lead, store, layer, skin);
            }
            // Adds the loser's takeCount, not the number of children that moved.
            gain += otherCount;
            other.gameObject.SetActive(false);
            if (otherPlayer != null)
            {
                otherPlayer.isPlayerBeing = false;
                // Losing as the player shows GameBedPanel under the Canvas found in Start.
                canvas.Find("GameBedPanel").gameObject.SetActive(true);
            }
            else
            {
                otherEnemy.isEnemyBeing = false;
            }
        }
        return gain;
    }

    /// <summary>
    /// 创建人物特效
    /// </summary>
    /// <param name="target"></param>
    public void CreateCharacterEffect(Transform target)
    {
        GameObject go = Instantiate(Resources.Load("CharacterEffect") as GameObject, target);
        // Parented to the target, placed at its x and z but at a fixed height of 0.15, and
        // destroyed after 4 seconds.
        go.transform.position = new Vector3(target.position.x, 0.15f, target.position.z);
        Destroy(go, 4);
    }
    /// <summary>
    /// Field-for-field mirror of SetSaveData. A new persisted value must be added to both, with
    /// matching names, so the JSON round-trips.
    /// </summary>
    Save SaveData()
    {
        Save save = new Save
        {
            save_playerName = AllManager.playerName,
            save_topScore = AllManager.topScore,
            save_isAudio = AllManager.isAudio,
            save_isShake = AllManager.isShake,
            save_selectCapNum = AllManager.selectCapNum,
            save_capLockList = AllManager.capLockList,
            save_day = AllManager.day,
            save_capGetCount = AllManager.capGetCount
        };
        return save;
    }
    /// <summary>
    /// 序列化保存数据
    /// </summary>
    public void SaveJson()
    {
        Save save = SaveData();
        // Overwrites the whole file with the current AllManager snapshot on every call.
        string path = Application.persistentDataPath + "/Json.json";
        string data = JsonMapper.ToJson(save);
        StreamWriter streamWriter = new StreamWriter(path);
        streamWriter.Write(data);
        streamWriter.Close();
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void LoadJson()
    {
        // With no file, AllManager keeps whatever values it already had.
        string path = Application.persistentDataPath + "/Json.json";
        if (File.Exists(path))
        {
            StreamReader streamReader = new StreamReader(path);
            string data = streamReader.ReadToEnd();
            streamReader.Close();
            Save save = JsonMapper.ToObject<Save>(data);
            SetSaveData(save);
            print("读取成功");
        }
        else
        {
            print("没有存储文件");
        }
    }
    /// <summary>
    /// 赋值全局数据
    /// </summary>
    /// <param name="save"></param>
    void SetSaveData(Save save)
    {
        AllManager.playerName = save.save_playerName;
        AllManager.topScore = save.save_topScore;
        AllManager.isAudio = save.save_isAudio;
        AllManager.isShake = save.save_isShake;
        AllManager.selectCapNum = save.save_selectCapNum;
        AllManager.capLockList = save.save_capLockList;
        AllManager.day = save.save_day;
        AllManager.capGetCount = save.save_capGetCount;

    }

    /// <summary>
    /// 开启横幅
    /// </summary>
    public void ShowBanner()
    {
        AdsManager.instance.BannerShow();
    }
    /// <summary>
    /// 开启插屏
    /// </summary>
    public void ShowInertAd(int num)
    {
        AdsManager.instance.CommonInsertAdsShow();
    }

    public void DelayedShowBanner(string str)
    {
        Invoke("ShowBanner", 10f);
    }

    /// <summary>
    /// 开启视频
    /// </summary>
    public void ShowVideoAd(int num)
    {
    }

    /// <summary>
    /// Both language branches request the same first argument but pass a different second argument
    /// and label.
    /// </summary>
    public void OnAdButton()
    {
        if (languageType ==0)
        {
            AdsManager.instance.PayProp(2, 6f, "开局增加10人");
        }
        else
        {
            AdsManager.instance.PayProp(2, 1f, "Add 10 To Start");
        }
        
    }

    public void AddPedestrianCall(string str)
    {
        // Enables the follower object, adds 10 to takeCount and refreshes its label. Hides both
        // start-panel offers and persists the flag so later Starts reapply the bonus.
        if (isAdd)
        {
            playerChlids.gameObject.SetActive(true);
            playerCs.takeCount += 10;
            playerCs.takeCountLabel.text = playerCs.takeCount.ToString();
            StartPanel._instance.AdButton.SetActive(false);
            StartPanel._instance.startAddPeo.SetActive(false);
            PlayerPrefs.SetInt("AddTenPerple", 1);
            isAdd = false;
        }

    }
    /// <summary>
    /// 解锁皮肤
    /// </summary>
    public void OnUnlockingCapButtonClick()
    {
        // isGetCap must be set before a claim is allowed; the hint says it comes from finishing a
        // game. The limit is tested as exactly 2; capGetCount rises by one per unlock and is reset
        // to 0 on a new day in Awake.
        if (AllManager.isGetCap)
        {
            if (AllManager.capGetCount == 2)
            {
                if (languageType == 0)
                {
                    ShowHint("今日领取次数已上限，明天再来吧！");
                }
                else
                {
                    ShowHint("Today is limited, come tomorrow!");
                }
            }
            else
            {
                AdsManager.instance.UnCommonvideoAdsShow(5);
            }
        }
        else
        {
            if (languageType == 0)
            {
                ShowHint("完成一局游戏后才能领取！");
            }
            else
            {
                ShowHint("Get after one Game!");
            }
            
        }

    }
    public void UnlockingCapCall(string str)
    {
        AllManager.isGetCap = false;
        // A false entry in capLockList marks the skin as unlocked. The same index selects the
        // material and is stored as SkinMaterIndex; the lock image and unlock button are then
        // hidden.
        AllManager.capLockList[_instance.unlockingCapNum] = false;
        playerCs.playerMaterial = StartPanel._instance.skinMaterialArr[_instance.unlockingCapNum];
        PlayerPrefs.SetInt("SkinMaterIndex", _instance.unlockingCapNum);
        StartPanel._instance.lockimg.gameObject.SetActive(false);
        StartPanel._instance.ulockButton.gameObject.SetActive(false);
        StartPanel._instance.unLockSkin.SetActive(false);
        // Clearing isGetCap above and counting this claim here both feed the checks in
        // OnUnlockingCapButtonClick. The count is saved straight away.
        AllManager.capGetCount++;
        _instance.SaveJson();
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="text"></param>
    public void ShowHint(string text)
    {
        // Only one hint at a time: while a direct child named hint exists under the canvas, new
        // text is dropped.
        if (canvas.transform.Find("hint") !=null)
        {
            return;
        }

        GameObject hint = Resources.Load("hint") as GameObject;
        GameObject go = Instantiate(hint);
        // Naming the copy after the prefab is what lets the Find check above detect it.
        go.name = hint.name;
        go.transform.GetChild(0).GetComponent<Text>().text = text;
        // SetParent keeps the world transform, so local position and scale are reset afterwards to
        // centre the hint at unit scale. It is destroyed after 3 seconds.
        go.transform.SetParent(canvas);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Destroy(go, 3);
    }
}
