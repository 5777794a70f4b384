using UnityEngine;

// the information of detail view
public class BaseDetailPageData
{
	/// <summary>
	/// All fields are strings, counts and the paid flag included, so parse them before comparing or
	/// doing arithmetic.
	/// </summary>
	public string res_id;
	public string title;
	public string subtitle;
    public string[] thumb_pic_url;
	public string type;
	public string desc;
	public string[] category;
	/**
     * 付款方式：
     * free 免费
     * payment 付费
     */
	public string payment_type;
	/**
     * 付款次数
     */
	public string payment_count;
	/**
	* 是否已付款： 
	* 1表示已付款,   0表示未付款.
	*/
	public string is_pay;
	/**
     * 下载次数
     */
	public string download_count;

	public string score;
	public string source; 
}
