/*
 * Runs the start menu scene play1 through the shared harness, pressing named buttons and checking
 * the language title, saved language index, swapped art, scene loads and calls to the Android
 * side. The last test reads the word lists from each of the three scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTests : GameTest
{
	[Fact]
	public void M1_LanguageChoiceChangesArtTitleAndSave()
	{
		Start("play1");
		MainScene menu = Object.FindObjectOfType<MainScene>();
		Press("selectLanguage");
		Press("chineseBtn");
		Assert.Equal("请选择你的语言", Text("title"));
		Press("closeLanguage");
		Wait(0.1f);
		Assert.False(Shown("languagePan"));
		// Chinese saves index 0 and English index 1 under LanguageTypeSave, and each language
		// shows its own sprites from changeSprArr.
		Assert.Equal(0, PlayerPrefs.GetInt("LanguageTypeSave"));
		Assert.Same(menu.changeSprArr[0], menu.logo.sprite);

		Press("selectLanguage");
		Press("englishBtn");
		Wait(0.1f);
		Assert.Equal("Please Select Your Language", Text("title"));
		Assert.Equal(1, PlayerPrefs.GetInt("LanguageTypeSave"));
		Assert.Same(menu.changeSprArr[9], menu.deliverMode.GetComponent<Image>().sprite);
	}

	[Fact]
	public void M2_RunModeShowsTheLoadingBarAndLoadsTheRunScene()
	{
		Start("play1");
		Press("wrestlingMode");
		Assert.True(Shown("loading_Silder"));
		Wait(0.2f);
		Assert.Equal("play", Engine.activeScene);
		Assert.True(Shown("Manager"));
	}

	[Fact]
	public void M3_CityModeLoadsTheCityScene()
	{
		Start("play1");
		Press("deliverMode");
		Wait(0.2f);
		Assert.Equal("MainScene", Engine.activeScene);
		Assert.True(Shown("Waimai"));
	}

	[Fact]
	public void M4_MoreGamesAndPrivacyAskTheAndroidSide()
	{
		Start("play1");
		Press("moreGamesBtn");
		Press("privacyBtn");
		Assert.Equal(1, Calls("MoreGame"));
		Assert.Equal(1, Calls("privacy"));
	}

	[Fact]
	public void O1_ReadJsonReadsTheShippedWordListsInEveryScene()
	{
		Start("play1");
		Object.FindObjectOfType<MainScene>().ReadJson();
		Start("play");
		UIControler.instence.ReadJson();
		Start("MainScene");
		StartPanel._instance.ReadJson();
		// Output is cleared only when the test starts, so lines from all three scenes add up: one
		// line per ReadJson call gives exactly 3.
		Assert.Equal(3, Engine.output.Count(l => l == "语言jSON您获胜了!"));
	}
}
