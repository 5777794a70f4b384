/*
 * Describes login data. LoginInfo holds the user and token, and LoginVO holds the server reply
 * with update entries, each listing resources to fetch.
 */
using UnityEngine;
using DG.Tweening;

public class LoginInfo
{
    public int userId;
    /// <summary>
    /// Defaults to world 1 unless assigned.
    /// </summary>
    public int worldId = 1;
    public string access_token;
}
public class LoginVO : BaseVO
{
    public int user_id;
    public string access_token;
    public int update;
    public UpdateInfo[] update_info;
}

public class UpdateInfo
{
    public string version;
    public string package;
    public UpdateResource[] resource;
}

public class UpdateResource
{
    public string id;
    public string load_url;
    public string config_file;
}
