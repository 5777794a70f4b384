/*
 * Test fixtures for a battle screen: a stage with a list of heroes, each with health, cooldown
 * flags and a list of skills.
 */
using System.Collections.Generic;

  /// <summary>
  /// 英雄部分测试数据
  /// </summary>
public class HeroTestInfo 
{
  public int sn;
  public int heroRank;
  public int heroStar;
  public int heroLevel;
  public int heroExp;
  public int heroLimitExp;
  /// <summary>
  /// Health starts full at 100 of 100 unless set.
  /// </summary>
  public int heroHp = 100;
  public int heroLimitHp = 100;
  public string heroHeadIcon;
  public bool isDefaltActive;
  public bool isCDTime;
  public float cdCostTime=5;
  public List<SkillTestInfo> skillList;

  /// <summary>
  /// Reads and writes isCDTime directly, adding no logic of its own.
  /// </summary>
  public bool IsCDTime{
			get{
				return isCDTime;
			}set{
				isCDTime = value;
			}
		}
}
/// <summary>
/// 技能测试数据
/// </summary>
public class SkillTestInfo 
{
  public int skillId;
  public string skillIconName;
  public bool isOpen;
}
/// <summary>
/// 战斗全部数据
/// </summary>
public class BattleTestVO  
{
  public int stageId;
  public string chapterName;
  public List<HeroTestInfo> heroList;
}
