/*
 * Holds process-wide static state for the session: version strings, locale, device and login
 * identifiers, server addresses and the selected server environment. There is no instance data, so
 * every reader shares the same values, and OnDestroy resets only uid and world. The selected
 * environment name drives GetGameID and IsProductServer by string comparison. currentTimestamp
 * combines the local clock with the stored deltaTime offset.
 */
using System.Collections.Generic;
using System;
using DorvaRo;
using CommonUtilities;

public class ApplicationVO
{
    static public string gameVersion = "0.0.0";
	static public string stringVersion = "0.0.0";
	static public string gdsVersion = "0.0.0";
    static public string locale = "en";

    static public string UDID = "231004";
    static public string mobileId = string.Empty;

    static public string uid = null;
    static public string world;
    static public string loginToken;
    static public string apiServer;
    static public string rootServer;
    static public string appUrl;
    static public string cdnUrl;

    static public string naid = string.Empty;

    static public string gangster;
    static public string sessionId;

    static public string playerId;

    static public string capitalId;

	static public string waterDragonOutpostId;

    static public int serverTimeStamp;

    static public int deltaTime;

    /// <summary>
    /// Keys are the environment names that can be selected; each value is a base URL ending in a
    /// slash.
    /// </summary>
    public static Dictionary<string, string> serverDict = new Dictionary<string, string> {
        { "test", "http://192.168.133.10/public/" },
        { "Alpha(w2)", "https://w2.cardserver.example/cardserver/public/" },
		{ "Beta", "https://beta.gameserver.example/public/" },
        { "Delta", "https://delta.gameserver.example/public/" },
        { "Audio", "https://stage.gameserver.example/public/" },
        { "Prod", "https://www.gameserver.example/public/" },
        { "W1", "https://w1.cardserver.example/cardserver/public/" },
        { "W3", "https://w3.cardserver.example/cardserver/public/" },
        { "W4", "https://w4.cardserver.example/cardserver/public/" },
        { "W5", "https://w5.cardserver.example/cardserver/public/" },
        { "W6", "https://w6.cardserver.example/cardserver/public/" },
        { "W7", "https://w7.cardserver.example/cardserver/public/" },
        { "W8(Hotfix)", "https://w8.cardserver.example/cardserver/public/" }

    };
    static public string serverSelected = "Dev";

    static public string item_group;
    public static int currentTimestamp()
    {
        // Adds deltaTime to the local Unix time, so a local time of 1000 with a deltaTime of -3
        // gives 997; deltaTime is 0 until something assigns it.
        return Utils.ToUnixTime(DateTime.Now) + deltaTime;
    }

    public static void OnDestroy()
    {
        uid = null;        
        world = null;
    }

    public static string GetGameID()
    {
        // The comparison is exact and case-sensitive, so any other value, including the default
        // "Dev", falls through to the default ID.
        if (serverSelected == "Prod")
        {
            return "PROD_GAME_ID";
        }
        else if (serverSelected == "Delta")
        {
            return "DELTA_GAME_ID";
        }
        else
        {
            return "DEFAULT_GAME_ID";
        }
    }

    public static bool IsProductServer()
    {
        return serverSelected == "Prod";
    }
}
