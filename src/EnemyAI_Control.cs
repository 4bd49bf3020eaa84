/*
 * City-mode rival leader. Once per frame, unless the round has timed out, it walks toward the
 * nearest object in GoManager.pedestrianList. It then lets GoManager move the pedestrians it
 * touched, and any leaders it absorbs, into childsStore on childLayer with its skin. Any gain
 * raises takeCount and makes GoManager re-sort the ranking and top up pedestrians. Start claims a
 * skin from StartPanel's shared used-skin list, so enemies get their skins in the order their
 * Start methods run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敌人AI：走向最近的自由路人，带走碰到的路人，吞并人少的领导者
/// </summary>
public class EnemyAI_Control : MonoBehaviour
{
    public int takeCount;
    public string enemyName;
    /// <summary>
    /// 敌人是否还在（被吞并后为false）
    /// </summary>
    [HideInInspector]
    public bool isEnemyBeing = true;
    public CharacterType characterType;
    //跟随者的层
    public int childLayer;
    //跟随者的父物体
    public Transform childsStore;
    public float speed = 4f;

    Material enemyMaterial;
    CharacterController _cha;

    void Start()
    {
        _cha = GetComponent<CharacterController>();
        //取一个还没有用过的皮肤
        List<int> usedSkins = StartPanel._instance.enemySkinIndexArr;
        // Worked case: if the list already holds 0 and 1, this enemy takes index 2 and adds it.
        // When every index is used, enemyMaterial stays null.
        for (int i = 0; i < StartPanel._instance.skinMaterialArr.Length; i++)
        {
            if (!usedSkins.Contains(i))
            {
                usedSkins.Add(i);
                enemyMaterial = StartPanel._instance.skinMaterialArr[i];
                break;
            }
        }
    }

    void Update()
    {
        if (UIManager._instance.isTimeOut)
        {
            return;
        }
        //走向最近的自由路人
        Transform target = null;
        float minDistance = float.MaxValue;
        foreach (Transform pedestrian in GoManager._instance.pedestrianList)
        {
            float distance = Vector3.Distance(pedestrian.position, transform.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                target = pedestrian;
            }
        }
        if (target != null)
        {
            Vector3 dir = target.position - transform.position;
            dir.y = 0;
            transform.rotation = Quaternion.LookRotation(dir);
            _cha.Move(transform.forward * speed * Time.deltaTime);
        }

        List<Transform> joined = GoManager._instance.GatherPedestrians(transform, childsStore, childLayer, enemyMaterial);
        // The size passed in already counts the pedestrians that joined this frame.
        int eaten = GoManager._instance.MeetLeaders(transform, takeCount + joined.Count, childsStore, childLayer, enemyMaterial);
        takeCount += joined.Count + eaten;
        if (joined.Count + eaten > 0)
        {
            GoManager._instance.TakeCountSort();
            GoManager._instance.DetectionCreatePedestrian();
        }
    }
}
