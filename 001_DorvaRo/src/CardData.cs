/*
 * Holds plain data classes for skill, stage, monster and view configuration, most of them deriving
 * from SkillGrowCenter. Each Get_ accessor passes its BaseGrowVO array and a skill level to
 * GetGrowValue. GetGrowValue picks the first entry whose inclusive level range holds the level and
 * returns base_value + (level + 3) * growth_value, or -1 when nothing matches. SkillInfo repeats
 * many SkillBaseInfo fields and has its own private GetGrowValue with the same formula.
 * StageInfo.GetMonstorIdList collects the monster serial numbers from all of its scenes into one
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using Horizon;

/// <summary>
/// Describes a skill's shape and cast range; the shadow coordinates and flags are plain fields,
/// while the BaseGrowVO arrays scale with level through GetGrowValue.
/// </summary>
public class SeriesSkillParam : SkillGrowCenter
{

		public short is_cast_anim_check;

		public short hit_damage_shape;

		public short is_Create_Shadow;

		public float shadow_X;

		public float shadow_Y;

		public float shadow_Z;

		/*
		 * hit_damage_shape_parameter0: 半圆半径
		 * hit_damage_shape_parameter1: 半圆角度
		*/
		public BaseGrowVO[] hit_damage_shape_parameter0;

		public BaseGrowVO[] hit_damage_shape_parameter1;

		public BaseGrowVO[] cast_range;

		public float Get_hit_damage_shape_parameter0 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.hit_damage_shape_parameter0);
		}

		public float Get_hit_damage_shape_parameter1 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.hit_damage_shape_parameter1);
		}

		public float Get_cast_range (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.cast_range);
		}

}
/// <summary>
/// Holds missile settings; only the per-cast count and the interval between missiles scale with
/// level, and both come back as floats, the count included.
/// </summary>
public class MissileSkillParam  : SkillGrowCenter
{
		public short is_auto_hit;

		public short is_pierce_attack;

		public int missile_last_time;

		public int missile_velocity;

		public MissilePathType missile_path_type;
	
		public BaseGrowVO[] missile_number_per_cast;

		public BaseGrowVO[] interval_between_missiles;

		public float Get_missile_number_per_cast (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.missile_number_per_cast);
		}

		public float Get_interval_between_missiles (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.interval_between_missiles);
		}
}

/// <summary>
/// Velocity, duration and interval are fixed per skill; only the two shape parameters vary with
/// level.
/// </summary>
public class AOESkillParam : SkillGrowCenter
{
		/// <summary>
		/// 移动速度
		/// </summary>
		public float aoe_velocity;
		/// <summary>
		/// 持续时间
		/// </summary>
		public float duration;
		/// <summary>
		/// 间隔时间
		/// </summary>
		public float interval;
		/// 区域类型.
		/// 1 : 圆
		/// 2 : 扇形
		/// 3 : 长方形
		public AOEAreaType aoe_area_type;

		/*
		 * hit_damage_shape_parameter0: 单个半径
		 * hit_damage_shape_parameter1: 扇形角度/长方形长度
		*/
		public BaseGrowVO[] hit_damage_shape_parameter0;

		public BaseGrowVO[] hit_damage_shape_parameter1;

		public float Get_hit_damage_shape_parameter0 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.hit_damage_shape_parameter0);
		}

		public float Get_hit_damage_shape_parameter1 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.hit_damage_shape_parameter1);
		}
}

/// <summary>
/// Describes one level band, with level_min and level_max both inclusive. Example: base_value 100
/// and growth_value 5 at level 4 give 100 + (4 + 3) * 5 = 135. Serializable lets Unity store it in
/// serialized data and show it in the inspector.
/// </summary>
[System.Serializable]
public class BaseGrowVO
{

		public int level_min;
		public int level_max;
		public float growth_value;
		public float base_value;

}

/// <summary>
/// Base for types that resolve level-scaled values; it holds no state of its own.
/// </summary>
public class SkillGrowCenter
{
		public SkillGrowCenter ()
		{

		}

		/// <summary>
		/// Scans the bands in array order, and the first band containing skillLevel wins, so
		/// overlapping bands resolve to the earlier entry. A null array returns -1 without logging;
		/// an empty array, or a level outside every band, logs a warning and returns -1.
		/// </summary>
		public float GetGrowValue (int skillLevel, BaseGrowVO[] growArray)
		{
				if (growArray == null) {
						return -1;
				}

				BaseGrowVO curData = null;
				for (int i = 0; i < growArray.Length; i++) {
						curData = growArray [i];
						if (skillLevel >= curData.level_min && skillLevel <= curData.level_max) {
								return curData.base_value + (skillLevel + 3) * curData.growth_value;
						}
				}

				DorvaRo.Logger.LogWarning ("GetGroValue = -1");
				return -1;
		}
}

/// <summary>
/// Common skill record: identifiers, hand and damage settings, plus level-scaled cool-down, buff
/// levels and damage limits.
/// </summary>
public class SkillBaseInfo : SkillGrowCenter
{

		public int sn;

		public string skill_type;

		public int sn_target_buff;

		public int sn_player_buff;

		public int hand1_flag;

		public int hand2_flag;

		public string hand1_parameter;

		public string hand2_parameter;

		public short damage_per_hit_type;

		public short damage_type;

		public short modify_coef_type;

		public int modify_coef;

		public string version;

		public BaseGrowVO[] cool_down;

		public BaseGrowVO[] level_target_buff;

		public BaseGrowVO[] level_player_buff;

		public BaseGrowVO[] damage_per_hit;

		public BaseGrowVO[] damage_per_hit_limit;

		public BaseGrowVO[] damage_total_limit;

		public float Get_cool_down (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.cool_down);
		}

		public float Get_level_target_buff (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.level_target_buff);
		}

		public float Get_level_player_buff (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.level_player_buff);
		}

		public float Get_damage_per_hit (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage_per_hit);
		}

		public float Get_damage_per_hit_limit (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage_per_hit_limit);
		}

		public float Get_damage_total_limit (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage_total_limit);
		}

}

/// <summary>
/// Adds fixed missile shape values, not scaled by level, to the base record.
/// </summary>
public class MissileSkillInfo : SkillBaseInfo
{
		public short missile_damage_shape;

		public float missile_damage_shape_parameter0;
	
		public float missile_damage_shape_parameter1;
}

/// <summary>
/// Holds five independent level-scaled damage tables, each resolved through the inherited
/// GetGrowValue.
/// </summary>
public class ContinuousSkillInfo : SkillBaseInfo
{
		public BaseGrowVO[] damage1;

		public float Get_damage1 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage1);
		}

		public BaseGrowVO[] damage2;

		public float Get_damage2 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage2);
		}

		public BaseGrowVO[] damage3;

		public float Get_damage3 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage3);
		}

		public BaseGrowVO[] damage4;

		public float Get_damage4 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage4);
		}

		public BaseGrowVO[] damage5;

		public float Get_damage5 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage5);
		}
}

/// <summary>
/// Flat skill record that redeclares many SkillBaseInfo fields. The redeclared fields hide the
/// inherited ones, so code that holds a SkillInfo through a SkillBaseInfo reference reads and
/// writes the base copies, not these.
/// </summary>
public class SkillInfo : SkillBaseInfo
{

		public short cast_target0;

		public short cast_target1;

		public short cast_target2;

		public short damage_target0;

		public short damage_target1;

		public short damage_target2;

		public short is_auto_hit;

		public short is_cast_anim_check;

		public short damage_per_hit_type;

		public short missile_damage_shape;

		public float missile_damage_shape_parameter0;
	
		public float missile_damage_shape_parameter1;

		public short is_pierce_attack;

		public short hit_damage_shape;

		public int missile_last_time;

		public int missile_velocity;

		public short damage_type;

		public short modify_coef_type;

		public int modify_coef;

		public int sn_target_buff;

		public int sn_player_buff;

		public string version;

		public BaseGrowVO[] cool_down;

		public BaseGrowVO[] cast_range;

		public BaseGrowVO[] damage_per_hit;

		public BaseGrowVO[] damage_per_hit_limit;

		public BaseGrowVO[] damage_total_limit;

		public BaseGrowVO[] missile_number_per_cast;

		public BaseGrowVO[] interval_between_missiles;

		public BaseGrowVO[] hit_damage_shape_parameter0;

		public BaseGrowVO[] hit_damage_shape_parameter1;

		public BaseGrowVO[] level_target_buff;

		public BaseGrowVO[] level_player_buff;

		/// <summary>
		/// These accessors hide the same-named SkillBaseInfo methods and read SkillInfo's own
		/// arrays.
		/// </summary>
		public float Get_cool_down (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.cool_down);
		}

		public float Get_cast_range (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.cast_range);
		}

		public float Get_damage_per_hit (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage_per_hit);
		}

		public float Get_damage_per_hit_limit (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage_per_hit_limit);
		}

		public float Get_damage_total_limit (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.damage_total_limit);
		}

		public float Get_missile_number_per_cast (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.missile_number_per_cast);
		}

		public float Get_interval_between_missiles (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.interval_between_missiles);
		}

		public float Get_hit_damage_shape_parameter0 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.hit_damage_shape_parameter0);
		}

		public float Get_hit_damage_shape_parameter1 (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.hit_damage_shape_parameter1);
		}

		public float Get_level_target_buff (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.level_target_buff);
		}

		public float Get_level_player_buff (int skillLevel)
		{
				return this.GetGrowValue (skillLevel, this.level_player_buff);
		}

		/// <summary>
		/// Private copy with the same band search and formula; calls made inside SkillInfo bind to
		/// this one rather than to the inherited GetGrowValue.
		/// </summary>
		private float GetGrowValue (int skillLevel, BaseGrowVO[] growArray)
		{
				if (growArray == null) {
						return -1;
				}

				BaseGrowVO curData = null;
				for (int i = 0; i < growArray.Length; i++) {
						curData = growArray [i];
						if (skillLevel >= curData.level_min && skillLevel <= curData.level_max) {
								return curData.base_value + (skillLevel + 3) * curData.growth_value;
						}
				}
				
				DorvaRo.Logger.LogWarning ("GetGroValue = -1");
				return -1;
		}

}

/// <summary>
/// Adds no members to SkillBaseInfo; it gives the skill_buff list its own element type.
/// </summary>
public class SkillBuffInfo : SkillBaseInfo
{
	
}

/// <summary>
/// Adds no members to SkillBaseInfo; used as the element type of the skill_channel list.
/// </summary>
public class SkillChannel  : SkillBaseInfo
{

}

/// <summary>
/// Groups the skill records by kind; any array left unset stays null.
/// </summary>
public class SkillsVO
{
		public MissileSkillInfo[] skill_missile;

		public ContinuousSkillInfo[] skill_continuous_attack;

		public SkillBuffInfo[] skill_buff;

		public SkillChannel[] skill_channel;
}

public class SkillDataVO  : BaseVO{

		public SkillsVO data;
}

public class SkillVO : BaseVO
{

		public SkillInfo skill;
	
}

public class StageDataVO  : BaseVO{

		public StageVO data;
}

public class StageVO
{

		public StageInfo stage;
}

/// <summary>
/// Stage record; item1_sn to item10_sn are ten separate fields rather than an array, and scene
/// holds the stage's scenes.
/// </summary>
public class StageInfo
{
		public int sn;

		public int number;

		public string name;

		public int chapter_sn;

		public int unlocklev;

		public int enecon;

		public int eneret;

		public int drop_sn;

		public int day_limit;

		public int passmode;

		public string stage_resource;

		public int item1_sn;

		public int item2_sn;

		public int item3_sn;

		public int item4_sn;

		public int item5_sn;

		public int item6_sn;

		public int item7_sn;

		public int item8_sn;

		public int item9_sn;

		public int item10_sn;

		public SceneInfo[] scene;

		/// <summary>
		/// Returns monster_sn for every monster in every scene, in array order, keeping duplicates.
		/// A null scene array logs an error and yields an empty list; each scene's monster array
		/// must be non-null.
		/// </summary>
		public List<int> GetMonstorIdList ()
		{
				if (this.scene == null) {
						HDebug.LogError ("Scenes is null!");
						return new List<int> ();
				}

				List<int> monsterIdList = new List<int> ();

				for (int i = 0; i < this.scene.Length; i++) {
						SceneInfo currssinfo = this.scene [i];
						for (int j = 0; j < currssinfo.monster.Length; j++) {
								monsterIdList.Add (currssinfo.monster [j].monster_sn);
						}
				}

				return monsterIdList;
		}
}

/// <summary>
/// One scene inside a stage; GetMonstorIdList walks its monster array.
/// </summary>
public class SceneInfo
{

		public int sn;

		public string name;

		public int number;

		public int stage_sn;

		public string scene;

		public int patrol;

		public MonsterInfo[] monster;
}

/// <summary>
/// Per-monster stats; the skillN_level, skillN_rate and skillN_sn fields form six parallel slots
/// held as separate fields.
/// </summary>
public class MonsterInfo
{

		public int id;

		public int scene_sn;

		public int monster_sn;

		public int entity_id;

		public int level;

		public int star;

		public int grade;

		public int role;

		public int skill1_level;

		public int skill2_level;

		public int skill3_level;

		public int skill4_level;

		public int skill5_level;

		public int skill6_level;

		public int skill1_rate;

		public int skill2_rate;

		public int skill3_rate;

		public int skill4_rate;

		public int skill5_rate;

		public int skill6_rate;

		public int skill1_sn;

		public int skill2_sn;

		public int skill3_sn;

		public int skill4_sn;

		public int skill5_sn;

		public int skill6_sn;

		public float attack_speed;

		public float attack_range;

		public float missile_speed;

		public float normal_speed;

		public float increased_speed;

		public float increased_speed_distance;

		public int target_angle;

		public float untarget_distance;

		public float target_distance;

		public int life;

		public int physical_attack;

		public int physical_armor;

		public int magical_power;

		public int magical_resistance;

		public float critical_value;

		public float critical_damage;
}

/// <summary>
/// Empty subclass of BaseVO that both view types derive from.
/// </summary>
public class BaseViewVO : BaseVO
{

}

/// <summary>
/// imageList starts as an empty list, so it is non-null even before anything is added.
/// </summary>
public class CenterViewVO : BaseViewVO
{

		public List<string> imageList = new List<string> ();
}

/// <summary>
/// imageList starts as an empty list, so it is non-null even before anything is added.
/// </summary>
public class SideViewVO : BaseViewVO
{

		public List<string> imageList = new List<string> ();
}
