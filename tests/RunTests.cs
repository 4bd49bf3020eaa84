/*
 * Plays the play scene and checks skins, ads, grabs, results, the back key, sound and paid boosts.
 * StartRound presses start and waits until the round is live. Stage puts the player at the origin
 * facing the target and lines the other enemies up behind. Scoop repeats Stage and a tap until the
 * player holds the enemy. Calls counts logged Android calls, so ad checks take a baseline first
 * and compare against it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunTests : GameTest
{
	static PlayerControler Player => PlayerControler.instence;
	/// <summary>
	/// Only children of the enemys container that carry EnemyControl are listed, so an enemy the
	/// player is holding drops out until it is back under the container.
	/// </summary>
	static List<EnemyControl> Enemies() => UIControler.instence.enemys.transform.Cast<Transform>()
		.Select(t => t.GetComponent<EnemyControl>()).Where(e => e != null).ToList();

	static void StartRound(int strategy = 1)
	{
		Start("play", strategy);
		Press("startButton");
		Wait(4.1f);
		Assert.True(Manager._instance.isPlay);
	}

	/// <summary>The player back at the start, the other enemies standing behind, this one at distance d in front.</summary>
	static void Stage(EnemyControl target, float d)
	{
		Player.transform.position = Vector3.zero;
		Player.transform.localEulerAngles = new Vector3(0, 180, 0);
		List<EnemyControl> enemies = Enemies();
		for (int i = 0; i < enemies.Count; i++)
		{
			if (enemies[i] == target || enemies[i].transform.parent != UIControler.instence.enemys.transform) continue;
			enemies[i].isRun = false;
			// The rest stop running and stand in a row at z = 3, behind the player, who faces
			// negative z. With eight enemies, x runs -15, -11, and so on up to 13.
			enemies[i].transform.position = new Vector3(-15 + 4 * i, 0, 3);
		}
		target.transform.position = new Vector3(0, 0, -d);
	}

	static void Scoop(EnemyControl enemy)
	{
		// At most ten tries, each staging the enemy 1.2 ahead and tapping once. The loop stops as
		// soon as the player has a third child, and the assert below fails if no try put the enemy
		// there.
		for (int i = 0; i < 10 && Player.transform.childCount < 3; i++)
		{
			Stage(enemy, 1.2f);
			Controls.Tap();
		}
		Assert.Same(Player.transform, enemy.transform.parent);
	}

	[Fact]
	public void R1_ColourAndHeadChoice_LockFromTheUnlockStrings_InterstitialEverySecondPress()
	{
		Start("play", 3);
		int ads = Calls("ShowAdsGG");
		Material skin = Player.transform.Find("Character").GetComponent<SkinnedMeshRenderer>().materials[0];
		Press("right");
		Assert.True(Shown("lockImg"));
		Assert.Equal("man2", skin.mainTexture.name);
		// The first choice press shows no interstitial and the second adds one, so with strategy 3
		// the ads come on every second press.
		Assert.Equal(ads, Calls("ShowAdsGG"));
		Press("left");
		Assert.False(Shown("lockImg"));
		Assert.Equal(0, PlayerPrefs.GetInt("SkinIndex"));
		Assert.Equal(ads + 1, Calls("ShowAdsGG"));

		Press("skinToggle");
		Press("right");
		Assert.True(Shown("lockImg"));
		Assert.Equal("head_2(Clone)", UIControler.instence.headParent.GetChild(0).name);
		Assert.Equal(ads + 2, Calls("ShowAdsGG"));
	}

	[Fact]
	public void R2_LockedChoiceIsRefused_ElseCountdownThenEightNamedEnemiesAndTheRun()
	{
		Start("play");
		Press("right");
		Press("startButton");
		Assert.Equal("请先解锁该皮肤", Hint());
		Assert.True(Shown("mainPanel"));

		Press("left");
		Press("startButton");
		Assert.Equal("3", Text("TimerLabel"));
		Wait(1.05f);
		Assert.Equal("2", Text("TimerLabel"));
		Wait(3.1f);
		Assert.False(Shown("TimerLabel"));
		Assert.True(Manager._instance.isPlay);
		Assert.Equal(8, Manager._instance.enemyNum);
		Assert.Equal(8, Enemies().Count);
		Assert.All(Enemies(), e => Assert.NotEqual("", e.nameLabel.text));
		Assert.NotEqual("", Player.nameLabel.text);
		Wait(0.5f);
		Assert.True(Player.transform.position.z < -1);
	}

	[Fact]
	public void R2_BoughtInvincibilityLasts20Seconds()
	{
		PlayerPrefs.SetInt("isInvincibleTime", 1);
		StartRound();
		Assert.True(Player.isInvincible);
		Assert.True(Player.wdEffect.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("isInvincibleTime"));
		// Measured from the end of StartRound, invincibility still holds at 19.8 s and is gone by
		// 20.1 s.
		Wait(19.8f);
		Assert.True(Player.isInvincible);
		Wait(0.3f);
		Assert.False(Player.isInvincible);
	}

	[Fact]
	public void R3_ScoopAndThrowEveryEnemy_TheLastBringsTheWinScreen()
	{
		StartRound();
		// The list is taken once, before the loop. Each enemy is scooped and thrown with two taps,
		// has no parent 0.5 s later, and is destroyed within 2.5 s more, which the Unity null
		// check detects.
		foreach (EnemyControl enemy in Enemies())
		{
			Scoop(enemy);
			Controls.Tap(2);
			Wait(0.5f);
			Assert.Null(enemy.transform.parent);
			Player.transform.position = Vector3.zero;
			Wait(2.5f);
			Assert.True(enemy == null);
		}
		// Throwing the last enemy ends the round as a win: the counter is at zero, the result
		// panel shows, customsNum is saved as 1 and skinLockNum is 1.
		Assert.Equal(0, Manager._instance.enemyNum);
		Assert.True(Shown("resultPanel"));
		Assert.False(Manager._instance.isPlay);
		Assert.Equal(1, PlayerPrefs.GetInt("customsNum"));
		Assert.True(Shown("showTheContainer"));
		Assert.Equal(1, SDKManager._instance.skinLockNum);
	}

	[Fact]
	public void R3_AnInterstitialOnEverySecondResult()
	{
		Start("play", 3);
		int ads = Calls("ShowAdsGG");
		// setResult is called without playing. With strategy 3 the first result shows no
		// interstitial and the second does, and customsNum counts both.
		UIControler.instence.setResult();
		Wait(0.1f);
		Assert.Equal(ads, Calls("ShowAdsGG"));
		Press("backBtn");
		Wait(0.1f);
		ads = Calls("ShowAdsGG");
		UIControler.instence.setResult();
		Wait(0.1f);
		Assert.Equal(ads + 1, Calls("ShowAdsGG"));
		Assert.Equal(2, PlayerPrefs.GetInt("customsNum"));
	}

	[Fact]
	public void R4_GrabbedTappingFastBreaksFree()
	{
		StartRound();
		EnemyControl enemy = Enemies()[0];
		// At 0.5 in front the enemy grabs: the player becomes its child, play pauses and the
		// struggle image shows. Eight taps clear the image, and 1.6 s later the player has escaped
		// and play resumes.
		Stage(enemy, 0.5f);
		Wait(0.1f);
		Assert.True(Shown("stuggleImg"));
		Assert.Same(enemy.transform, Player.transform.parent);
		Assert.False(Manager._instance.isPlay);
		Controls.Tap(8);
		Assert.False(Shown("stuggleImg"));
		Wait(1.6f);
		Assert.Equal("你已逃脱！", Hint());
		Assert.True(Manager._instance.isPlay);
		Assert.NotSame(enemy.transform, Player.transform.parent);
	}

	[Fact]
	public void R4_GrabbedWithoutTappingTheBarEmptiesAndThePlayerIsThrownOff()
	{
		StartRound();
		Stage(Enemies()[0], 0.5f);
		// Without taps the struggle image is still up at 1.7 s and gone by 2.0 s. Three seconds
		// later the player is below y = -2 and the fail screen shows.
		Wait(1.7f);
		Assert.True(Shown("stuggleImg"));
		Assert.False(Shown("failPanel"));
		Wait(0.3f);
		Assert.False(Shown("stuggleImg"));
		Wait(3);
		Assert.True(Player.transform.position.y < -2);
		Assert.True(Shown("failPanel"));
	}

	[Fact]
	public void R5_FallingOffTheMapShowsTheFailScreenAndAnInterstitialByTheAdInterval()
	{
		PlayerPrefs.SetInt("isInvincibleTime", 1);
		StartRound();
		int ads = Calls("ShowAdsGG");
		Wait(5);
		Assert.True(Shown("failPanel"));
		Assert.False(Shown("gamePanel"));
		Assert.Equal(ads + 1, Calls("ShowAdsGG"));
		Assert.True(SDKManager._instance.timerNum < 5);
	}

	[Fact]
	public void R6_AHeldEnemySlipsFreeAndRunsAgain()
	{
		StartRound();
		EnemyControl enemy = Enemies()[0];
		Scoop(enemy);
		// Polls in half-second steps for up to 60 s, holding the player at the origin each time,
		// until the third child is gone.
		for (int i = 0; i < 120 && Player.transform.childCount == 3; i++)
		{
			Player.transform.position = Vector3.zero;
			Wait(0.5f);
		}
		Assert.Same(UIControler.instence.enemys.transform, enemy.transform.parent);
		Assert.True(enemy.isRun);
		Assert.True(enemy.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, enemy.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void R7_FreeSkinByVideoOnTheWinScreen_UnlockedSavedAndTheSceneReloads()
	{
		Start("play");
		UIControler.instence.setResult();
		Wait(0.1f);
		UIControler first = UIControler.instence;
		Press("getSkinBtn");
		// Calls matches this line exactly, or with further arguments after it.
		Assert.Equal(1, Calls("ShowInsertGG1 3"));
		Wait(0.1f);
		Assert.Equal("jj23456789AB", PlayerPrefs.GetString("textureUnLockStr"));
		Assert.False(Shown("jlPanel"));
		Wait(3);
		Assert.NotSame(first, UIControler.instence);
		Assert.True(Shown("mainPanel"));
	}

	[Fact]
	public void R8_BackKeyTogglesTheReturnPanel_ReturnReloads_OnTheStartScreenGoesToTheMenu()
	{
		StartRound();
		UIControler first = UIControler.instence;
		// Escape opens and closes ReturnPanel, and noBtn also closes it. sureBtn reloads play with
		// a new UIControler.
		Controls.Key(KeyCode.Escape);
		Assert.True(Shown("ReturnPanel"));
		Controls.Key(KeyCode.Escape);
		Assert.False(Shown("ReturnPanel"));
		Controls.Key(KeyCode.Escape);
		Press("noBtn");
		Assert.False(Shown("ReturnPanel"));
		Controls.Key(KeyCode.Escape);
		Press("sureBtn");
		Assert.Equal("play", Engine.activeScene);
		Assert.NotSame(first, UIControler.instence);

		Controls.Key(KeyCode.Escape);
		Assert.Equal("play1", Engine.activeScene);
	}

	[Fact]
	public void R8_AfterARoundBackStartsTheNextOne()
	{
		Start("play");
		UIControler.instence.setResult();
		UIControler first = UIControler.instence;
		Press("backBtn");
		Assert.NotSame(first, UIControler.instence);
		Assert.True(Shown("mainPanel"));
		Assert.True(Find("maps").transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void R9_SoundIconsMuteAndAreSaved_TheClickSoundPlays()
	{
		Start("play");
		Press("sound1");
		Wait(0.05f);
		Assert.True(UIControler.instence.bgm.mute);
		Assert.True(UIControler.instence.click.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("audioSource"));
		Controls.Start("play");
		Assert.True(Shown("sound2"));
		Assert.True(UIControler.instence.bgm.mute);
		Press("sound2");
		Wait(0.05f);
		Assert.False(UIControler.instence.bgm.mute);
	}

	[Fact]
	public void R10_AdTypeFromTheAndroidSideSetsTheIntervalAndTheTimerCounts()
	{
		// adType is set before the scene starts. By 0.6 s the game has asked getGtp once and set
		// adInterval to 10 and ggType to 3, and timerNum reads 13 three seconds later.
		UnityPlayerActivity.adType = "3";
		Start("play");
		Wait(0.6f);
		Assert.Equal(1, Calls("getGtp"));
		Assert.Equal(10, SDKManager._instance.adInterval);
		Assert.Equal(3, Manager._instance.ggType);
		Assert.True(Shown("jlStartButton"));
		Wait(3);
		Assert.Equal(13, SDKManager._instance.timerNum);
	}

	[Fact]
	public void R11_PaidInvincibilityAndCaptureBoostAreGranted()
	{
		Start("play");
		// Called before either purchase. The asserts then expect both boosts to be granted, each
		// saving its flag as 1.
		UnityPlayerActivity.PayForTest(true);
		Press("jlStartButton");
		Wait(0.05f);
		Assert.True(Player.isInvincible);
		Assert.Equal(1, PlayerPrefs.GetInt("isInvincibleTime"));
		Assert.False(Shown("jlStartButton"));
		Press("jlAddLvButton");
		Wait(0.05f);
		Assert.Equal(11, Player.hitProbability);
		Assert.Equal(1, PlayerPrefs.GetInt("AddLevelTime"));
		Assert.Equal("捕捉能力已增强", Hint());
	}
}
