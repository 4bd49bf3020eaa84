/*
 * Run-mode enemy with states chosen in Update: holding the player, or walking while Manager.isPlay
 * and isRun are both set. Walking chases the player inside chaseDistance once the escape cooldown
 * has run out, otherwise heads back to pointTran, and grabs when close enough. Holding waits for
 * the player to set isMustGetOut or isFail. Falling below y -2 removes the enemy and its point,
 * and the last enemy to fall calls setResult.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 敌人类：玩家靠近时追上去抱住玩家，否则回到自己的点
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// 敌人的点
    /// </summary>
    public Transform pointTran;
    public Text nameLabel;
    /// <summary>
    /// 敌人是否可以移动的标志
    /// </summary>
    [HideInInspector]
    public bool isRun = true;

    public float speed = 2f;
    /// <summary>
    /// 追赶玩家的距离
    /// </summary>
    public float chaseDistance = 6f;
    /// <summary>
    /// 抱住玩家的距离
    /// </summary>
    public float grabDistance = 0.8f;

    PlayerControler player;
    //抱着玩家
    bool isHold;
    //玩家挣脱后不再追赶的时间
    float grabCd;
    bool isDead;

    void Start()
    {
        player = PlayerControler.instence;
    }

    void Update()
    {
        if (isHold)
        {
            Holding();
        }
        else if (Manager._instance.isPlay && isRun)
        {
            Walk();
        }

        // 被扔下地图
        if (!isDead && transform.position.y < -2f)
        {
            // isDead keeps enemyNum from dropping twice, since Destroy takes effect only at the
            // end of the frame.
            isDead = true;
            Manager._instance.enemyNum--;
            Destroy(pointTran.gameObject);
            Destroy(gameObject);
            if (Manager._instance.enemyNum <= 0)
            {
                UIControler.instence.setResult();
            }
        }
    }

    void Walk()
    {
        grabCd -= Time.deltaTime;
        Vector3 toPlayer = player.transform.position - transform.position;
        toPlayer.y = 0;
        // With chaseDistance 6, a player 5 units away horizontally is chased. At 7 units the enemy
        // walks back to its point.
        Vector3 target = toPlayer.magnitude < chaseDistance && grabCd <= 0 ? player.transform.position : pointTran.position;
        Vector3 dir = target - transform.position;
        dir.y = 0;
        if (dir.magnitude > 0.1f)
        {
            transform.rotation = Quaternion.LookRotation(dir);
            transform.position += dir.normalized * speed * Time.deltaTime;
        }
        // A grab also needs a player that is running, not invincible and with fewer than three
        // child transforms.
        if (grabCd <= 0 && toPlayer.magnitude < grabDistance && !player.isInvincible && player.isRun && player.transform.childCount < 3)
        {
            Grab();
        }
    }

    /// <summary>
    /// 抱住玩家
    /// </summary>
    void Grab()
    {
        isHold = true;
        player.transform.SetParent(transform);
        player.transform.localPosition = new Vector3(0, 2f, 0.5f);
        // The player's Rigidbody is removed while it rides the enemy, and Holding adds a new one
        // if the player fails.
        Destroy(player.GetComponent<Rigidbody>());
        player.GetComponent<CapsuleCollider>().enabled = false;
        player.isRun = false;
        player.etc.enabled = false;
        player.setAnim();
        // While isPlay is false, every other enemy's Update skips Walk.
        Manager._instance.isPlay = false;
        UIControler.instence.stuggleImg.SetActive(true);
    }

    void Holding()
    {
        if (player.isMustGetOut)
        {
            //玩家挣脱
            player.isMustGetOut = false;
            isHold = false;
            grabCd = 3f;
            player.BreakFree();
        }
        else if (player.isFail)
        {
            //把玩家扔下地图
            isHold = false;
            player.transform.SetParent(transform.parent);
            Rigidbody rd = player.gameObject.AddComponent<Rigidbody>();
            // For an enemy facing +z the impulse is (0, 5, 5).
            rd.AddForce((transform.forward + Vector3.up) * 5, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// 被玩家举起
    /// </summary>
    public void setAnim()
    {
        animator.SetInteger("isrun", 6);
    }

    /// <summary>
    /// 挣脱后重新跑起来
    /// </summary>
    public void RecoverRun()
    {
        isRun = true;
        transform.localEulerAngles = Vector3.zero;
        animator.SetInteger("isrun", 0);
    }
}
