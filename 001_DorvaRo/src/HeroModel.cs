/*
 * Resource descriptions for characters and heroes. CharacterResourceInfo gathers, per sn, the root
 * bone, avatar parts, equipment attach points, animations, skill-to-prefab pairs,
 * animation-to-effect pairs and drop settings, using small [Serializable] helper types so Unity
 * can serialize them. HeroResourceInfo is a flat list of names for a hero's avatar, bones and
 * weapon parts, and for each action with its matching effect.
 */
using System;
using UnityEngine;
using DorvaRo;
using Horizon;

public class HeroAvatarInfo
{
	public string type;
	public string model_name;
}

[Serializable]
public class CharacterResourceInfo
{
	public int sn;
	public string rootBone;

	public string[] avatarList;
	public EquipmentPointInfo[] equipmentPointList;

	public string[] animationList;
	/// <summary>
	/// Despite the Dic names these are arrays of id/prefabName pairs, so finding a prefab means
	/// scanning for its id, and nothing stops two entries from sharing one.
	/// </summary>
	public SkillIDPrefabInfo[] normalSkillIDPrefabDic;
	public SkillIDPrefabInfo[] skillIDPrefabDic;

	public AnimationEffectInfo[] animationEffectList;

	public DropInfo[] dropInfo;
}
[Serializable]
public class SkillIDPrefabInfo
{
	public int id;
	public string prefabName;
}
[Serializable]
public class AnimationEffectInfo
{
	public string animation;
	public string effect;
}
[Serializable]
public class EquipmentPointInfo
{
	public string equipment;
	public int pointID;
}
[Serializable]
public class DropInfo
{
	public string dropName;
	public float delayTime;
	public bool pickUp;
	public float pickLength;
}

/// <summary>
/// Unlike the types above, it carries no [Serializable] attribute.
/// </summary>
public class HeroResourceInfo
{
	public int sn;
	public string rs_avatar;
	public string rs_card_avatar;
	public string rs_3d_bone;
	public HeroAvatarInfo[] rs_avatar_list;
	public string rs_role_effect;
	public string rs_sleep_action;
	public string rs_sleep_action_effect;
	public string rs_move_action;
	public string rs_move_action_effect;

	public string rs_accelerate_action;
	public string rs_accelerate_action_effect;

	/// <summary>
	/// Attack and be-attacked actions each take slots 0 to 5, with an effect name per slot.
	/// </summary>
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
	public string rs_be_attacked_action1;
	public string rs_be_attacked_action2;
	public string rs_be_attacked_action3;
	public string rs_be_attacked_action4;
	public string rs_be_attacked_action5;
	public string rs_be_attacked_action_effect0;
	public string rs_be_attacked_action_effect1;
	public string rs_be_attacked_action_effect2;
	public string rs_be_attacked_action_effect3;
	public string rs_be_attacked_action_effect4;
	public string rs_be_attacked_action_effect5;
	public string rs_die_action;
	public string rs_die_action_effect;
	public string rs_weapon1_modle;
	public string rs_weapon2_modle;
	public string rs_weapon1_material;
	public string rs_weapon2_material;
}
