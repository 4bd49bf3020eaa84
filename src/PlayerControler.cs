/*
 * Drives a character that runs forward while Manager._instance.isPlay and isRun both hold. A click
 * scoops an enemy found by a short forward raycast; a quick second click throws it. Having exactly
 * three children is read as carrying an enemy, and each frame the carried enemy may slip free.
 * Animator integers isrun and isrun2 pick the states. Invoke chains set the timing: ThrowComplete
 * leads to OverThrow, the clip event PlayRun leads to TomakeplayAttake, and BreakFree leads to
 * ReturnRun.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主人物类
/// </summary>
public class PlayerControler : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// 单例对象
    /// </summary>
    public static PlayerControler instence;
    /// <summary>
    /// 人物是否可以移动的标志
    /// </summary>
    [HideInInspector]
    public bool isRun = true;

    /// <summary>
    /// Cleared when an empty click starts the embrace animation. It is restored by
    /// TomakeplayAttake, 0.5 s after the PlayRun event, so embraces cannot overlap.
    /// </summary>
    bool isEmbrace = true;
    /// <summary>
    /// 连续点击计时器 防止连击
    /// </summary>
    private int clickTimer;
    /// <summary>
    /// 是否触发击飞敌人，用于做判断执行击飞敌人
    /// </summary>
    private bool isTriggerClick;

    /// <summary>
    /// 判断连击
    /// </summary>
    bool isTriggerDoubleClick;

    /// <summary>
    /// 撞击敌人的几率
    /// </summary>
    public int hitProbability = 9;

    private bool isEnemyAnim;
    private bool isThrow;

    /// <summary>
    /// 设置角色死亡
    /// </summary>
    [HideInInspector]
    public bool isFail;
    /// <summary>
    /// 标志玩家给抱住，必须脱落
    /// </summary>
    [HideInInspector]
    public bool isMustGetOut;

    [HideInInspector]
    public Transform target;
    public ETCJoystick etc;

    /// <summary>
    /// 无敌标志
    /// </summary>
    [HideInInspector]
    public bool isInvincible;

    public GameObject wdEffect;
    public Text nameLabel;
    public void setAnim()
    {
        animator.SetInteger("isrun", 6);
        animator.SetInteger("isrun2", 0);
    }
    void Start()
    {
        SDKManager._instance.isDie = false;


        // Adds an event at the very end of the fifth animation clip that calls PlayRun. The
        // controller must hold at least five clips.
        AnimationClip ac = animator.runtimeAnimatorController.animationClips[4];
        AnimationEvent evt = new AnimationEvent();
        evt.functionName = "PlayRun";
        evt.time = ac.length;
        ac.AddEvent(evt);
    }




    private void Awake()
    {
        instence = this;
    }
    private void Update()
    {
        // Scoop parents the enemy under this transform, and a child count of exactly 3 is read as
        // carrying one.
        if (transform.childCount == 3)
        {
            animator.SetInteger("isrun", 2);
        }

        if (isThrow)
        {
            animator.SetInteger("isrun", 8);
        }

        if (isFail)
        {
            isFail = true;
            UIControler.instence.stuggleImg.SetActive(false);
        }

        EnemyAnim(target, new Vector3(0.769f, 2.063f, -0.643f));

        if (isTriggerClick)
        {
            IsDoubleHit();
        }

        if (Manager._instance.isPlay && isRun)
        {
            // Moves 3 units per second in world space; at 60 fps that is 0.05 units per frame.
            transform.Translate(transform.forward * Time.deltaTime * 3, Space.World);

        }

        if (transform.childCount == 3)
        {
            // Random.Range(1, 500) returns 1 to 499, so there is a 1-in-499 chance per frame that
            // the carried enemy escapes. At 60 fps that averages about 8.3 seconds. The enemy is
            // reparented away, regains its Rigidbody and collider, and resumes running.
            if (Random.Range(1, 500) == 1)
            {
                target.transform.SetParent(UIControler.instence.enemys.transform);
                Rigidbody rg = target.gameObject.AddComponent<Rigidbody>();
                rg.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                target.transform.GetComponent<CapsuleCollider>().enabled = true;
                // SetParent takes effect at once, so the count has already dropped and the run
                // state resets.
                if (transform.childCount < 3)
                {
                    animator.SetInteger("isrun", 0);
                }
                if (target.GetComponent<EnemyControl>() != null)
                {
                    target.GetComponent<EnemyControl>().RecoverRun();
                }

                target = null;

            }
            // The first click only arms isTriggerClick. IsDoubleHit starts counting the next frame
            // and sets isTriggerDoubleClick. A click within the following 39 frames (about 0.65 s
            // at 60 fps) throws.
            if (Input.GetMouseButtonDown(0))
            {
                if (isTriggerDoubleClick)
                {
                    clickTimer = 0;
                    isThrow = true;
                    animator.SetInteger("isrun", 8);
                    animator.SetInteger("isrun2", 1);
                    Invoke("ThrowComplete", 0.2f);
                    isTriggerClick = false;
                    isTriggerDoubleClick = false;
                }
                else
                {
                    isTriggerClick = true;
                }
            }

        }

        Vector3 start = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
        RaycastHit hit;
        // Casts from 0.8 units above the pivot along forward, reaching 1 unit.
        bool isHit = Physics.Raycast(start, transform.forward * 1.2f, out hit, 1);
        if (isHit)
        {
            if (hit.transform.tag.Equals("enemy"))
            {
                if (Input.GetMouseButtonDown(0) && transform.childCount < 3)
                {
                    if (hit.transform.childCount < 3 && !isThrow)
                    {
                        // Random.Range(1, 11) gives 1 to 10, and only 1 to 8 pass with
                        // hitProbability 9, so a scoop succeeds 80% of the time.
                        if (Random.Range(1, 11) < hitProbability)
                        {
                            animator.SetInteger("isrun", 2);
                            animator.SetInteger("isrun2", 0);
                            Scoop(hit.transform);
                        }
                    }
                }

            }
        }
        else
        {
            // With nothing ahead, a click starts the embrace animation once, and only while not
            // carrying, not throwing and in play.
            if (Input.GetMouseButtonDown(0) && isEmbrace && transform.childCount < 3 && Manager._instance.isPlay && !isThrow)
            {
                isEmbrace = false;
                animator.SetInteger("isrun", 3);
            }
        }

        // Shows failPanel on every frame the character stays below y = -2.
        if (transform.position.y <= -2f)
        {
            UIControler.instence.failPanel.SetActive(true);
        }

        Debug.DrawRay(start, transform.forward * 1.2f, Color.red);
    }

    /// <summary>
    /// 人铲起敌人
    /// </summary>
    /// <param name="t"></param>
    void Scoop(Transform t)
    {
        // The collider is disabled and the Rigidbody destroyed so physics does not fight the new
        // parenting. The fixed local rotation and EnemyAnim's end point pose the enemy in the
        // carry position.
        SDKManager._instance.Shake();
        t.transform.parent = transform;
        target = t.transform;
        isEnemyAnim = true;
        t.transform.localEulerAngles = new Vector3(-138.71f, 88.519f, 0.71f);
        t.transform.GetComponent<CapsuleCollider>().enabled = false;
        Destroy(t.transform.GetComponent<Rigidbody>());
        t.transform.GetComponent<EnemyControl>().setAnim();
        t.transform.GetComponent<EnemyControl>().isRun = false;
    }

    void EnemyAnim(Transform enemy, Vector3 posEnd)
    {
        if (isEnemyAnim)
        {
            if (enemy == null)
            {
                isEnemyAnim = false;
                return;
            }
            // Moves 0.1 local units per frame, so it depends on frame rate. MoveTowards lands
            // exactly on posEnd, which makes the equality test end the slide.
            enemy.transform.localPosition = Vector3.MoveTowards(enemy.transform.localPosition, posEnd, 0.1f);
            if (enemy.transform.localPosition == posEnd)
            {
                isEnemyAnim = false;
                return;
            }
        }
    }

    public void PlayRun()
    {
        animator.SetInteger("isrun", 0);
        Invoke("TomakeplayAttake", 0.5f);
        print("报动画播放完毕");
    }

    /// <summary>
    /// 投掷敌人完成
    /// </summary>
    public void ThrowComplete()
    {

        // Throws only the child named enemy(Clone), and only while a target is still set. The
        // enemy is reparented to this character's parent.
        if ((isThrow && transform.Find("enemy(Clone)") != null) && target != null)
        {
            Rigidbody rg = transform.Find("enemy(Clone)").gameObject.AddComponent<Rigidbody>();
            transform.Find("enemy(Clone)").parent = transform.parent;
            // An impulse of 10 along forward plus up; for a level forward that is a 45-degree
            // launch of about 14.1 in magnitude.
            rg.AddForce((transform.forward + Vector3.up) * 10, ForceMode.Impulse);
        }

        // isThrow stays true for 0.2 s plus 0.4 s. Meanwhile Update forces isrun 8 and blocks new
        // scoops and embraces.
        Invoke("OverThrow", 0.4f);

    }

    /// <summary>
    /// 结束播放
    /// </summary>
    public void OverThrow()
    {
        isThrow = false;
        animator.SetInteger("isrun", 0);
    }

    /// <summary>
    /// 让玩家攻击
    /// </summary>
    public void TomakeplayAttake()
    {
        isEmbrace = true;
    }

    /// <summary>
    /// 设置玩家后退
    /// </summary>
    public void setPlayerAnim()
    {
        animator.SetInteger("isrun", 1);
        animator.SetInteger("isrun2", 1);
    }

    /// <summary>
    /// 计算连续点击
    /// </summary>
    public void IsDoubleHit()
    {
        clickTimer++;

        // Clicks counted within 40 frames of the first count as a double click; at 40 both flags
        // reset and the next click arms again.
        if (clickTimer < 40)
        {
            isTriggerDoubleClick = true;
            return;
        }

        if (clickTimer >= 40)
        {
            clickTimer = 0;
            isTriggerClick = false;
            isTriggerDoubleClick = false;
        }
    }

    /// <summary>
    /// 挣脱
    /// </summary>
    public void BreakFree()
    {
        // Makes the character a direct child of its topmost ancestor and restores its own collider
        // and Rigidbody, with X and Z rotation frozen.
        transform.SetParent(transform.root);
        transform.GetComponent<CapsuleCollider>().enabled = true;
        if (transform.GetComponent<Rigidbody>() == null)
        {
            transform.gameObject.AddComponent<Rigidbody>();
        }
        Rigidbody rd = transform.GetComponent<Rigidbody>();
        rd.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        rd.mass = 1;
        rd.drag = 1;
        rd.angularDrag = 1;
        rd.isKinematic = true;
        rd.isKinematic = false;
        wdEffect.SetActive(true);
        // After 1.5 s ReturnRun turns the character to 180 degrees of yaw and re-enables play,
        // running and the joystick.
        Invoke("ReturnRun", 1.5f);
    }
    void ReturnRun()
    {

        Manager._instance.ShowPopupHint("你已逃脱！");
        transform.localEulerAngles = new Vector3(0, 180, 0);
        animator.SetInteger("isrun", 1);
        animator.SetInteger("isrun2", 1);
        Manager._instance.isPlay = true;
        isRun = true;
        etc.enabled = true;
        UIControler.instence.CloseInvincible();

    }
}
