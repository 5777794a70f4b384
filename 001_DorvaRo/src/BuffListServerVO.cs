/// <summary>
/// Buff 列表
/// </summary>
public class BuffsDataVO : BaseVO
{
  public BuffsVO data;
}
public class BuffsVO
{
  public BuffInfo[] buffs;
}
/// <summary>
/// Buff info 
/// </summary>
public class BuffInfo
{
  public int sn;
  public string name;
  public BaseGrowVO[] duration;
  public int version;
  public EffectVO[] effect;

	/// <summary>
	/// Looks up the duration entry covering skillLevel; -1 comes back when duration is null or no
	/// range fits.
	/// </summary>
	public float Get_duration(int skillLevel)
	{
		return GetGrowValue(skillLevel, duration);
	}

	/// <summary>
	/// Scans in array order and takes the first range with level_min &lt;= skillLevel &lt;=
	/// level_max, so overlapping ranges resolve to the earlier entry.
	/// </summary>
	private float GetGrowValue(int skillLevel, BaseGrowVO[] growArray) 
	{
		if (growArray == null) 
		{
			return -1;
		}
		BaseGrowVO vo = null;
		for (int i = 0; i < growArray.Length; i++)
		{
			vo = growArray[i];
			if (skillLevel >= vo.level_min && skillLevel <= vo.level_max) 
			{
				// Growth is counted from level 1, not from level_min: base_value 10, growth_value
				// 2, range 5 to 9 and level 6 give 10 + 5 * 2 = 20.
				return vo.base_value + (skillLevel - 1) * vo.growth_value;
			}
		}
		return -1;
	}
}
/// <summary>
/// effect info
/// </summary>
public class EffectVO
{
  public BaseGrowVO[] level;
  public int sn;
  public string name;
  public short effect_type;
  public short attribute;
  public short is_immediately;
  public short is_temporary;
  public short is_removed;
  public short is_covered;
  public short damage_type;
  public short modify_coef_type;
  public int modify_coef;
  public short value_type;
  public BaseGrowVO[] value;
  public BaseGrowVO[] interval;

	public float Get_level(int buffLevel) 
	{
		return GetGrowValue(buffLevel, level);
	}

	public float Get_value(int buffLevel) 
	{
		return GetGrowValue(buffLevel, value);
	}

	public float Get_interval(int buffLevel) 
	{
		return GetGrowValue(buffLevel, interval);
	}

	/// <summary>
	/// Repeats BuffInfo's lookup, so the formula and the -1 fallback must be changed in both places
	/// together.
	/// </summary>
	private float GetGrowValue(int buffLevel, BaseGrowVO[] growArray) {
		if (growArray == null) {
			return -1;
		}
		BaseGrowVO vo = null;
		for (int i = 0; i < growArray.Length; i++) {
			vo = growArray[i];
			if (buffLevel >= vo.level_min && buffLevel <= vo.level_max) {
				return vo.base_value + (buffLevel - 1) * vo.growth_value;
			}
		}
		return -1;
	}
}
