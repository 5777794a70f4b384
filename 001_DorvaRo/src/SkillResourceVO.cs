/*
 * Skill presentation data for three families, continuous attacks, missiles and AOE, where each
 * entry ties a SkillID to its BaseSkillParam and to a list of animation steps. Every step shares
 * SkillAnimationResBase: clip name, height and length forces, event times and timed effects.
 * Continuous steps add hit reactions directly, while missile and AOE steps list spawned items,
 * each with its own resource, transform id, parameters, effects and hit reactions in
 * BeSkillResInfo.
 */
using DorvaRo;
using UnityEngine;

public class SkillNewResourceVO
{
  public SeriesSkillResourceVO[] ContinuousAttack;
  public MissileSkillResourceVO[] Missile;
	public AOESkillResourceVO[] AOE;
}


public class SkillBaseResVO
{
  public int SkillID;
	public BaseSkillParam SkillParam;
}

public class SeriesSkillResourceVO : SkillBaseResVO
{
  public SeriesSkillAnimationResInfo[] SkillResList;
}

public class SkillAnimationResBase
{
  public string SkillAnimName;

	public float normalHeightForce;
	public float normalLengthForce;
  /// <summary>
  /// Timings for the shake, daoguang, range and cast events within the animation.
  /// </summary>
  public AnimationEventTimeParam animationEventTime;
	public SkillEffectResInfo[] EffectList;
}

public class SeriesSkillAnimationResInfo : SkillAnimationResBase
{
	// 连续技能
  public SeriesSkillParam seriesSkillParam;
	public BeSkillResInfo[] BeSkillRes;
}

public class AnimationEventTimeParam
{
  public float shakeStartTime;
  public float shakeEndTime;
  public float daoguangStartTime;
  public float daoguangEndTime;
  public float rangeTime;
  public float castTime;
}
/// <summary>
/// 别技能资源信息
/// </summary>
public class BeSkillResInfo : SkillAnimationResBase
{
	public BeSkillEntityType entityType;
	// 被打飞行高度
	public float flyHeightForce;
	// 被打飞行距离高度
	public float flyLengthForce;

  public float velocityX;
  public float velocityY;
  public float acceleratedVelocityX;
  public float acceleratedVelocityY;
  public float timeLength;
  public int beatenIndex;
}


public class MissileSkillResourceVO : SkillBaseResVO
{
  public MissileSkillAnimationResInfo[] SkillResList;
}

public class MissileSkillAnimationResInfo : SkillAnimationResBase
{
  public MissileSkillMissileItemRes[] missile_items;
}

public class MissileSkillMissileItemRes
{
  public string ResourceName;
  public int TransformID;
  // 飞行物的动作名字
  public MissileSkillMissileAnimationRes[] SkillMissileAnimation;
  // 导弹技能的参数
  public MissileSkillParam MissileSkillParam;

  public SkillEffectResInfo[] EffectList;

  public BeSkillResInfo[] BeSkillRes;
}

/// <summary>
/// Adds nothing to SkillAnimationResBase; the separate type names a missile's own animations.
/// </summary>
public class MissileSkillMissileAnimationRes:SkillAnimationResBase
{
}

public class AOESkillResourceVO : SkillBaseResVO
{
  /// <summary>
  /// Named SkillAnimationResList here, where the other two families use SkillResList, so data keys
  /// differ by family.
  /// </summary>
  public AOESkillAnimationResInfo[] SkillAnimationResList;
}


public class AOESkillAnimationResInfo : SkillAnimationResBase
{
public AOESkillMissileItemRes[] aoe_list;
}

public class AOESkillMissileItemRes
{
  public string ResourceName;
  public int TransformID;
  // 导弹技能的参数
  public AOESkillParam MissileSkillParam;

  public SkillEffectResInfo[] EffectList;

  public BeSkillResInfo[] BeSkillRes;
}



public class SkillEffectResInfo
{
  public string Effect;
  public int EffectType;
  public int TranformID;
  public float StartTime;
  public float EndTime;
  public int StartEvent;
  public int EndEvent;
}
/// <summary>
/// Extends SkillGrowCenter; cast and damage targets each take three short slots, numbered 0 to 2.
/// </summary>
public class BaseSkillParam:SkillGrowCenter
{
  public string name;
  public int player_id;
	public SkillType skill_type;
  public short cast_target0;
  public short cast_target1;
  public short cast_target2;
  public short damage_target0;
  public short damage_target1;
  public short damage_target2;
  public float cast_range;
}
