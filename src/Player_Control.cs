/*
 * City-mode player leader. PlayerStart must run first: it activates EnemyList's children, the
 * joystick and the info panel, and sets isStart. After that, each frame until the round times out,
 * a screen drag steers the character. GoManager then gathers touched pedestrians and absorbed
 * leaders into playerChlidGo, using that object's layer and playerMaterial. Each new pedestrian
 * adds one to takeCount and plays an effect, the infect sound and, when AllManager.isShake is set,
 * a shake. Any gain updates the label and GoManager's ranking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家控制：拖动屏幕走动，带走碰到的路人，吞并人少的领导者
/// </summary>
public class Player_Control : MonoBehaviour
{
    /// <summary>
    /// 感染数
    /// </summary>
    public int takeCount;
    public Text takeCountLabel;
    public Text nameLabel;
    /// <summary>
    /// 玩家是否还在（被吞并后为false）
    /// </summary>
    [HideInInspector]
    public bool isPlayerBeing = true;
    public Material playerMaterial;
    public GameObject playerMsguUIPanel;
    public GameObject joystick;
    public float speed = 5f;

    CharacterController _cha;
    bool isStart;
    Vector3 dragStart;

    void Start()
    {
        _cha = GetComponent<CharacterController>();
    }

    /// <summary>
    /// 开始游戏：打开敌人、摇杆和信息面板
    /// </summary>
    public void PlayerStart()
    {
        Transform enemyList = GameObject.Find("EnemyList").transform;
        for (int i = 0; i < enemyList.childCount; i++)
        {
            enemyList.GetChild(i).gameObject.SetActive(true);
        }
        joystick.SetActive(true);
        playerMsguUIPanel.SetActive(true);
        isStart = true;
    }

    void Update()
    {
        if (!isStart || UIManager._instance.isTimeOut)
        {
            return;
        }
        //拖动屏幕走动
        if (Input.GetMouseButtonDown(0))
        {
            dragStart = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            // Steering uses the offset from the press point, not from the last frame, and ignores
            // offsets of 1 pixel or less.
            Vector3 drag = Input.mousePosition - dragStart;
            if (drag.magnitude > 1f)
            {
                // Screen x maps to world x and screen y to world z: a drag of (30, 40) faces the
                // player along (30, 0, 40).
                transform.rotation = Quaternion.LookRotation(new Vector3(drag.x, 0, drag.y));
                _cha.Move(transform.forward * speed * Time.deltaTime);
            }
        }

        Transform store = GoManager._instance.playerChlidGo;
        List<Transform> joined = GoManager._instance.GatherPedestrians(transform, store, store.gameObject.layer, playerMaterial);
        foreach (Transform pedestrian in joined)
        {
            takeCount++;
            GoManager._instance.CreateCharacterEffect(pedestrian);
            AudioManager._instance.InfectMusic_Play();
            if (AllManager.isShake)
            {
                AudioManager._instance.Shake();
            }
        }
        int eaten = GoManager._instance.MeetLeaders(transform, takeCount, store, store.gameObject.layer, playerMaterial);
        takeCount += eaten;
        if (joined.Count + eaten > 0)
        {
            takeCountLabel.text = takeCount.ToString();
            GoManager._instance.TakeCountSort();
            GoManager._instance.DetectionCreatePedestrian();
        }
    }
}
