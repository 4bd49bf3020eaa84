/*
 * Holds shared settings and SDK-facing callbacks: the vibration switch, names, skin unlock
 * strings, an ad interval timer and the language. Awake registers the static instance and reads
 * the language and saved texture unlock string. Start loads other saved values, finds the main
 * panel under Canvas, requests an ad after 0.5 s, starts a per-second counter and reapplies a
 * claimed capture bonus. The string-taking callbacks ignore their argument and change saved state
 * and UI. Every frame, it checks the Escape key to show or hide the return panel.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SDKManager : MonoBehaviour
{
	public static SDKManager _instance;
	[HideInInspector]
	public int isShake = 1;//震动开关
	[HideInInspector]
	public string playerName = "游客";
	[HideInInspector]
	public string skinUnLockStr= "j123456789ABC";//皮肤解锁标识符，方便解锁皮肤后状态保存
	/// <summary>
	/// Each character stands for one skin, and 'j' marks it unlocked. unLockSkinCall writes 'j',
	/// and ResultPanel offers the first non-'j' position.
	/// </summary>
	[HideInInspector]
	public string textureUnLockStr = "j123456789AB";//皮肤解锁标识符，方便解锁皮肤后状态保存
	/// <summary>
	/// IsShowAd returns true once timerNum, which grows by 1 each second, reaches this value.
	/// </summary>
	[HideInInspector]
	public int adInterval = 60;//广告展示间隔
	[HideInInspector]
	public string[] enemyNameArray = new string[] {"-----","大王叫我来挤挤","挤挤更健康","拥挤大神多多","华丽的挤爆","低调", "一挤有你", "最爱贝闲哥", "卡布奇诺", "小布丁", "奈落", "牛奶不加糖", "小学生朵朵", "打个的", "米开朗基罗", "舒服死了", "碰碰我最多", "五颜六色", "可爱的色块", "强力传染源", "额外传递", "金坷垃", "完美走位", "草莓小姐姐", "活色生香", "糊涂蛋蛋", "C位出道", "人多多", "九儿九歌", "来加入呀", "碰碰你我他", "噜啦噜啦也", "每天带队撸", "跑起来", "心病游戏医", "戒不掉的倔强", "花开若相惜", "若水依蓝", "只剰沉默", "苦妄", "喜爱纠缠", "桃酥萝莉", "娇女薄笑", "余厌", "苹果你爱泡泡", "撩心不撩汉", "抱猫软卧", "奶气", "樱桃奶球", "魔法唧唧", "酸甜透明夹心", "月亮邮递员", "桃扇骨", "吃兔兔", "萤火眠眠", "可爱对对碰", "深海少女心", "自由天空", "我要爆炸啦", "时光深巷少女", "叫我冷场王", "佩奇与恐龙", "花开花落", "至屎方休", "一库一库", "哈里波特大", "取名字真难", "菊花朵朵开", "麦女孩的小火柴", "裤裆响叮当", "三岁就会撩汉", "别碰我心", "顽皮别赛脸", "无名氏", "安好", "短命", "久伴你", "适可而止", "如眉如唇", "执伞人", "十八闲客", "余生无你", "再见如陌", "很理智", "老人与海", "愤怒的少年", "花季", "雨水冰花", "全服最叼", "我怕帅哭你", "沙漠骆驼", "而沃尔", "Happy", "GTA100", "123ABc", "elephant", "KOYOU", "IamOne", "最强挤爆","钞票太多怎么办","拥挤王","王者挤挤","小挤达人","带队呼呼呼~","带头大哥","风雨雷电","扮猪吃老虎","专挑多的挤","城市鸿门宴","吞噬大餐","同化博士","护输宝ADC","nihao","KeyKey!!","Ok","eye","StartGame","传染源","横行天下","今天我人多","多色人","古惑籽","横扫街市","吞并九州","专吃小姐姐","来吧小哥哥","万人迷姐姐","超厉害小姐姐","李逍遥","天天想你","点对点",".....","007","1997","天天吃泡馍","天狗吃日","`-`","守护大中华","我们一起学猫叫","喵喵喵","英雄本色","隔壁老王","李白收割","小鲁班七号","跑步达人","寻路者","我只是个孩子","暴力犁头","站住，别跑","追你九条街","以德服人","正己化人","冥王","九星斗圣","神符师","永夜","凤凰于飞","江江66","追我是魔鬼","睚眦必报者","虽远必诛","影","白","甜心守护者","张无忌","莱格","杰克森","我是你赵哥","广场舞张大妈","夫子","排山倒海","有来无回","拜托2019","永远2018","新月","愚公移山","强者自强","街头围堵","众志成城","在你家楼下","出头鸟","我是大哥","隔壁村大佬","翠花女神","翠花","花无缺" };
	public string[] enemyNameArrayEnglish = new string[] { "Fiee", "Abstract", "Slow", "kimi", "Soledad", "music", "Disheartened", "Poison", "Sweethess", "Believesinkinto", "EnticE", "cindy", "Ineverleft", "Asunygirl", "Honoria", "Hypoxia", "Dimples", "charming", "wave", "Sakura", "Rainbow", "Lovingd", "Withoutyou", "Gentleman", "Trauma", "Theheartoflove", "Breath", "╃Ｗait╃", "Faker", "Myhappinessisyou", "Theone", "Land‖", "Swilder", "Beloved", "Manipula", "Struggle", "Artfemale", "False", "Blame",  "Manipula", "Drama-°", "Queen", "gentle", "Hesrd", "Healer", "evilangel", "Wildfemale", "Ranph", "Bo", "Loser", "Unique", "Rebirth", "Punma", "Dirtyoldman", "Octobse", "Puppet", "Raging", "Wedding-likeending", "Songji", "Provence", "Promise", "Later", "Wild", "Romantic", "Dilemma", "Autism", "Supergod", "Ninety丶", "Mogul", "Pebbles", "Stranger", "Dear°x", "Galaxy", "Naughty", "Obsession", "Sven", "Single", "Monstar", "Traveler", "Dear°", "Stagger゜", "Burial", "゛Need", "Agoni", "RedLips", "Ｅmpress", "DarkSky", "Morbid", "SorBeiLaiSuoKe", "Ｒemember", "karry", "Dark", "lackoflove", "perpetual", "Minusone", "Mole", "Miyoori", "Just", "Crystal", "NeverIforgetyou", "shallow", "Liar", "TRAP", "Deprecating", "anesthesia", "Aminor", "Leaveme",  "spiritangel", "Low-key", "Liar", "wirepuller", "Naive", "dangereux#", "Oxygen", "°dsTiny", "Justify", "autism", "sweet", "woman╯", "Lifetime", "Garbage", "Silence", "Super_man", "smile", "Si。feint", "Review", "Dreamtraveler", "Akoasm", "Estrus", "Forgotten", "Summer", "myself", "MySunshine", "Behind", "Don'tloveyou", "SoYang", "Struggle", "Memory", "Akoasm", "Roselife", "Liaoguest", "Lose丶recall", "cowardly", "ronin", "Nemesis", "forever", "Unicorn", "style", "fadedlov", "Perfunctory", "Man丶",  "cheeks",  "trouble", "Mogul", "Fairy", "WeAreOne°",  "Yoke",  "Pattern",  "Ｅasy。",  "Style〃",  "Goddess",  "Estrus",  "lackoflove",  "HRosa丶Star",  "Floatingdream",  "Abby",  "Forever",  "bigotry","authorty","Camouflage","、Destiny","Elaborate","Don'tbefun","elaborate","myRabbit",  "memories",  "man", "NationaldeerMrs","simplelove","Finish","Goddess","Forever","naive","RingMyBell","December","Winner"};
	
	Transform canvas;
	GameObject startButton;
	MainPanel mainPanel;
	[HideInInspector]
	public int skinLockNum;
	[HideInInspector]
	public bool isShowAd;
	[HideInInspector]
	public int timerNum;
	ResultPanel resultPanel;
	public int languageType;
	public bool isDie;
	void Awake()
	{
		_instance = this;
		languageType = PlayerPrefs.GetInt("LanguageTypeSave");
		// This is read in Awake so other scripts' Start methods in the same scene load, such as
		// ResultPanel's skin check, see the saved string; Start reads it again.
		if (PlayerPrefs.HasKey("textureUnLockStr")) textureUnLockStr = PlayerPrefs.GetString("textureUnLockStr");//皮肤解锁状态修改
	}
	void Start()
	{
		if (PlayerPrefs.HasKey("isShake")) isShake = PlayerPrefs.GetInt("isShake");
		if (PlayerPrefs.HasKey("skinUnLockStr")) skinUnLockStr = PlayerPrefs.GetString("skinUnLockStr");
		if (PlayerPrefs.HasKey("textureUnLockStr")) textureUnLockStr = PlayerPrefs.GetString("textureUnLockStr");//皮肤解锁状态修改
		canvas = GameObject.Find("Canvas").transform;
		mainPanel = canvas.Find("mainPanel").GetComponent<MainPanel>();
		startButton = mainPanel.startButton;
		resultPanel = mainPanel.resultPanel;
		// Ad runs 0.5 s later and asks Manager for an ad unless ggType is 1.
		Invoke("Ad",0.5f);
		StartAdTimer();//计时器
		// An AddLevelTime of 1 means the capture bonus was claimed, so it is reapplied on each
		// load. A missing key is created as 0.
		if (PlayerPrefs.HasKey("AddLevelTime"))
		{
			if (PlayerPrefs.GetInt("AddLevelTime") != 0)
			{
				AddLevelCall("");//判断玩家是否已经领取过免费增加捕获概率的事件
			}
		}
		else
		{
			PlayerPrefs.SetInt("AddLevelTime",0);
		}
	}
	void Update()
	{
		AndroidReturnButtonClick();
	}
	//展示广告赛选事件
	void Ad() 
	{
		if (Manager._instance.ggType != 1)
		{
			Manager._instance.getGG();
		}
	}
	//播放广告更新广告计时器事件
	public void SetIsShowAd()
	{
		timerNum++;
	}
	//广告计时启动
	public void StartAdTimer()
	{
		// SetIsShowAd first runs after 1 s and then every 1 s, so timerNum counts seconds since
		// start or since the last ResetAdShowTimerCall. With adInterval 60, IsShowAd turns true 60
		// s after a reset.
		InvokeRepeating("SetIsShowAd", 1, 1);
	}
	//广告回调事件
	public bool IsShowAd()
	{
		return timerNum >= adInterval;
	}
	public void ResetAdShowTimerCall(string str)
	{
		timerNum = 0;
	}
	//安卓键盘返回按键事件监听
	public void AndroidReturnButtonClick()
	{
		// The canvas, main panel, start button and result panel are looked up again every frame,
		// so they refer to the current scene's objects.
		canvas = GameObject.Find("Canvas").transform;
		mainPanel = canvas.Find("mainPanel").GetComponent<MainPanel>();
		startButton = mainPanel.startButton;
		resultPanel = mainPanel.resultPanel;
		// Escape acts only while the start button is hidden. It toggles an existing ReturnPanel
		// or, the first time, creates one from the Resources prefab "UI/ReturnPanel". The prefab's
		// name is copied so the lookup by name finds it next time.
		if (Input.GetKeyDown(KeyCode.Escape) && !startButton.gameObject.activeInHierarchy)
		{
			if (canvas.Find("ReturnPanel") != null)
			{
				if (canvas.Find("ReturnPanel").gameObject.activeInHierarchy)
				{
					canvas.Find("ReturnPanel").gameObject.SetActive(false);
				}
				else
				{
					canvas.Find("ReturnPanel").gameObject.SetActive(true);
				}
			}
			else
			{
				GameObject prefab = Resources.Load("UI/ReturnPanel") as GameObject;
				GameObject returnPanel = Instantiate(prefab, canvas);
				returnPanel.name = prefab.name;
			}
		}
	}

	//增加捕获概率界面接口方法
	public void AddLevelCall(string str)
	{
		
		// Sets hitProbability to 11 and saves AddLevelTime as 1 so Start repeats this on later
		// loads. It then hides the reward button and shows a hint in the saved language.
		Manager._instance.playerCs.hitProbability = 11;
		PlayerPrefs.SetInt("AddLevelTime",1);
		UIControler.instence.jlAddLvButton.SetActive(false);
		if (languageType == 0)
		{
			ShowHint("捕捉能力已增强");//普通提示界面
		}
		else
		{
			ShowHint("Capture capability has been enhanced");
		}
		print("增加捕捉概率领取成功");
	}
	//信息提示接口方法
	public void ShowHint(string text)
	{
		// A child named "hint" under the canvas blocks new hints. Each hint gets the prefab's name
		// so this check finds it, is reset to the canvas origin at unit scale, and is destroyed
		// after 3 s.
		if (canvas.transform.Find("hint") != null) return;
		GameObject prefab = Resources.Load("hint") as GameObject;
		GameObject hint = Instantiate(prefab);
		hint.name = prefab.name;
		hint.transform.GetChild(0).GetComponent<Text>().text = text;
		hint.transform.SetParent(canvas);
		hint.transform.localPosition = Vector3.zero;
		hint.transform.localScale = Vector3.one;
		Destroy(hint, 3);
	}

	public void unLockSkinCall(string str)
	{
		//本地存储皮肤解锁相关代码
		textureUnLockStr = textureUnLockStr.Replace(textureUnLockStr[skinLockNum], 'j');
		PlayerPrefs.SetString("textureUnLockStr", textureUnLockStr);
		resultPanel.jlPanel.SetActive(false);
		print(textureUnLockStr + "号皮肤解锁成功");
		// The "play" scene loads 3 s after the new string is saved.
		Invoke("DelayReturnStart", 3);
	}
	void DelayReturnStart()
	{
		SceneManager.LoadScene("play");//掉主页面方法
	}

	public void Shake()
	{
		// Vibrates only when isShake is 1, a value read from the isShake preference in Start.
		if (isShake == 1)
		{
			Handheld.Vibrate();
		}
	}
}
