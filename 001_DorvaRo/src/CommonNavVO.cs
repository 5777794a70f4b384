/*
 * Shapes of a navigation reply: CommonNavItemVO carries left and right navigation entries plus
 * highlight ids for the left and top bars. Each navigation entry may hold right-side filter
 * groups, and each group holds id and title options, giving a three-level tree of nav entry,
 * filter group and filter option.
 */
using UnityEngine;

public class CommonNavItemUrlVO
{
	public string contents;
	public string nav;
}

public class Highlightdata
{
	public string id;
	public string type;
}
/// <summary>
///  Left,Right navigation
/// </summary>
public class CommonNavLeftData
{
	public string bg;
    public string title;
    public string icon;
	public string nav_id;
    public CommonNavItemUrlVO url;
	public string type;
    public string subtype;
    public string keyname;

    public CommonRightFilter[] list;
}
/// <summary>
/// Top Left,Right navigation
/// </summary>
public class CommonNavItemData
{
	public CommonNavLeftData[] left_nav;
	public CommonNavLeftData[] right_nav;
	public Highlightdata left_high_light;
	public Highlightdata top_high_light;
}


public class CommonRightFilter
{
    public string bg;
    
	public string title;
	public string keyname;
	public string type;
    public string subtype;

	public CommonRightFilterData[] list;
}

public class CommonRightFilterData
{
	public string id;
	public string title;
}

public class CommonNavItemVO : BaseNetVO
{
	public CommonNavItemData data;
}
