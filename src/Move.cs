using UnityEngine;

/// <summary>
/// 让外星人动起来
/// </summary>
public class Move : MonoBehaviour
{
    CharacterController _cha;
    // Start is called before the first frame update
    void Start()
    {
        _cha = transform .GetComponent<CharacterController>();
    }
    // Update is called once per frame
    void Update()
    {
        //当 物体有角色控件时
        _cha.Move(transform.forward * Time.deltaTime * 3f);
        // Moving 3 units/s while turning 10° per second traces a circle of about 17 units radius.
        transform.Rotate(0, Time.deltaTime * 10f, 0);
    }
}
