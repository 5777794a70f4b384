/*
 * Item data: ItemBase is one bag entry with type, sn, count, category and an EquipDynamicInfo of
 * stat and enchant values. Static tables describe each equipment, prop and enchant row, and
 * ItemStaticInfo bundles them. The list and result VOs wrap payloads under BaseVO's data field.
 * Combine and wear results return the changed bag entries, and wearing also returns the hero's
 * HeroEquipDynamicInfo, so one reply covers both the bag and the hero.
 */
using DorvaRo;
using UnityEngine;

public class ItemBase
{
	public int id;
	public int type;
	public int sn;
	public int number;
	public ItemCategoryType itempage_category;
	public EquipDynamicInfo equip_dynamic;
}
public class EquipDynamicInfo
{
	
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
}

/// <summary>
/// Equips and props arrive as separate arrays, while fragments come through FragmentListVO instead.
/// </summary>
public class ItemInfoList
{
	public ItemBase[] equips;
	public ItemBase[] props;
}

public class ItemListVO : BaseVO
{
	public ItemInfoList data;
}
public class FragmentListData
{
	public ItemBase[] fragmentList;
}
public class FragmentListVO:BaseVO
{
	public FragmentListData data;
}



/// <summary>
/// Stats come in numbered 1 and 2 pairs per attribute, and prices come in four currencies matching
/// PlayerInfo's gold, diamond, silver and copper, each with a frag_ variant.
/// </summary>
public class StaticEquipInfo
{
	public int sn;
	public string name;
	public int purchase_silver;
	public int purchase_copper;
	public int purchase_diamond;
	public int purchase_gold;
	public int sale_gold;
	public int frag_purchase_silver;
	public int frag_purchase_copper;
	public int frag_purchase_diamond;
	public int frag_purchase_gold;
	public int frag_sale_gold;
	public int recast_gold;
	public int recast_diamond;
	public int synthesis_gold;
	public int quality;
	public int color;
	public int category;
	public int piece_amount;
	public int required_level;
	public float attack_speed1;
	public float attack_speed2;
	public int life1;
	public int life2;
	public int physical_attack1;
	public int physical_attack2;
	public int physical_armor1;
	public int physical_armor2;
	public int magical_power1;
	public int magical_power2;
	public int magical_resistance1;
	public int magical_resistance2;
	public int critical_value1;
	public int critical_value2;
	public int critical_damage1;
	public int critical_damage2;
	public int skill_level1;
	public int skill_level2;
	public int hero_limit;
	public int skill_limit;
	public int enchant_point;
	public int frag_enchant_point;
	public int max_stack;
	public int frag_max_stack;
	public float attribute_percentage;
	public string icon;
	public string info;
}
public class StaticPropInfo
{
	public int sn;
	public int type;
	public string name;
	public int purchase_sliver;
	public int purchase_copper;
	public int purchase_diamond;
	public int purchase_gold;
	public int sale_gold;
	public int num;
	public int color;
	public string icon;
	public string info;
}
/// <summary>
/// Each row ties one equip_sn to one enchant_rank, with its stat values, enchant_point and
/// enchant_gold.
/// </summary>
public class StaticEnchant
{
	public int equip_sn;
	public int enchant_rank;
	public int life;
	public int physical_attack;
	public int physical_armor;
	public int magical_power;
	public int magical_resistance;
	public int critical_value;
	public int critical_damage;
	public int skill_level;
	public int enchant_point;
	public int enchant_gold;
}

/// <summary>
/// Rows are plain arrays, so finding one by sn means a scan.
/// </summary>
public class ItemStaticInfo
{
	public StaticEquipInfo[] static_equip;
	public StaticPropInfo[] static_prop;
	public StaticEnchant[] static_enchant;
}




public class ItemCombineData
{
	public int gold;
	public ItemBase equip;
	public ItemBase fragment;
	public int old_version;
	public int version;
}
public class ItemCombineVO:BaseVO
{
	public ItemCombineData data;
}



public class WearEquipVO:BaseVO
{
	public WearEquipCallBackInfo data;
}
public class WearEquipCallBackInfo
{
	public HeroEquipDynamicInfo hero_equip;
	public ItemBase bag_equip;
	public ItemBase bag_frag;
}
