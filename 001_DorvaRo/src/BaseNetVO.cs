/*
 * Response header fields shared by the list and navigation reply classes that extend it.
 */
using UnityEngine;

public class BaseNetVO
{
	public string state;
	public string status_msg;
	public string version;
	public string channel;
	public string date;
	public string language;
	public string data_type;
}
