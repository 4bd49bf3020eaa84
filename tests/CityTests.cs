/*
 * Tests of the city round in MainScene. Start loads a scene with an ad strategy, Press triggers a
 * named control and Wait advances game time; Find, Shown and Text read the scene back. The helpers
 * at the top build on one another: StartRound starts a round, Bring moves the player and the first
 * pedestrians to one spot, and Meet uses both and then walks the first opponent in with a chosen
 * count. Some tests write the JSON save before Start, or check SaveFile as text afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityTests : GameTest
{
	static Player_Control Player => GoManager._instance.playerCs;
	static Transform Pedestrians => GoManager._instance.pedestrianList;
	/// <summary>
	/// Opponents are taken in child order under EnemyList, so an index names the same opponent
	/// throughout one scene.
	/// </summary>
	static List<EnemyAI_Control> Enemies() => Find("EnemyList").transform.Cast<Transform>().Select(t => t.GetComponent<EnemyAI_Control>()).ToList();

	static void StartRound(int strategy = 1)
	{
		// Strategy 1 is used unless another is given, and the start panel must be gone once
		// startBtn is pressed.
		Start("MainScene", strategy);
		Press("startBtn");
		Assert.False(Shown("StartPanel"));
	}

	/// <summary>The player alone, far from the crowds, and some free pedestrians brought to it.</summary>
	static void Bring(int pedestrians)
	{
		Player.transform.position = new Vector3(300, 0, 300);
		// The pedestrians stand half a unit from the player, near enough to be gathered in the
		// next Wait. GetChild throws if pedestrianList holds fewer than the count asked for.
		for (int i = 0; i < pedestrians; i++) Pedestrians.GetChild(i).position = new Vector3(300, 0, 300.5f);
	}

	/// <summary>During a round, an opponent with this count walks into the player, who has gathered some people.</summary>
	static EnemyAI_Control Meet(int playerPeople, int enemyCount)
	{
		StartRound();
		// The short waits let the round begin and then let the player gather before the opponent
		// arrives one unit away; Meet(3, 2) thus pits 3 against 2.
		Wait(0.1f);
		Bring(playerPeople);
		Wait(0.05f);
		EnemyAI_Control enemy = Enemies().First();
		enemy.takeCount = enemyCount;
		enemy.transform.position = new Vector3(300, 0, 301);
		Wait(0.05f);
		return enemy;
	}

	[Fact]
	public void C1_StartScreenShowsARandomNameTheTopScoreAndTheLanguageTexts()
	{
		// This save has a top score of 25 and only the first colour unlocked, and it is written
		// before the scene loads it.
		File.WriteAllText(Path.Combine(data, "Json.json"), "{\"save_playerName\":\"x\",\"save_topScore\":25,\"save_isAudio\":true,\"save_isShake\":true,"
			+ "\"save_selectCapNum\":1,\"save_capLockList\":[false,true,true,true,true,true,true,true,true,true],\"save_day\":0,\"save_capGetCount\":0}");
		Start("MainScene");
		Assert.Contains(Text("nameText"), AllManager.enemyNameArray);
		Assert.Equal("25", Text("topScoreLabel"));
		// The OK label must hold the expected text for the language, and the logo must be the
		// first sprite in changeSprArr.
		Assert.Equal("确定", StartPanel._instance.okText.text);
		Assert.Same(StartPanel._instance.changeSprArr[0], StartPanel._instance.logo.sprite);
		Assert.True(Shown("startAddPeo"));
	}

	[Fact]
	public void C1_AdStrategy0HidesThePaidPanelsAndUnlocksEverything()
	{
		Start("MainScene", 0);
		// Strategy 0 hides both paid panels and leaves no locked entry in capLockList.
		Assert.False(Shown("startAddPeo"));
		Assert.False(Shown("stimulateUIs"));
		Assert.DoesNotContain(true, AllManager.capLockList);
	}

	[Fact]
	public void C2_ColourChoice_LockIconAndPreview_UnlockByVideoAfterARound()
	{
		Start("MainScene");
		// Entry 1 is locked: its material is previewed on the player's second child, while
		// playerMaterial keeps entry 0.
		Press("right");
		Assert.True(Shown("lockimg"));
		Assert.Same(StartPanel._instance.skinMaterialArr[1], Player.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material);
		Assert.Same(StartPanel._instance.skinMaterialArr[0], Player.playerMaterial);
		// Before any round has been played, the unlock is refused with a hint and no video is
		// asked for.
		Press("unLockSkin");
		Assert.Equal("完成一局游戏后才能领取！", Hint());
		Assert.Equal(0, Calls("ShowInsertGG1"));

		// Left returns to entry 0 so the round can start, and Escape with okBtn ends it. Unlocking
		// entry 1 then asks once for a video with argument 5 and saves the unlock, the chosen
		// index and the day's count.
		Press("left");
		Press("startBtn");
		Controls.Key(KeyCode.Escape);
		Press("okBtn");
		Press("right");
		Press("unLockSkin");
		Wait(0.05f);
		Assert.Equal(1, Calls("ShowInsertGG1 5"));
		Assert.False(Shown("lockimg"));
		Assert.False(AllManager.capLockList[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("SkinMaterIndex"));
		Assert.Contains("\"save_capGetCount\":1", SaveFile);
	}

	[Fact]
	public void C2_HatChoiceRunsOverEveryEntry()
	{
		Start("MainScene");
		Press("capToggle");
		// Hats wrap around their ten entries: three steps left from entry 0 land on entry 7, which
		// is locked.
		for (int i = 0; i < 3; i++) Press("left");
		Assert.True(Shown("lockimg"));
		Assert.Equal(7, GoManager._instance.unlockingCapNum);
	}

	[Fact]
	public void C2_TwoUnlocksADay()
	{
		Start("MainScene");
		// Each pass finishes a round and then tries one step further right. The first two unlocks
		// go through and the third hits the daily limit, which gives two videos and a count of 2.
		for (int round = 1; round <= 3; round++)
		{
			Press("startBtn");
			Controls.Key(KeyCode.Escape);
			Press("okBtn");
			for (int i = 0; i < round; i++) Press("right");
			Press("unLockSkin");
			Wait(0.05f);
		}
		Assert.Equal("今日领取次数已上限，明天再来吧！", Hint());
		Assert.Equal(2, Calls("ShowInsertGG1"));
		Assert.Equal(2, AllManager.capGetCount);
	}

	[Fact]
	public void C3_SoundAndVibrationTogglesAreSavedInTheJsonSave()
	{
		Start("MainScene");
		int ads = Calls("ShowAdsGG");
		Press("settingBtn");
		Wait(0.05f);
		Assert.Equal(ads + 1, Calls("ShowAdsGG"));
		// The first Shake press turns vibration off, and the audio toggle stops the music; each
		// change is written to the save at once. The second Shake press turns vibration back on,
		// which shows as the "[device] vibrate" line that the Handheld stub logs.
		Press("ShakeToggle");
		Assert.Contains("\"save_isShake\":false", SaveFile);
		Press("audioToggle");
		Assert.False(AudioManager._instance.audioSource.isPlaying);
		Assert.Contains("\"save_isAudio\":false", SaveFile);
		Press("ShakeToggle");
		Assert.True(Printed("[device] vibrate"));
		Press("closeBtn");
		Assert.False(Shown("settingPanel"));
	}

	[Fact]
	public void C4_LockedChoiceIsRefused_ElseTheTimerOpponentsAndWalking()
	{
		Start("MainScene");
		// With locked entry 1 chosen, startBtn is refused and the start panel stays up.
		Press("right");
		Press("startBtn");
		Assert.Equal("该道具还未解锁！", Hint());
		Assert.True(Shown("StartPanel"));

		Press("left");
		Press("startBtn");
		Assert.All(Enemies(), e => Assert.True(e.gameObject.activeSelf));
		Assert.True(Shown("joystick"));
		Wait(1.05f);
		// The two-minute clock is spread over three labels, for minutes, tens of seconds and
		// single seconds, so after 1.05 s it reads 1:59.
		Assert.Equal("1:59", Text("timeMinute_Text") + ":" + Text("timeSScond_Text") + Text("timeSecond_Text"));
		Vector3 before = Player.transform.position;
		Controls.Drag(300, 0, 1);
		Assert.True(Player.transform.position.x - before.x > 4);
	}

	[Fact]
	public void C5_WavesGatheringRankingAndTheCamera()
	{
		StartRound();
		Wait(12.1f);
		// This counts the free pedestrians plus every crowd under Followers. After 12.1 s there
		// must be at least four people for each mayPointList entry, and the opponents must have
		// gathered some.
		int people = Pedestrians.childCount + Find("Followers").transform.Cast<Transform>().Sum(s => s.childCount);
		Assert.True(people >= 4 * GoManager._instance.mayPointList.Count);
		Assert.True(Enemies().Sum(e => e.takeCount) > 0);

		int before = Player.takeCount;
		Bring(10);
		Wait(0.05f);
		// The ten people brought add exactly 10. The count must show on the player's label, in
		// playerChlidGo's child count and on the ranking's own row.
		Assert.Equal(before + 10, Player.takeCount);
		Assert.Equal(Player.takeCount.ToString(), Player.takeCountLabel.text);
		Assert.Equal(Player.takeCount, GoManager._instance.playerChlidGo.childCount);
		Assert.Equal(Player.takeCount.ToString(), Find("RankPanel").transform.Find("this/rankCount").GetComponent<Text>().text);
		Assert.True(Calls("DeviceShake") >= 10);
		Assert.True(Shown("InfectMusic(Clone)"));
		Wait(0.05f);
		// The camera point rises a tenth of the count above the player, checked to three decimals:
		// 20 people put it 2 units up.
		Assert.Equal(Player.takeCount / 10, Find("cameraPoint").transform.position.y - Player.transform.position.y, 3);
	}

	[Fact]
	public void C5_EachCrowdWalksStraightToItsLeader()
	{
		Start("MainScene");
		Transform enemy = Enemies().First().transform;
		Transform enemyStore = enemy.GetComponent<EnemyAI_Control>().childsStore;
		// A crowd store moved 20 units from its leader must be back within 15 units after one
		// second. This is checked first for an opponent before the round, then for the player's
		// store after it gathers 3 people.
		enemyStore.position = enemy.position + new Vector3(-20, 0, 0);
		Wait(1);
		Assert.True(Vector3.Distance(enemyStore.position, enemy.position) < 15);

		Press("startBtn");
		Bring(3);
		Wait(0.05f);
		Transform store = GoManager._instance.playerChlidGo;
		store.position = Player.transform.position + new Vector3(-20, 0, 0);
		Wait(1);
		Assert.True(Vector3.Distance(store.position, Player.transform.position) < 15);
	}

	[Fact]
	public void C5_TheLargerLeaderTakesTheSmallerOnesCrowdAndCount()
	{
		EnemyAI_Control enemy = Meet(3, 2);
		Assert.Equal(5, Player.takeCount);
		Assert.False(enemy.isEnemyBeing);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.True(Player.isPlayerBeing);
	}

	[Fact]
	public void C5_TheRankingIsSortedByCount()
	{
		Start("MainScene");
		List<EnemyAI_Control> enemies = Enemies();
		// With nine opponents at 0, 3, … 24 and the player at 10, the player comes after 24, 21,
		// 18, 15 and 12. That is index 5 in playerList and rank 6, with the second row naming the
		// opponent at 21.
		for (int i = 0; i < enemies.Count; i++) enemies[i].takeCount = i * 3;
		Player.takeCount = 10;
		GoManager._instance.TakeCountSort();
		List<Transform> list = GoManager._instance.playerList;
		Assert.Equal(enemies[8].transform, list[0]);
		Assert.Equal(Player.transform, list[5]);
		Transform rank = Find("RankPanel").transform;
		Assert.Equal("24", rank.Find("1/rankCount").GetComponent<Text>().text);
		Assert.Equal(enemies[7].enemyName, rank.Find("2/name").GetComponent<Text>().text);
		Assert.Equal("6", rank.Find("this/ranking").GetComponent<Text>().text);
	}

	[Fact]
	public void C6_TimeOutShowsTheFinalRankingSavesTheTopScoreAndPlaysTheWinMusic()
	{
		Start("MainScene");
		// Paying first lets AdButton add 10 people, and the player is moved away from the
		// opponents. The end screen is not up at 119 s but is by 121.2 s.
		UnityPlayerActivity.PayForTest(true);
		Press("AdButton");
		Press("startBtn");
		Player.transform.position = new Vector3(300, 0, 300);
		Wait(119);
		Assert.False(Shown("gameOverPanel"));
		Wait(2.2f);
		Assert.True(UIManager._instance.isTimeOut);
		Assert.True(Shown("gameOverPanel"));
		Assert.False(Shown("playingPanel"));
		Transform items = Find("items").transform;
		string Row(int i, string text) => items.GetChild(i).GetChild(0).Find(text).GetComponent<Text>().text;
		// The final counts must run in descending order, one row must carry the player's name, and
		// 10 must be saved as the top score.
		int[] counts = Enumerable.Range(0, 10).Select(i => int.Parse(Row(i, "takeCount"))).ToArray();
		Assert.Equal(counts.OrderByDescending(c => c), counts);
		Assert.Contains(AllManager.playerName, Enumerable.Range(0, 10).Select(i => Row(i, "name")));
		Assert.Contains("\"save_topScore\":10", SaveFile);
		Assert.True(Shown("GameWinMusic(Clone)"));
	}

	[Fact]
	public void C7_ThePlayerEatenSeesTheLoseScreen_ContinueReloads()
	{
		// With no people against an opponent of 4, the player is eaten, and continueBtn reloads
		// the scene with a new GoManager.
		Meet(0, 4);
		Assert.False(Player.isPlayerBeing);
		Assert.False(Player.gameObject.activeSelf);
		Assert.True(Shown("GameBedPanel"));
		GoManager first = GoManager._instance;
		Press("continueBtn");
		Assert.NotSame(first, GoManager._instance);
	}

	[Fact]
	public void C8_TenMorePeopleOnlyWhenPaid_AppliedAgainOnReload()
	{
		Start("MainScene");
		// Unpaid, AdButton only asks once for payment with these arguments; after paying, the 10
		// people arrive and the button hides. Leaving through Escape and deliverMode reloads
		// MainScene within 0.2 s, and the paid 10 are applied again.
		Press("AdButton");
		Assert.Equal(1, Calls("GetPayTypeNum 2 6 开局增加10人"));
		Assert.Equal(0, Player.takeCount);
		UnityPlayerActivity.PayForTest(true);
		Press("AdButton");
		Wait(0.05f);
		Assert.Equal("10", Player.takeCountLabel.text);
		Assert.False(Shown("AdButton"));
		Controls.Key(KeyCode.Escape);
		Press("deliverMode");
		Wait(0.2f);
		Assert.Equal("MainScene", Engine.activeScene);
		Assert.Equal(10, Player.takeCount);
	}

	[Fact]
	public void C9_BackKeyOpensTheEscapePanel_OkReloads_WithAPanelUpGoesToTheMenu()
	{
		StartRound();
		// Escape opens the panel, cancelBtn closes it, and Escape with okBtn reloads. After the
		// next start, a second Escape while the panel is up leaves for play1, as does returnBtn on
		// the start screen.
		Controls.Key(KeyCode.Escape);
		Press("cancelBtn");
		Assert.False(Shown("escPanel"));
		Controls.Key(KeyCode.Escape);
		GoManager first = GoManager._instance;
		Press("okBtn");
		Assert.NotSame(first, GoManager._instance);
		Press("startBtn");
		Controls.Key(KeyCode.Escape);
		Controls.Key(KeyCode.Escape);
		Assert.Equal("play1", Engine.activeScene);
		Start("MainScene");
		Press("returnBtn");
		Assert.Equal("play1", Engine.activeScene);
	}

	[Fact]
	public void C10_TheSaveIsLoadedOnTheNextStart()
	{
		Start("MainScene");
		Press("settingBtn");
		Press("audioToggle");
		// Audio is switched off through the settings, which saves it. The statics are then
		// overwritten, so the second Start can only get them back from the save. The day is stored
		// as whole days since DateTime.MinValue.
		AllManager.isAudio = true;
		AllManager.topScore = 0;
		AllManager.capLockList = null;
		Start("MainScene");
		Assert.False(AllManager.isAudio);
		Assert.Equal(10, AllManager.capLockList.Count);
		Assert.Equal((DateTime.Today - DateTime.MinValue).Days, AllManager.day);
	}

	[Fact]
	public void C10_ANewDayResetsTheDailyUnlockCount()
	{
		// This save is dated yesterday, with two unlocks taken. Loading resets the count to 0,
		// keeps the top score and writes today's day number.
		int today = (DateTime.Today - DateTime.MinValue).Days;
		File.WriteAllText(Path.Combine(data, "Json.json"), "{\"save_playerName\":\"x\",\"save_topScore\":3,\"save_isAudio\":true,\"save_isShake\":true,"
			+ "\"save_selectCapNum\":1,\"save_capLockList\":[false,true,true,true,true,true,true,true,true,true],\"save_day\":" + (today - 1) + ",\"save_capGetCount\":2}");
		Start("MainScene");
		Assert.Equal(0, AllManager.capGetCount);
		Assert.Equal(3, AllManager.topScore);
		Assert.Contains("\"save_day\":" + today + ",", SaveFile);
	}

	[Fact]
	public void O2_OffScreenPeopleStopAnimating()
	{
		Start("MainScene");
		Transform pedestrian = Pedestrians.GetChild(0);
		// Visibility messages go to the pedestrian's first child, and they switch the Animator on
		// the pedestrian itself off and back on.
		pedestrian.GetChild(0).gameObject.SendMessage("OnBecameInvisible");
		Assert.False(pedestrian.GetComponent<Animator>().enabled);
		pedestrian.GetChild(0).gameObject.SendMessage("OnBecameVisible");
		Assert.True(pedestrian.GetComponent<Animator>().enabled);
	}
}
