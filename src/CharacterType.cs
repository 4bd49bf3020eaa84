/// <summary>
/// 角色类型：1 玩家，2~10 城市模式的九个对手
/// </summary>
public enum CharacterType
{
	Player = 1,
	Enemy1,
	Enemy2,
	Enemy3,
	Enemy4,
	Enemy5,
	Enemy6,
	Enemy7,
	Enemy8,
	Enemy9
}
