/*
 * Plays sound effects and triggers device vibration through a static instance that Awake sets.
 * Each effect loads a Resources prefab, instantiates it and destroys it after a fixed delay, but
 * only while AllManager.isAudio is on. Start plays or pauses the attached AudioSource by the same
 * flag.
 */
using UnityEngine;


public class AudioManager : MonoBehaviour
{
	public static AudioManager _instance;

	/// <summary>
	/// 音效组件
	/// </summary>
	[HideInInspector]
	public AudioSource audioSource;

	private void Awake()
	{
		_instance = this;
	}

	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
		if (AllManager.isAudio)
		{
			audioSource.Play();
		}
		else
		{
			audioSource.Pause();
		}

	}


	/// <summary>
	/// 按钮按下音效
	/// </summary>
	public void ButtonAudio_Play()
	{
		if (AllManager.isAudio)
		{
			Destroy(Instantiate(Resources.Load("Audio/ButtonMusic") as GameObject),1);
		}
	}

	//感染卡片音乐
	public void InfectMusic_Play()
	{
		if (AllManager.isAudio)
		{
			Debug.Log("生成音乐");
			Destroy(Instantiate(Resources.Load("Audio/InfectMusic") as GameObject), 2);
		}
	}

	//胜负卡片音乐
	public void GameWinMusic_Play()
	{
		if (AllManager.isAudio)
		{
			Destroy(Instantiate(Resources.Load("Audio/GameWinMusic") as GameObject), 7);
		}
	}
	
	
	public void Shake()
	{
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Calls a Java method on the current Android activity; if that fails, for
					// example off Android, the exception is caught and only logged.
					jo.Call("DeviceShake");
				}
			}
		}
		catch (System.Exception e)
		{
			print("Unity调用安卓异常：" + e.Message);
		}
	}
}
