/*
 * Player account data: PlayerInfo holds level, experience and currency balances under
 * PlayerInfoVO, RoleInfo carries an untyped data object, and RandomNameVO holds male and female
 * names as jagged string arrays.
 */
using System;
using DorvaRo;
using UnityEngine;
using Horizon;

public class PlayerInfo
{
	public int id;
	public int user_id;
	public string nickname;
	public int level;
	public int experience;
	public int experience_limit;
	public int gold;
	public int energy;
	public int diamond;
	public int silver;
	public int copper;			
	public int role;
}


public class PlayerInfoVO : BaseVO
{
	public PlayerInfo data;
}

public class RoleInfo : BaseVO
{
	public System.Object data;
}

public class RandomNameVO
{
  public string[][] male;
  public string[][] female;
}
