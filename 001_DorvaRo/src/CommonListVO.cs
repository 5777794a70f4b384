/*
 * Shapes of a paged list reply: CommonListVO wraps CommonListData, whose list holds items that can
 * nest further items as banner entries and that point to contents and nav urls.
 */
using UnityEngine;

public class CommonListItemVO
{
	public string res_id;
	public string pic_url;
	public string layout_type;
	public string title;
	public string subtitle;
	public string type;
	
	public string subtype;
	public CommonListItemVO[] banner;
    public CommonNavItemUrlVO url;
	public string operation_type;

	public string headwear;
	public string payment_type;
	public string is_pay;
    public int clientCurrentPage;
}

public class CommonListData
{
	public string total;
	public string[] args;
	public CommonListItemVO[] list;
    public LandscapeUrlVO landscape_url;
}

public class CommonListVO : BaseNetVO
{
	public CommonListData data;
}
