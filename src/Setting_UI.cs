/*
 * Settings panel for music and vibration. On start, it asks GoManager for an ad and sets the
 * toggles and music icons from AllManager's flags. Each toggle handler plays the button sound and
 * updates its flag, then plays or pauses the music or vibrates once when switched on. Each handler
 * then saves through GoManager.SaveJson.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Setting_UI : MonoBehaviour
{
	public AudioSource bgAudioSoure;
	public Toggle audioToggle;
	public Toggle ShakeToggle;
	public GameObject music1;
	public GameObject music2;
	void Start()
	{
		GoManager._instance.ShowInertAd(1);
		InitAudioAndShake();
	}
	/// <summary>
	/// 音频开关响应
	/// </summary>
	public void OnAudioToggle(bool ison)
	{
		AudioManager._instance.ButtonAudio_Play();
		if (ison==true)
		{
			AllManager.isAudio = true;
			bgAudioSoure.Play();
		}
		else
		{
			AllManager.isAudio = false;
			bgAudioSoure.Pause();
		}
		// music1 shows the on state and music2 the off state, so exactly one of them is active.
		music1.SetActive(ison);
		music2.SetActive(!ison);
		GoManager._instance.SaveJson();
	}
	public void OnShakeToggle(bool ison)
	{
		AudioManager._instance.ButtonAudio_Play();
		if (ison == true)
		{
			AllManager.isShake = true;
			Handheld.Vibrate();//震动
		}
		else
		{
			AllManager.isShake = false;
		}
		GoManager._instance.SaveJson();
	}
	public void OnColsePanelButton()
	{
		AudioManager._instance.ButtonAudio_Play();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 初始化音频和震动按钮
	/// </summary>
	void InitAudioAndShake()
	{
		// The audio flag sets the toggle and icons and also starts or pauses the background music,
		// matching OnAudioToggle's result.
		if (AllManager.isAudio)
		{
			audioToggle.isOn = true;
			music1.SetActive(true);
			music2.SetActive(false);
			bgAudioSoure.Play();
		}
		else
		{
			audioToggle.isOn = false;
			music1.SetActive(false);
			music2.SetActive(true);
			bgAudioSoure.Pause();
		}

		if (AllManager.isShake)
		{
			ShakeToggle.isOn = true;
		}
		else
		{
			ShakeToggle.isOn = false;
		}
	}
}
