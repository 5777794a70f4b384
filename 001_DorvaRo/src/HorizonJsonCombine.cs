/*
 * Converts a compact server reply, whose objects and arrays hold bare values, into JSON with named
 * keys, taking the names from a key file chosen by the request's action parameter. GetJsonCombine
 * derives the key file name, ReadKeysFromFile loads lines of the form "name:key1,key2" into a
 * per-file cache, and Parse walks the body one character at a time, writing into the static
 * builder. chaStack records, for each open bracket, which key list and position to return to after
 * it closes. All state is static and reset in CombineSelfDefineJson, so one conversion has to
 * finish before the next starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Horizon;

// Request : action={action_name_read_from_hdc_table}
// Response : {"success",[{1000,1,"hero1",{200001,2}},{1000,1,"hero1",{200001,2}}] , 321 }


public class HorizonJsonCombine
{
    /// <summary>
    /// Output of the current conversion; cleared at the start of each one and read back as the
    /// result.
    /// </summary>
    static StringBuilder builder = new StringBuilder();

    static string sourceValue = "{\"success\", [{1000,1,\"hero1\",{200001,2}},{1000,1,\"hero1\",{200001,2}}], 321 }";
    public static Dictionary<string, Dictionary<string, List<string>>> keyDict = new Dictionary<string, Dictionary<string, List<string>>>();
    public static Dictionary<string, List<string>> keysDict = new Dictionary<string, List<string>>();
    /// <summary>
    /// One entry per bracket that is still open; popping it restores the parent's key list and
    /// position.
    /// </summary>
    public static Stack<StackCharInfo> chaStack = new Stack<StackCharInfo>();
    //  key : "file_path" , value : { "action_name" , {info} }
    public static Dictionary<string, Dictionary<string, List<string>>> fileJsonKeyDict = new Dictionary<string, Dictionary<string, List<string>>>();
    //filter queryString & extract the .txt file name
    public static string GetJsonCombine(string queryString, string receiveBody)
    {
        if (queryString == null)
        {
            return null;
        }

        if (receiveBody == null)
        {
            Debug.LogError("Receive body is null");
            return null;
        }

        int x = queryString.IndexOf("action=") + "action=".Length;
        // With no '&' after the action, end stays at the end of the string and the file name runs to
        // it; the loop only moves end when a later parameter exists.
        int start = x, end = queryString.Length;
        for (int i = start; i < queryString.Length; ++i)
        {
            if (queryString[i] == '&')
            {
                end = i;
                break;
            }
        }

        string jsonKeyFileName = queryString.Substring(start, end - start) + ".txt";

        var retString = CombineSelfDefineJson(jsonKeyFileName, receiveBody);
        return retString;
    }

    /// <summary>
    /// Parses from the key list named "result"; on any exception it logs the text around the
    /// failing position and the partial output, and returns null.
    /// </summary>
    public static string CombineSelfDefineJson(string filePath, string receiveBody)
    {
        builder.Length = 0;
        chaStack.Clear();
        if (!ReadKeysFromFile(filePath))
        {
            Debug.Log("Not exist the filePah : " + filePath);
            return null;
        }

        char[] source = receiveBody.ToCharArray();
        int c = 0;
        int arrayIndex = -1;

        try
        {
            Parse(fileJsonKeyDict[filePath], source, ref c, "result" , ref arrayIndex);
        }
        catch (Exception exception)
        {
            // Shows up to 50 characters before the failing position, clamped at the start of the
            // body.
            int index = c - 50;
            if (index < 0)
            {
                index = 0;
            }
            Debug.LogError("1. Not match, Exp Position : \n arrayIndex : " + c + " : Position :" + SafeSubstring(receiveBody, index, 50) + "(---@_" +
                SafeSubstring(builder.ToString(), builder.Length - 30, 30) + "_@---)" + SafeSubstring(receiveBody, index + 50, 100));
            Debug.LogError("2. Not match, Receive Body : \n" + receiveBody);
            Debug.LogError("3. Not match, BuilderString Place : " + builder.ToString());
            Debug.LogError("4. Not match, Excepiton Msg : \n" + exception.ToString());
            return null;
        }
        return builder.ToString();
    }

    /// <summary>
    /// Each non-blank line "name:k1,k2,k3" maps name to its ordered keys, for example
    /// "result:status,list,total". Lines split on Environment.NewLine only, a repeated name makes
    /// Add throw, and an existing cache entry is kept.
    /// </summary>
    public static bool ReadKeysFromFile(string fileName)
    {

        string allJson = GetFromCacheFile(fileName);
        if (allJson == null)
        {
            return false;
        }

        string[] lines = allJson.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
        foreach (var line in lines)
        {
            if (line.Trim() == string.Empty)
            {
                continue;
            }

            string[] split = line.Split(':');
            dic.Add(split[0], new List<string>(split[1].Split(',')));
        }
        // key : "FILE_PATH"  , value {"action_name" , {info} }
        if (!fileJsonKeyDict.ContainsKey(fileName))
        {
            fileJsonKeyDict.Add(fileName, dic);
        }

        return true;
    }

    /// <summary>
    /// Tries the "ClientData" cache first and then the loader's cache folder; returns null when
    /// neither yields text.
    /// </summary>
    public static string GetFromCacheFile(string tableName)
    {
        string txt = App.CacheFileSys.ReadFromCacheFile("ClientData", tableName);
        if (txt == null)
        {
            string transPath = App.ResMgr.Loader.CacheFolder + "/" + tableName;
            txt = App.CacheFileSys.ReadFile(transPath);
        }
        return txt;
    }


    /// <summary>
    /// Moves index past spaces, tabs, newlines and carriage returns, stopping at the end of the
    /// array.
    /// </summary>
    protected static void eatWhitespace(char[] json, ref int index)
    {
        while (index < json.Length)
        {
            if ((" \t\n\r".IndexOf(json[index])) == -1)
            {
                break;
            }
            index++;
        }
    }


    /// <summary>
    /// Frame of one open bracket; arrayIndex is the position in the parent key list at which the
    /// parent continues after this bracket closes.
    /// </summary>
    public class StackCharInfo
    {
        // value : '{' | '['
        public char c;
        // value : "action_name"
        public string objectKeyName;
        public int arrayIndex;
    }

    /// <summary>
    /// One call per token, recursing to the next. arrayIndex is the position of the last key used
    /// in the current list, -1 before the first. A nested object or array is named by the next key
    /// of its parent, and its own contents use the key list of that name.
    /// </summary>
    public static void Parse(Dictionary<string, List<string>> keyDict, char[] valueChars, ref int charIndex, string objectKeyName, ref int arrayIndex)
    {
        if (charIndex > valueChars.Length - 1)
        {
            return;
        }
        eatWhitespace(valueChars, ref charIndex);
        if (charIndex > valueChars.Length - 1)
        {
            return;
        }

        // Only the very first character opens the root object, which has no key name.
        if (valueChars[charIndex] == '{' && charIndex == 0)
        {
            StackCharInfo info = new StackCharInfo();
            info.c = '{';
            info.arrayIndex = arrayIndex;
            info.objectKeyName = objectKeyName;
            chaStack.Push(info);

            builder.Append('{');

            var objectIndex = -1;
            charIndex++;
            Parse(keyDict, valueChars, ref charIndex, objectKeyName, ref objectIndex);

        }
        else if (valueChars[charIndex] == '{' && charIndex != 0 && chaStack.Peek().c != '[')
        {
            StackCharInfo info = new StackCharInfo();
            info.c = '{';
            // Storing the incremented position lets the parent continue after this key once the
            // object closes.
            info.arrayIndex = arrayIndex + 1;
            info.objectKeyName = objectKeyName;
            chaStack.Push(info);

            builder.Append("\"");
            builder.Append(keyDict[objectKeyName][++arrayIndex]);
            builder.Append("\"");
            builder.Append(":");

            builder.Append('{');

            var objectIndex = -1;
            charIndex++;
            Parse(keyDict, valueChars, ref charIndex, keyDict[objectKeyName][arrayIndex], ref objectIndex);

        }
        //  [
        else if (valueChars[charIndex] == '[')
        {

            StackCharInfo info = new StackCharInfo();
            info.c = '[';
            info.arrayIndex = arrayIndex + 1;
            info.objectKeyName = objectKeyName;
            chaStack.Push(info);

            builder.Append("\"");
            builder.Append(keyDict[objectKeyName][++arrayIndex]);
            builder.Append("\"");
            builder.Append(":");

            builder.Append('[');
            var objectIndex = -1;
            charIndex++;
            Parse(keyDict, valueChars, ref charIndex, keyDict[objectKeyName][arrayIndex], ref objectIndex);
        }
        else if (valueChars[charIndex] == '{' && chaStack.Peek().c == '[')
        {
            StackCharInfo info = new StackCharInfo();
            info.c = '{';
            info.arrayIndex = arrayIndex;
            info.objectKeyName = objectKeyName;
            chaStack.Push(info);

            charIndex++;
            builder.Append('{');
            var objectIndex = -1;
            Parse(keyDict, valueChars, ref charIndex, objectKeyName, ref objectIndex);
        }
        else if (IsData(valueChars[charIndex]))
        {
            // A token runs until the next structural character; quotes and trailing spaces are
            // copied as they are, so "success" stays a JSON string and 321 stays a number.
            int start = charIndex;
            while (IsData(valueChars[charIndex]))
            {
                charIndex++;
            }

            charIndex--;
            if (valueChars[charIndex + 1] == ',' || valueChars[charIndex + 1] == '}')
            {
                ++arrayIndex;
                builder.Append("\"");
                builder.Append(keyDict[objectKeyName][arrayIndex]);
                builder.Append("\"");
                builder.Append(":");
                builder.Append(valueChars, start, charIndex - start + 1);

                // The separator is written only when the source has a comma; the comma itself is
                // consumed by the ',' branch on the next call.
                if (valueChars[charIndex + 1] == ',')
                    builder.Append(" , ");

                charIndex++;
                Parse(keyDict, valueChars, ref charIndex, objectKeyName, ref arrayIndex);
            }
            else
            {
                HDebug.LogError("No right , or }:" + new string(valueChars, start, charIndex - start + 1));
            }
            return;
        }
        else if (valueChars[charIndex] == ',')
        {
            charIndex++;
            Parse(keyDict, valueChars, ref charIndex, objectKeyName, ref arrayIndex);
            return;
        }
        else if (valueChars[charIndex] == '}' || valueChars[charIndex] == ']')
        {
            builder.Append(valueChars[charIndex]);
            if (charIndex < valueChars.Length - 1 && valueChars[charIndex + 1] == ',')
                builder.Append(" , ");

            charIndex++;
            var info = chaStack.Pop();
            arrayIndex = info.arrayIndex;
            Parse(keyDict, valueChars, ref charIndex, info.objectKeyName, ref arrayIndex);
        }
    }

    /// <summary>
    /// Clamps start into the string and length to what remains; with a 20-character string, start
    /// -10 becomes 0.
    /// </summary>
    private static string SafeSubstring(string s, int start, int length)
    {
        start = Math.Max(0, Math.Min(start, s.Length));
        return s.Substring(start, Math.Min(length, s.Length - start));
    }

    /// <summary>
    /// True for any character except the five structural ones, so whitespace and quotes count as
    /// data.
    /// </summary>
    public static bool IsData(char c)
    {
        if ("{}[],".IndexOf(c) == -1)
        {
            return true;
        }
        return false;
    }

}
