using UnityEngine;

/// <summary>
/// 人在视野中挂载脚本  尝试使用1 让人不再移动
/// </summary>
public class InQuitVisisable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //不可见
    private void OnBecameInvisible()
    {
        Debug.Log("不可见");
        // The parent must carry an Animator; this object's own visibility decides whether that
        // parent animates.
        gameObject.transform.parent.GetComponent<Animator>().enabled = false;
    }

    //可见
    private void OnBecameVisible()
    {
        Debug.Log("可见");
        gameObject.transform.parent.GetComponent<Animator>().enabled = true;
    }
}
