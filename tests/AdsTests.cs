/*
 * Tests of the ad and payment logic. Each test sets an ad strategy, through
 * UnityPlayerActivity.adStrategy or the second argument of Start, and runs a scene. It then
 * advances game time with Wait, or sends the app away and back with Controls.Leave and
 * Controls.Return. Finally it checks the counts from Calls, the values saved in PlayerPrefs and
 * the flags on AdsManager.instance. Where a scene may already have made calls on start, the tests
 * keep the count taken before a step and check only its growth.
 */
using UnityEngine;

public class AdsTests : GameTest
{
	[Fact]
	public void A1_StrategyAndLanguageFromTheAndroidSideAreSaved_Strategy4RepeatsTheInterstitial()
	{
		PlayerPrefs.SetInt("GGValSave", 0);
		// Strategy "4" is saved as 4 and repeats the interstitial every 30 s: none by 29 s, the
		// first by 31 s and the second 30 s after that.
		UnityPlayerActivity.adStrategy = "4";
		Controls.Start("play1");
		Assert.Equal(4, PlayerPrefs.GetInt("GGValSave"));
		Assert.True(AdsManager.instance.isAds_GG4);
		Assert.Equal(AdsManager.instance.languageType, PlayerPrefs.GetInt("LanguageTypeSave"));
		Wait(29);
		Assert.Equal(0, Calls("ShowAdsGG"));
		Wait(2);
		Assert.Equal(1, Calls("ShowAdsGG"));
		Wait(30);
		Assert.Equal(2, Calls("ShowAdsGG"));
	}

	[Fact]
	public void A1_AnUnknownStrategyMeansNoAds()
	{
		// An unrecognised strategy leaves ggval at 0, the no-ads case.
		UnityPlayerActivity.adStrategy = "9";
		Controls.Start("play1");
		Assert.Equal(0, AdsManager.instance.ggval);
		Assert.True(AdsManager.instance.isAds_GG0);
	}

	[Theory]
	[InlineData("play1")]
	[InlineData("play")]
	[InlineData("MainScene")]
	public void A2_BackFromTheBackgroundAfter10sShowsAnInterstitial(string scene)
	{
		Start(scene, 3);
		int before = Calls("ShowAdsGG");
		Controls.Leave();
		// Nine seconds away brings nothing, while ten seconds brings one interstitial on return,
		// in each of the three scenes.
		Wait(9);
		Controls.Return();
		Assert.Equal(before, Calls("ShowAdsGG"));
		Controls.Leave();
		Wait(10);
		Controls.Return();
		Assert.Equal(before + 1, Calls("ShowAdsGG"));
	}

	[Theory]
	[InlineData(1, 80)]
	[InlineData(2, 30)]
	[InlineData(3, 0)]
	public void A2_EachStrategyWaitsItsOwnCooldownBeforeTheNextInterstitial(int strategy, int cooldown)
	{
		Start("play1", strategy);
		void Away() { Controls.Leave(); Wait(11); Controls.Return(); }
		Away();
		Assert.Equal(1, Calls("ShowAdsGG"));
		// With strategy 2, 28.5 s after the first ad the next return brings none, and 1.5 s more
		// lets the following one through. Strategy 3 has no cooldown, so every return counts.
		Wait(cooldown - 1.5f);
		Away();
		Assert.Equal(cooldown == 0 ? 2 : 1, Calls("ShowAdsGG"));
		Wait(1.5f);
		Away();
		Assert.Equal(cooldown == 0 ? 3 : 2, Calls("ShowAdsGG"));
	}

	[Fact]
	public void A3_PaymentsAskTheAndroidSide_UnpaidGrantsNothing_ReissueGrants_ClearForgets()
	{
		Start("play");
		Press("jlStartButton");
		Press("jlAddLvButton");
		// Each of the two buttons asks for payment once; unpaid, nothing is granted and
		// hitProbability keeps 9.
		Assert.Equal(2, Calls("GetPayTypeNum"));
		Assert.False(PlayerControler.instence.isInvincible);
		Assert.Equal(9, PlayerControler.instence.hitProbability);
		Assert.Equal(0, PlayerPrefs.GetInt("AddLevelTime"));

		// OnPayReissueAds("0") grants invincibility and saves it, and CrearPayData then clears the
		// saved value.
		AdsManager.instance.OnPayReissueAds("0");
		Assert.True(PlayerControler.instence.isInvincible);
		Assert.Equal(1, PlayerPrefs.GetInt("isInvincibleTime"));
		AdsManager.instance.CrearPayData("");
		Assert.Equal(0, PlayerPrefs.GetInt("isInvincibleTime"));
	}

	[Fact]
	public void A4_BannerWhenAdsAreOn_DelayedBanner_AdNumShowsTheAddButton()
	{
		Start("play1", 0);
		Assert.Equal(0, Calls("showBanner"));
		Start("MainScene", 1);
		Assert.Equal(1, Calls("showBanner"));
		Find("GoManager").SendMessage("DelayedShowBanner", "");
		// DelayedShowBanner shows the banner after 10 s: it has not come at 9.9 s but has by 10.1
		// s. SetAdNum "0" hides AdButton and "1" shows it.
		Wait(9.9f);
		Assert.Equal(1, Calls("showBanner"));
		Wait(0.2f);
		Assert.Equal(2, Calls("showBanner"));
		Find("GoManager").SendMessage("SetAdNum", "0");
		Assert.False(Shown("AdButton"));
		Find("GoManager").SendMessage("SetAdNum", "1");
		Assert.True(Shown("AdButton"));
	}

	[Fact]
	public void A5_BackKeyInTheCityShowsAnInterstitialAndTheExitDialog_SureExitQuits()
	{
		Start("MainScene", 3);
		Press("startBtn");
		int before = Calls("ShowAdsGG");
		// Escape during a round shows one interstitial and asks for the exit dialog; confirming
		// with SureExitGame(true) sets Engine.quit.
		Controls.Key(KeyCode.Escape);
		Assert.Equal(before + 1, Calls("ShowAdsGG"));
		Assert.Equal(1, Calls("ExitGame"));
		AdsManager.instance.SureExitGame(true);
		Assert.True(Engine.quit);
	}
}
