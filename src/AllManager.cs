/*
 * Holds game-wide settings and content as static fields that any script reads or writes directly,
 * with no instance needed. It has a ten-colour palette, opponent display-name pools in Chinese and
 * English, and player state: sound and vibration toggles, the selected cap, cap unlock flags,
 * player name, top score, the day and the daily cap count. Static initializers run once, on first
 * access to the class. Values live only in memory for the current process, and nothing here saves
 * or loads them. Other scripts branch on these fields; for example, AudioManager checks isAudio
 * before it plays each sound.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 全局变量管理
/// </summary>
public static class AllManager
{
	/// <summary>
	/// Unity's Color takes channels in the 0..1 range, so each channel is written as a 0–255 value
	/// divided by 255. For example, orange's green channel is 163f / 255f ≈ 0.639. The bare integer
	/// 0 literals convert to 0f. Alpha is left at the constructor default of 1. Valid indices are 0
	/// to 9, and because the array is public and mutable, any script can replace entries.
	/// </summary>
	public static Color[] colorArr =
	{
		new Color(255f / 255f, 33f / 255f, 0f),        //红色
		new Color(255f / 255f, 163f / 255f, 0),        //橙色
		new Color(255f / 255f, 248f / 255f, 0),        //黄色
		new Color(73f / 255f, 255f / 255f, 0),         //绿色
		new Color(0, 123f / 255f, 33f / 255f),         //深绿
		new Color(0, 255f / 255f, 238f / 255f),        //青色
		new Color(0, 175f / 255f, 255f / 255f),        //浅蓝
		new Color(46f / 255f, 90f / 255f, 215f / 255f),//蓝色
		new Color(148f / 255f, 0f, 255f / 255f),       //紫色
		new Color(255f / 255f, 0, 232f / 255f),        //粉色
	};

	/// <summary>
	/// Starts at 0 on every launch because, like every field here, it is an in-memory static that
	/// this class never persists.
	/// </summary>
	public static int adNum = 0; //播放广告标记
	/// <summary>
	/// Pool of Chinese display names for opponents. Entry 0 is a row of dashes rather than a name.
	/// The length is whatever the initializer lists, so callers should bound indices by Length
	/// instead of a fixed count.
	/// </summary>
	public static string[] enemyNameArray =
    {
        "-----", "大王叫我来挤挤", "挤挤更健康", "拥挤大神多多", "华丽的挤爆", "低调","一挤有你", "最爱贝闲哥","卡布奇诺", "小布丁", "奈落", "牛奶不加糖", "小学生朵朵", "打个的","米开朗基罗",
		"舒服死了", "碰碰我最多", "五颜六色", "可爱的色块", "强力传染源", "额外传递","金坷垃", "完美走位", "草莓小姐姐", "活色生香", "糊涂蛋蛋", "C位出道","人多多",
		"九儿九歌", "来加入呀","碰碰你我他","噜啦噜啦也","每天带队撸","跑起来","心病游戏医","戒不掉的倔强","花开若相惜","若水依蓝","只剰沉默","苦妄","喜爱纠缠",
		"桃酥萝莉","娇女薄笑","余厌","苹果你爱泡泡","撩心不撩汉","抱猫软卧","奶气","樱桃奶球","魔法唧唧","酸甜透明夹心","月亮邮递员","桃扇骨","吃兔兔",
		"萤火眠眠","可爱对对碰","深海少女心","自由天空","我要爆炸啦","时光深巷少女","叫我冷场王","佩奇与恐龙","花开花落","至屎方休","一库一库","哈里波特大",
		"取名字真难","菊花朵朵开","麦女孩的小火柴","裤裆响叮当","三岁就会撩汉","别碰我心","顽皮别赛脸","无名氏","安好","短命","久伴你","适可而止","如眉如唇",
		"执伞人","十八闲客","余生无你","再见如陌","很理智","老人与海","愤怒的少年","花季","雨水冰花","全服最叼","我怕帅哭你","沙漠骆驼","而沃尔","Happy",
		"GTA100","123ABc","elephant","KOYOU","IamOne","最强挤爆","钞票太多怎么办","拥挤王","王者挤挤","小挤达人","带队呼呼呼~","带头大哥","风雨雷电","扮猪吃老虎",
		"专挑多的挤","城市鸿门宴","吞噬大餐","同化博士","护输宝ADC","nihao","KeyKey!!","Ok","eye","StartGame","传染源","横行天下","今天我人多",
		"多色人","古惑籽","横扫街市","吞并九州","专吃小姐姐","来吧小哥哥","万人迷姐姐","超厉害小姐姐", "李逍遥","天天想你","点对点",".....","007","1997",
		"天天吃泡馍", "天狗吃日", "`-`", "守护大中华","我们一起学猫叫","喵喵喵","英雄本色","隔壁老王","李白收割","小鲁班七号","跑步达人","寻路者","我只是个孩子",
		"暴力犁头","站住，别跑","追你九条街","以德服人","正己化人","冥王","九星斗圣","神符师","永夜","凤凰于飞","江江66","追我是魔鬼","睚眦必报者","虽远必诛","影",
		"白", "甜心守护者", "张无忌","莱格","杰克森", "我是你赵哥","广场舞张大妈","夫子","排山倒海","有来无回","拜托2019","永远2018","新月","愚公移山",
		"强者自强", "街头围堵", "众志成城", "在你家楼下","出头鸟", "我是大哥", "隔壁村大佬", "翠花女神","翠花", "花无缺"
	};


	/// <summary>
	/// English name pool, separate from the Chinese one. Entries are not unique: "Manipula",
	/// "Liar", "Struggle", "Akoasm", "Estrus", "Goddess", "Mogul" and "lackoflove" each appear
	/// twice, and "Forever" three times. Drawing several names from it can therefore repeat one.
	/// Some entries contain full-width or decorative characters, so the font used must cover them.
	/// </summary>
	public static string[] enemyNameArrayEnglish =
	{
		"Fiee",
		"Abstract",
		"Slow",
		"kimi",
		"Soledad",
		"music",
		"Disheartened",
		"Poison",
		"Sweethess",
		"Believesinkinto",
		"EnticE",
		"cindy",
		"Ineverleft",
		"Asunygirl",
		"Honoria",
		"Hypoxia",
		"Dimples",
		"charming",
		"wave",
		"Sakura",
		"Rainbow",
		"Lovingd",
		"Withoutyou",
		"Gentleman",
		"Trauma",
		"Theheartoflove",
		"Breath",
		"╃Ｗait╃",
		"Faker",
		"Myhappinessisyou",
		"Theone",
		"Land‖",
		"Swilder",
		"Beloved",
		"Manipula",
		"Struggle",
		"Artfemale",
		"False",
		"Blame",
		"Manipula",
		"Drama-°",
		"Queen",
		"gentle",
		"Hesrd",
		"Healer",
		"evilangel",
		"Wildfemale",
		"Ranph",
		"Bo",
		"Loser",
		"Unique",
		"Rebirth",
		"Punma",
		"Dirtyoldman",
		"Octobse",
		"Puppet",
		"Raging",
		"Wedding-likeending",
		"Songji",
		"Provence",
		"Promise",
		"Later",
		"Wild",
		"Romantic",
		"Dilemma",
		"Autism",
		"Supergod",
		"Ninety丶",
		"Mogul",
		"Pebbles",
		"Stranger",
		"Dear°x",
		"Galaxy",
		"Naughty",
		"Obsession",
		"Sven",
		"Single",
		"Monstar",
		"Traveler",
		"Dear°",
		"Stagger゜",
		"Burial",
		"゛Need",
		"Agoni",
		"RedLips",
		"Ｅmpress",
		"DarkSky",
		"Morbid",
		"SorBeiLaiSuoKe",
		"Ｒemember",
		"karry",
		"Dark",
		"lackoflove",
		"perpetual",
		"Minusone",
		"Mole",
		"Miyoori",
		"Just",
		"Crystal",
		"NeverIforgetyou",
		"shallow",
		"Liar",
		"TRAP",
		"Deprecating",
		"anesthesia",
		"Aminor",
		"Leaveme",
		"spiritangel",
		"Low-key",
		"Liar",
		"wirepuller",
		"Naive",
		"dangereux#",
		"Oxygen",
		"°dsTiny",
		"Justify",
		"autism",
		"sweet",
		"woman╯",
		"Lifetime",
		"Garbage",
		"Silence",
		"Super_man",
		"smile",
		"Si。feint",
		"Review",
		"Dreamtraveler",
		"Akoasm",
		"Estrus",
		"Forgotten",
		"Summer",
		"myself",
		"MySunshine",
		"Behind",
		"Don'tloveyou",
		"SoYang",
		"Struggle",
		"Memory",
		"Akoasm",
		"Roselife",
		"Liaoguest",
		"Lose丶recall",
		"cowardly",
		"ronin",
		"Nemesis",
		"forever",
		"Unicorn",
		"style",
		"fadedlov",
		"Perfunctory",
		"Man丶",
		"cheeks",
		"trouble",
		"Mogul",
		"Fairy",
		"WeAreOne°",
		"Yoke",
		"Pattern",
		"Ｅasy。",
		"Style〃",
		"Goddess",
		"Estrus",
		"lackoflove",
		"HRosa丶Star",
		"Floatingdream",
		"Abby",
		"Forever",
		"bigotry",
		"authorty",
		"Camouflage",
		"、Destiny",
		"Elaborate",
		"Don'tbefun",
		"elaborate",
		"myRabbit",
		"memories",
		"man",
		"NationaldeerMrs",
		"simplelove",
		"Finish",
		"Goddess",
		"Forever",
		"naive",
		"RingMyBell",
		"December",
		"Winner"
	};

	/// <summary>
	/// //商店是否获得强力帽子
	/// </summary>
	public static bool isGetCap = false;

	/// <summary>
	/// 选择帽子的编号0代表无帽子
	/// </summary>
	public static int selectCapNum = 1;

	/// <summary>
	/// 是否开启音效
	/// </summary>
	public static bool isAudio = true;

	/// <summary>
	/// 是否开启震动
	/// </summary>
	public static bool isShake = true;

	/// <summary>
	/// 帽子解锁情况
	/// </summary>
	public static List<bool> capLockList = new List<bool>
	{
		false, 
		true,
		true,
		true,
		true,
		true,
		true,
		true, 
		true,
		true
	}; //帽子解锁情况

	/// <summary>
	/// 玩家姓名
	/// </summary>
	public static string playerName = "游客";

	/// <summary>
	/// 玩家最高分（被感染超过的人数）
	/// </summary>
	public static int topScore = 0;

	/// <summary>
	/// 记录是哪一天
	/// </summary>
	public static int day;

	/// <summary>
	/// 当天摇出强力帽子的次数
	/// </summary>
	public static int capGetCount = 0;
}
