/// <summary>
  /// 带ID的所有模型基类
  /// </summary>
  public class BaseKeyVO : BaseVO
{
	/// <summary>
	/// Numeric key that subclasses of BaseKeyVO inherit alongside whatever BaseVO holds.
	/// </summary>
	public int sn;
}

/// <summary>
/// 战斗完成信息
/// </summary>
public class BattleFinishPlayerInfo
{
	/// <summary>
	/// Every stat except gold comes as an old_/new_ pair, so the change from one battle is new
	/// minus old, e.g. old_level 4 and new_level 5 means one level gained.
	/// </summary>
	public int old_energy;
	public int old_level;
	public int old_upgrade_exp;
	public int old_experience;
	public int gold;
	public int new_energy;
	public int new_level;
	public int new_upgrade_exp;
	public int new_experience;
}
/// <summary>
/// 英雄在战斗完成时的信息
/// </summary>
public class BattleFinishHero1Info
{
	public int sn;
	public int old_level;
	public int old_upgrade_exp;
	public int old_experience;
	public int new_level;
	public int new_upgrade_exp;
	public int new_experience;
}
/// <summary>
/// 战斗完成信息
/// </summary>
public class BattleFinishVO : BaseVO 
{
	public BattleFinishPlayerInfo player;
	public BattleFinishHero1Info[] heros;
	public int completeness_star;
}
