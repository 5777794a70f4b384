/// <summary>
/// Kind of skill (BaseSkillParam.skill_type), one per skill parameter class.
/// </summary>
public enum SkillType
{
	Normal = 0,
	Series = 1,
	Missile = 2,
	AOE = 3,
	Continuous = 4,
	Buff = 5,
	Channel = 6,
}

/// <summary>
/// How the entity that is hit reacts (BeSkillResInfo.entityType).
/// </summary>
public enum BeSkillEntityType
{
	None = 0,
	Hit = 1,
	Repel = 2,
	HitFly = 3,
}

/// <summary>
/// Flight path of a missile (MissileSkillParam.missile_path_type).
/// </summary>
public enum MissilePathType
{
	Line = 0,
	Parabola = 1,
	Track = 2,
}

/// <summary>
/// Shape of an area skill (AOESkillParam.aoe_area_type): 1 circle, 2 sector, 3 rectangle.
/// </summary>
public enum AOEAreaType
{
	Circle = 1,
	Sector = 2,
	Rectangle = 3,
}

/// <summary>
/// Bag page an item is listed under (ItemBase.itempage_category).
/// </summary>
public enum ItemCategoryType
{
	All = 0,
	Equipment = 1,
	Material = 2,
	Consumable = 3,
}
