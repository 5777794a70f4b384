/*
 * Hero data comes in two halves: HeroStaticVO holds fixed definitions such as base stats, skill
 * slot ids and resource names, while HeroDynamicVO holds a hero's level, stars, current stats,
 * skill levels, version strings and worn equipment. HeroInfo pairs the two under one sn and
 * derives a map from each skill id in the static half to the version string of the same slot in
 * the dynamic half. The list VOs wrap arrays of either half under BaseVO.
 */
using System;
using System.Collections.Generic;
using Horizon;

/// <summary>
/// Each stat has an _enchant twin; ItemModel's EquipDynamicInfo repeats this stat layout but lacks
/// id, player_id, hero_sn, equip_sn, equip_type, number, position and status.
/// </summary>
public class HeroEquipDynamicInfo
{	
	public int id;
	public int player_id;
	public int hero_sn;
	public int equip_sn;
	public int equip_type;
	public int number;
	public int position;
	public float attack_speed;
	public int life;
	public int life_enchant;
	public int physical_attack;
	public int physical_attack_enchant;
	public int physical_armor;
	public int physical_armor_enchant;
	public int magical_power;
	public int magical_power_enchant;
	public int magical_resistance;
	public int magical_resistance_enchant;
	public int critical_value;
	public int critical_value_enchant;
	public int critical_damage;
	public int critical_damage_enchant;
	public int skill_level;
	public int skill_level_enchant;
	public int enchant_rank;
	public int enchant_point;
	public int status;
}

public class HeroInfo
{
  /// <summary>
  /// Used only to label the error logs below; it is not compared with sData.sn or dData.hero_sn.
  /// </summary>
  public int sn;
  public HeroStaticVO sData;
  public HeroDynamicVO dData;
	/// <summary>
	/// key = skillSn, Value = skill-version
	/// </summary>
	public Dictionary<int, string> SkillDynamicVersionDict 
	{
		// Built anew on every read, so edits to the returned dictionary are lost and repeated
		// reads repeat the work.
		get
		{
			var SkillDynamicVersionDict = new Dictionary<int, string>();
			if (sData != null && dData != null)
			{
				// Check the skill sns are duplicate
				if (!SkillDynamicVersionDict.ContainsKey(sData.skill1_sn) && sData.skill1_sn != 0)
				{
					SkillDynamicVersionDict.Add(sData.skill1_sn, dData.skill1_version);
				}
				else if (sData.skill1_sn != 0)
				{
					HDebug.LogError("Hero Id :" + sn + "'s skill1_sn is duplacate");
				}

				// Slot ids of 0 are skipped without a log, and a non-zero id already added by an
				// earlier slot is logged and keeps the earlier slot's version, e.g. skill1_sn and
				// skill2_sn both 101 map 101 to skill1_version.
				if (!SkillDynamicVersionDict.ContainsKey(sData.skill2_sn) && sData.skill2_sn != 0)
				{
					SkillDynamicVersionDict.Add(sData.skill2_sn, dData.skill2_version);
				}
				else if (sData.skill2_sn != 0)
				{
					HDebug.LogError("Hero Id :" + sn + "'s skill2_sn is duplacate");
				}

				if (!SkillDynamicVersionDict.ContainsKey(sData.skill3_sn) && sData.skill3_sn != 0)
				{
					SkillDynamicVersionDict.Add(sData.skill3_sn, dData.skill3_version);
				}
				else if (sData.skill3_sn != 0)
				{
					HDebug.LogError("Hero Id :" + sn + "'s skill3_sn is duplacate");
				}

				if (!SkillDynamicVersionDict.ContainsKey(sData.skill4_sn) && sData.skill4_sn != 0)
				{
					SkillDynamicVersionDict.Add(sData.skill4_sn, dData.skill4_version);
				}
				else if (sData.skill4_sn != 0)
				{
					HDebug.LogError("Hero Id :" + sn + "'s skill4_sn is duplacate");
				}
				// A hero whose four slot ids are all 0 yields an empty dictionary here, not null.
				return SkillDynamicVersionDict;
			}
			// Null means sData or dData is missing.
			return null;
		}
	}
}

public class HeroDynamicDataListVO : BaseVO
{
  public HeroDynamicVO[] data;
}

public class HeroStaticDataListVO : BaseVO
{
  public HeroStaticVO[] data;
}

/// <summary>
/// Each skillN_level and skillN_version belongs to skillN_sn in HeroStaticVO by slot number N.
/// </summary>
public class HeroDynamicVO
{  
  public int hero_sn;
  public int level;
  public int grade;
  public int star;
  public int experence;
  public short is_lead;

  public int skill1_level;
  public int skill2_level;
  public int skill3_level;
  public int skill4_level;
  public int up_need_exper;
  public string hero_version;

  public float attack_speed;
  public float attack_range;
  public float missile_speed;
  public float alarm_range;
  public float normal_speed;
  public float increased_speed;
  public float increased_speed_distance;

  public int life;
  public int physical_attack;
  public int physical_armor;
  public int magical_power;
  public int magical_resistance;
  public float critical_value;
  public float critical_damage;

  public string skill1_version;
  public string skill1_target_buff_version;
  public string skill1_player_buff_version;
  public string skill2_version;
  public string skill2_target_buff_version;
  public string skill2_player_buff_version;
  public string skill3_version;
  public string skill3_target_buff_version;
  public string skill3_player_buff_version;
  public string skill4_version;
  public string skill4_target_buff_version;
  public string skill4_player_buff_version;
  public HeroEquipDynamicInfo[] equip;
}




public class HeroStaticVO
{

  public int sn;
  public string name;
  public string type;
  public string subtype;
  public short initial_star;
  public int soul_stone_sn;
  
  /// <summary>
  /// 攻击速度
  /// </summary>
    public float attack_speed;
  /// <summary>
  /// 攻击范围
  /// </summary>
    public float attack_range;
  /// <summary>
  /// 罗技导弹或者飞行械的速度
  /// </summary>
    public float missile_speed;
    public float alarm_range;
  /// <summary>
  /// 正常移动速度
  /// </summary>
    public float normal_speed;
  /// <summary>
  /// 加速的速度
  /// </summary>
    public float increased_speed;
  /// <summary>
  /// 跑步状态下需要跑多久进入增加速度段
  /// </summary>
    public float increased_speed_distance;

    public int life;
    public int physical_attack;
    public int physical_armor;
    public int magical_power;
    public int magical_resistance;
  /// <summary>
  /// 暴击概率
  /// </summary>
    public float critical_value;
  /// <summary>
  /// 暴击伤害
  /// </summary>
    public float critical_damage;

  /// <summary>
  /// normal_skill is a '-'-separated id list read by GetHeroNormalSkills, and skill1_sn to
  /// skill4_sn use 0 for an empty slot.
  /// </summary>
  public string normal_skill;
  public int skill1_sn;
  public int skill2_sn;
  public int skill3_sn;
  public int skill4_sn;

  public string rs_avatar;
  public string rs_card_avatar;
  public string rs_3d_bone;
  public string rs_3d_model;
  public string rs_model_material;
  public string rs_weapon1_modle;
  public string rs_weapon1_material;
  public string rs_weapon2_modle;
  public string rs_weapon2_material;
  public string rs_role_effect;
  public string rs_sleep_action;
  public string rs_sleep_action_effect;
  public string rs_move_action;
  public string rs_move_action_effect;
  public string rs_accelerate_action;
  public string rs_accelerate_action_effect;
  public string rs_attack_action0;
  public string rs_attack_action_effect0;
  public string rs_attack_action1;
  public string rs_attack_action_effect1;
  public string rs_attack_action2;
  public string rs_attack_action_effect2;
  public string rs_attack_action3;
  public string rs_attack_action_effect3;
  public string rs_attack_action4;
  public string rs_attack_action_effect4;
  public string rs_attack_action5;
  public string rs_attack_action_effect5;
  public string rs_be_attacked_action0;
  public string rs_be_attacked_action_effect0;
  public string rs_be_attacked_action1;
  public string rs_be_attacked_action_effect1;
  public string rs_be_attacked_action2;
  public string rs_be_attacked_action_effect2;
  public string rs_be_attacked_action3;
  public string rs_be_attacked_action_effect3;
  public string rs_be_attacked_action4;
  public string rs_be_attacked_action_effect4;
  public string rs_be_attacked_action5;
  public string rs_be_attacked_action_effect5;
  public string rs_die_action;
  public string rs_die_action_effect;
    
  public string version;

	/// <summary>
	/// Gives the non-zero slot ids in slot order and keeps duplicates, unlike
	/// SkillDynamicVersionDict, which drops them.
	/// </summary>
	public List<int> GetHeroSkills()
	{
		var list = new List<int>();
		if (skill1_sn != 0)
		{
			list.Add(skill1_sn);
		}
		if (skill2_sn != 0)
		{
			list.Add(skill2_sn);
		}
		if (skill3_sn != 0)
		{
			list.Add(skill3_sn);
		}
		if (skill4_sn != 0)
		{
			list.Add(skill4_sn);
		}
		return list;
	}

	public List<int> GetHeroNormalSkills()
	{
    // A null normal_skill throws here; "1001-1002-" splits into 1001, 1002 and an empty piece that
    // the check below skips.
    var stringList = normal_skill.Split('-');
		var list = new List<int>();
		for (int idx = 0;idx < stringList.Length;idx ++)
		{
      if (stringList[idx].Trim() == string.Empty)
      {
        continue;
      }
			// int.Parse throws FormatException on a non-numeric piece but accepts surrounding
			// spaces, so " 1002" parses.
			list.Add(int.Parse(stringList[idx]));
		}
		return list;
	}
  
}
