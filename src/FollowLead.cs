using UnityEngine;

/// <summary>
/// 如果被跟随体没有了孩子 自己就是 领导者 否则就是 跟随者
/// </summary>
public class FollowLead : MonoBehaviour
{
    public GameObject player;
    public GameObject enemyList;   //敌人列表
    CharacterController _characterCon;
    // Start is called before the first frame update
    void Start()
    {
        _characterCon = transform .GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Any child makes this object steer toward the lead of its first child's
        // Pedestrian_Control; other children are ignored.
        if(transform.childCount != 0)  //搬砖的外壳
        {
            Debug.Log("移动");
            transform.LookAt(transform.GetChild(0).GetComponent<Pedestrian_Control>().lead_Transform);
            transform.Translate(transform.forward * Time.deltaTime * 6f, Space.World);
        }
        else       //被搬砖
        {
            // Only an object named exactly "Players" moves through its CharacterController; the
            // other branches use Translate, which skips collision.
            if(gameObject.name == "Players")
            {
                transform.LookAt(player.transform);                       //面向 路人甲
                _characterCon.Move(transform.forward * Time.deltaTime * 6f);
            }
            else
            {
                // Every enemy whose childsStore is this object turns and moves it, so several
                // matches move it several times per step.
                for (int j = 0; j < enemyList.transform.childCount; j++)
                {
                    if (gameObject == enemyList.transform.GetChild(j).GetComponent<EnemyAI_Control>().childsStore.gameObject)
                    {
                        transform.LookAt(enemyList.transform.GetChild(j));             //面向 路人甲
                        transform.Translate(transform.forward * Time.deltaTime * 6, Space.World);           //移动
                    }
                }
            }
        }
    }
}
