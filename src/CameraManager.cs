using UnityEngine;

/// <summary>
/// 跑酷模式的相机
/// </summary>
public class CameraManager : MonoBehaviour
{
	public Animator animator;

	/// <summary>
	/// 播放开场动画
	/// </summary>
	public void PlayStartAnim()
	{
		animator.SetInteger("start", 1);
	}
}
