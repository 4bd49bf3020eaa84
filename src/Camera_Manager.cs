using UnityEngine;

/// <summary>
/// 相机管理
/// </summary>
public class Camera_Manager : MonoBehaviour {
	
	/// <summary>
	/// 单例
	/// </summary>
	public static Camera_Manager _instance;

	/// <summary>
	/// 角色对象
	/// </summary>
	private Transform player;
	/// <summary>
	/// 相机控制点
	/// </summary>
	private Transform cameraPoint;
	/// <summary>
	/// 感染数
	/// </summary>
	private int catchPeople;

	private void Awake ()
	{
		_instance = this;
	}

	void Start ()
	{
		cameraPoint = this.transform.parent;
		player = GameObject.Find("Waimai").transform;//找到角色对象
		cameraPoint.position = player.position;//设置相机的位置为角色的位置
	}

	/// <summary>
	/// Runs after movement so the camera uses the player's final position for the frame.
	/// </summary>
	private void LateUpdate()
	{
		catchPeople = player.GetComponent<Player_Control>().takeCount;//获得感染数
		// Integer division: the offset steps by 1 unit per 10 infected, e.g. 25 gives (0, 2, -2).
		cameraPoint.position = player.position + new Vector3(0, catchPeople / 10, -catchPeople / 10);
	}
}
