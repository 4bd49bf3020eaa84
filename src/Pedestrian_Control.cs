/*
 * JoinLead turns a free pedestrian into a follower: it records the leader, disables Move,
 * reparents into the store, takes the given layer and recolours the mesh on its first child.
 */
using UnityEngine;

/// <summary>
/// 路人：自由走动，被领导者碰到后加入他的队伍
/// </summary>
public class Pedestrian_Control : MonoBehaviour
{
    /// <summary>
    /// 跟随的领导者，自由时为空
    /// </summary>
    public Transform lead_Transform;

    /// <summary>
    /// 加入领导者的队伍
    /// </summary>
    public void JoinLead(Transform lead, Transform store, int layer, Material skin)
    {
        lead_Transform = lead;
        GetComponent<Move>().enabled = false;
        transform.SetParent(store);
        gameObject.layer = layer;
        transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material = skin;
    }
}
