/*
 * Guild payloads under BaseVO: creating a guild returns the new guild_id, member and search
 * requests return arrays under a data field, and leaving adds nothing.
 */
using System;
 
public class CreateGuildInfoVO : BaseVO
{
  public GuildIDInfo data;
}

/// <summary>
/// Guild ID info
/// </summary>
public class GuildIDInfo
{
  public int guild_id;
}

public class GuildMemberInfo
{
	public int guild_id;
	public int player_id;
	public int position;
	/// <summary>
	/// Member timestamps and guild create_time are DateTime values, which is why System is
	/// imported.
	/// </summary>
	public DateTime create_time;
	public DateTime update_time;
  public int level;
  public string nickname;
}

public class GuildMemebersData
{
  public GuildMemberInfo[] members;
}

public class GuildMembersVO : BaseVO
{	
  public GuildMemebersData data;
}

public class GuildInfo
{
  
  public int id;
  public string name;
  public int flag;
  public string description;
  public int num_of_member;
  public int level;
  public int auth;
  public DateTime create_time;
}

public class GuildListInfo
{
  public GuildInfo[] guilds;
}

public class SearchGuildVO : BaseVO
{
  public GuildListInfo data;
}

public class LeaveGuildVO : BaseVO
{  
}
