/*
 * Holds the game's saved state as public fields: player name, top score, audio and shake switches,
 * and cap data.
 */
using System.Collections.Generic;

/// <summary>
/// 存档数据（GoManager 保存为 Json.json）
/// </summary>
public class Save
{
	public string save_playerName;
	public int save_topScore;
	public bool save_isAudio;
	public bool save_isShake;
	public int save_selectCapNum;
	public List<bool> save_capLockList;
	public int save_day;
	public int save_capGetCount;
}
