/*
 * Keeps an SDKManager object in the scene, schedules banner ads and decides when interstitials may
 * show. Awake creates the SDK object from Resources when none is found, then stores the static
 * instance. Start caches components and repeats setBanner every 120 seconds. On returning to the
 * foreground after at least 10 seconds away, it shows an interstitial for the current ggVal mode
 * and clears that mode's flag, and a coroutine restores the flag after a cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
	
	
	private UIControler uiControler;
	public static Manager _instance;

	[HideInInspector]
	public Vector3[] enemyPosList1 = new Vector3[8];
	/// <summary>
	/// 游戏处于战斗状态
	/// </summary>
	public bool isPlay;
	

	public int enemyNum;

	

	

	
	public int ggType;
	private float startHitTime;

	public PlayerControler a;

	private void Awake()
	{
		if (GameObject.Find("SDKManager") == null)
		{
			GameObject SDKPrefab = Resources.Load("SDKManager") as GameObject;
			GameObject SDKEntity = Instantiate(SDKPrefab);
			SDKEntity.name = SDKPrefab.name;
		}
		audioSource = GetComponent<AudioSource>();
		_instance = this;
	}

	/// <summary>
	/// 屏幕显示状态
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			Debug.Log("进入前台");
			// startHitTime is stored when focus is lost. For example, leaving at 100 s and
			// returning at 112 s gives 12 ≥ 10, so an ad may show, while returning at 105 s shows
			// none. Before the first focus loss it is 0, so the check compares against time since
			// launch.
			if (Time.realtimeSinceStartup - startHitTime >= 10)
			{
				
				if (UIControler.instence.ggVal == 1 && AdsManager.instance.isCanShowInsert_1)
				{
					Debug.Log("展示插屏广告");
					AdsManager.instance.CommonInsertAdsShow();
					AdsManager.instance.isCanShowInsert_1 = false;
					StartCoroutine("ResetTimeGG1");
				}

				if (UIControler.instence.ggVal == 2 && AdsManager.instance.isCanShowInsert_2)
				{
					Debug.Log("展示插屏广告");
					AdsManager.instance.CommonInsertAdsShow();
					AdsManager.instance.isCanShowInsert_2 = false;
					StartCoroutine("ResetTimeGG2");
				}

				if (UIControler.instence.ggVal == 3 && AdsManager.instance.isCanShowInsert_3)
				{
					Debug.Log("展示插屏广告");
					AdsManager.instance.CommonInsertAdsShow();
					AdsManager.instance.isCanShowInsert_3 = false;
					// Mode 3's coroutine waits zero seconds, so its flag comes back almost at once
					// and the 10-second background rule is its only throttle.
					StartCoroutine("ResetTime");
				}
			}
		}
		else
		{
			Debug.Log("进入后台");
			startHitTime = Time.realtimeSinceStartup;
		}
	}

	private IEnumerator ResetTime()
	{
		yield return new WaitForSeconds(0);
		AdsManager.instance.isCanShowInsert_3 = true;
	}

	private IEnumerator ResetTimeGG1()
	{
		yield return new WaitForSeconds(80);
		AdsManager.instance.isCanShowInsert_1 = true;
	}

	private IEnumerator ResetTimeGG2()
	{
		yield return new WaitForSeconds(30);
		AdsManager.instance.isCanShowInsert_2 = true;
	}
	public void getGG()
	{
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("getGtp");
			}
		}
	}
	void Start()
	{
		uiControler = GetComponent<UIControler>();
		// Always 8, the fixed array length, regardless of whether positions have been filled.
		enemyNum = enemyPosList1.Length;

		InvokeRepeating("setBanner", 0f, 120f);
		playerCs = GameObject.Find("player").GetComponent<PlayerControler>();
	}

	public void setBanner()
	{
		if (UIControler.instence.ggVal != 0)
		{
			AdsManager.instance.BannerShow();
		}
	}

	public void setGGtype(string id)
	{
		ggType = int.Parse(id);
		UIControler.instence.SetJlButton();
		Debug.Log("Unity取到参数：" + ggType);
		// Maps mode 1 to 60 s, mode 2 to 30 s and mode 3 to 10 s; any other value leaves the
		// interval unchanged. int.Parse throws on non-numeric text after ggType is unchanged and
		// before SetJlButton runs.
		if (ggType == 1)
		{
			SDKManager._instance.adInterval=60;
		}else if (ggType == 2)
		{
			SDKManager._instance.adInterval = 30;		}
		else if (ggType == 3)
		{
			SDKManager._instance.adInterval = 10;
		}
		// Runs after the interval mapping, so mode 1 is stored as 2 but keeps its 60-second
		// interval rather than mode 2's 30.
		if (ggType == 1)
		{
			ggType = 2;

		}
		// Restarts SDKManager's countdown from the newly chosen interval, even when the mode was
		// unrecognised and the old interval stayed.
		SDKManager._instance.timerNum = SDKManager._instance.adInterval;
	}

	public void ShowPopupHint(string Msg)
	{
		SDKManager._instance.ShowHint(Msg);
	}

	public void InterstitialPlay(int ggtp)
	{
		// The interstitial shows only when SDKManager allows it, and the ad timer is reset right
		// after; the ggtp argument is not used.
		if (SDKManager._instance.IsShowAd())
		{
			AdsManager.instance.CommonInsertAdsShow();
			SDKManager._instance.ResetAdShowTimerCall("");
		}
	}
	public void videoAd(int ggTP)
	{
		
	}

	public void BunnerPlay()
	{
		
	}

	public void exitGame()
	{
		
	}

	/// <summary>
	/// 主角
	/// </summary>
	[HideInInspector] public PlayerControler playerCs;

	/// <summary>
	/// AudioSource组件
	/// </summary>
	public AudioSource audioSource;

	/// <summary>
	/// 胜利面板
	/// </summary>
	public Transform resultPanel;
}
