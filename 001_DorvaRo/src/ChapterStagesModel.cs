using System.Collections.Generic;

/// <summary>
/// 简单的怪物信息模型
/// </summary>
public class EnemySimpleInfo
{
	/// <summary>
	/// 敌人类型编号
	/// </summary>
	public int enemyId;
	/// <summary>
	/// 敌人头像路径
	/// </summary>
	public string enemyIcon;
 	/// <summary>
	/// 敌人星级
  /// </summary>
	public int enemyStar;
  /// <summary>
  /// Boss or no boss
  /// </summary>
  public bool isBoss;
}
/// <summary>
/// 简单掉落物品信息列表
/// </summary>
public class DropItemSimpleInfo 
{
	/// <summary>
	/// 掉落物品类型
	/// </summary>
	public int itemType;
	/// <summary>
	/// 掉落物品编号
	/// </summary>
	public int itemId;
	/// <summary>
	/// 掉落物品图标
	/// </summary>
	public string itemIcon;
	/// <summary>
	/// 掉落物品名称
	/// </summary>
	public string itemName;
	/// <summary>
	/// 掉落物品颜色
	/// </summary>
	public int itemColor;
}
/// <summary>
/// 副本信息模型
/// </summary>
public class StageSimpleVO 
{
  /// <summary>
  /// 副本关卡编号
  /// </summary>
  public int stageId;
  /// <summary>
  /// 副本关卡数字
  /// </summary>
  public int stageNumber;
  /// <summary>
  /// 副本关卡名称
  /// </summary>
  public string stageName;
  /// <summary>
  /// 副本关卡当中出现的怪物
  /// </summary>
  public List<EnemySimpleInfo> enemyList;
  /// <summary>
  /// 掉落物品
  /// </summary>
  public List<DropItemSimpleInfo> dropItemList;
  /// <summary>
  /// 能量消耗
  /// </summary>
  public int costEnergy;
  /// <summary>
  /// 完成星数
  /// </summary>
  public int compeleteStarNum;
  /// <summary>
  /// 次数
  /// </summary>
  public int thisDayLimitTimes;
  /// <summary>
  /// 使用的次数
  /// </summary>
  public int thisDayUsedTimes;
  /// <summary>
  /// 是否打过
  /// </summary>
  public bool isPlayed;
  /// <summary>
  /// 是否上锁
  /// </summary>
  public bool isLock;
}
/// <summary>
/// 服务器返回的章节副本列表
/// </summary>
public class ChapterStagesListVO : BaseVO
{
  /// <summary>
  /// Defaults to 1 when the reply leaves sn out.
  /// </summary>
  public int sn =1;
  public ChapterStagesListData data;
}
public class ChapterStagesListData
{
  /// <summary>
  /// The stage list for one chapter, as sent by the server.
  /// </summary>
  public List<StageSimpleVO> stages;
}
