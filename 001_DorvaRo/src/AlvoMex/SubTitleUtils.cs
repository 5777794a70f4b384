using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace AlvoMex
{
    /// <summary>
    /// Subtitle list of the current video and the text to show at the player's position. Entry 0 of
    /// the list is always "no subtitle"; the others are subtitle files (.srt, .ass, .ssa) lying beside
    /// the video under the same name. The chosen file is read into timed cues, and the text is looked
    /// up by the position the player reports.
    /// </summary>
    public class SubTitleUtils
    {
        public class SubTitleData
        {
            public string name;
            public string path;
        }

        class Cue
        {
            public int start;
            public int end;
            public string text;
        }

        /// <summary>What getSubTitleText returns when no text is due.</summary>
        const string NoText = "NULL";

        static readonly string[] Extensions = { ".srt", ".ass", ".ssa" };

        private static SubTitleUtils _Instance;
        public static SubTitleUtils Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SubTitleUtils();
                }
                return _Instance;
            }
        }

        readonly List<SubTitleData> _SubTitles = new List<SubTitleData>();
        List<Cue> _Cues = new List<Cue>();
        int _CurIndex = 0;

        public SubTitleUtils()
        {
            ResetList();
        }

        public List<SubTitleData> GetSubTitleList()
        {
            return _SubTitles;
        }

        void ResetList()
        {
            _SubTitles.Clear();
            _SubTitles.Add(new SubTitleData { name = "无字幕", path = string.Empty });
            _Cues = new List<Cue>();
            _CurIndex = 0;
        }

        /// <summary>
        /// Starts the list of a new video from the player's info. Tracks inside the video are not
        /// offered: the device player reports none that can be read here.
        /// </summary>
        public void parseSubtitle(object infoParam)
        {
            ResetList();
            if (infoParam != null)
            {
                BFPlayerCommon.Log("parseSubtitle info " + infoParam);
            }
        }

        /// <summary>
        /// Adds the subtitle files beside a local video: same name, a subtitle extension.
        /// </summary>
        public void addSubtitlePlug(string moviePath)
        {
            if (string.IsNullOrEmpty(moviePath) || moviePath.Contains("://"))
            {
                return;
            }
            try
            {
                string dir = Path.GetDirectoryName(moviePath);
                string baseName = Path.GetFileNameWithoutExtension(moviePath);
                if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                {
                    return;
                }
                foreach (string ext in Extensions)
                {
                    string path = Path.Combine(dir, baseName + ext);
                    if (File.Exists(path) && !_SubTitles.Exists(p => p.path == path))
                    {
                        _SubTitles.Add(new SubTitleData { name = Path.GetFileName(path), path = path });
                    }
                }
            }
            catch (Exception e)
            {
                BFPlayerCommon.LogWarning("addSubtitlePlug " + e.Message);
            }
        }

        /// <summary>
        /// Chooses entry index (0: none) and reads its cues.
        /// </summary>
        public void setSubTitleIndex(AndroidJavaObject player, int index)
        {
            _Cues = new List<Cue>();
            _CurIndex = 0;
            if (index <= 0 || index >= _SubTitles.Count)
            {
                return;
            }
            _CurIndex = index;
            try
            {
                _Cues = ReadCues(_SubTitles[index].path);
            }
            catch (Exception e)
            {
                BFPlayerCommon.LogWarning("setSubTitleIndex " + e.Message);
            }
        }

        /// <summary>
        /// The text due at the player's current position, or "NULL".
        /// </summary>
        public string getSubTitleText(AndroidJavaObject player)
        {
            if (player == null || _CurIndex == 0 || _Cues.Count == 0)
            {
                return NoText;
            }
            int pos = player.Call<int>("getCurrentPosition");
            return GetTextAt(pos);
        }

        string GetTextAt(int pos)
        {
            StringBuilder sb = null;
            foreach (Cue cue in _Cues)
            {
                if (pos >= cue.start && pos < cue.end)
                {
                    if (sb == null)
                    {
                        sb = new StringBuilder(cue.text);
                    }
                    else
                    {
                        sb.Append('\n').Append(cue.text);
                    }
                }
            }
            return sb == null ? NoText : sb.ToString();
        }

        static List<Cue> ReadCues(string path)
        {
            string text = File.ReadAllText(path);
            if (path.EndsWith(".srt", StringComparison.OrdinalIgnoreCase))
            {
                return ParseSrt(text);
            }
            return ParseAss(text);
        }

        static readonly Regex SrtTime = new Regex(@"(\d+):(\d+):(\d+)[,.](\d+)\s*-->\s*(\d+):(\d+):(\d+)[,.](\d+)");

        /// <summary>
        /// SRT: blocks of an index line, "hh:mm:ss,mmm --> hh:mm:ss,mmm" and text lines, split by
        /// empty lines.
        /// </summary>
        static List<Cue> ParseSrt(string text)
        {
            List<Cue> cues = new List<Cue>();
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            Cue cur = null;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                Match m = SrtTime.Match(line);
                if (m.Success)
                {
                    cur = new Cue
                    {
                        start = ToMs(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value),
                        end = ToMs(m.Groups[5].Value, m.Groups[6].Value, m.Groups[7].Value, m.Groups[8].Value),
                        text = string.Empty
                    };
                    cues.Add(cur);
                }
                else if (line.Length == 0)
                {
                    cur = null;
                }
                else if (cur != null)
                {
                    cur.text = cur.text.Length == 0 ? StripTags(line) : cur.text + "\n" + StripTags(line);
                }
            }
            cues.RemoveAll(c => c.text.Length == 0);
            return cues;
        }

        static readonly Regex AssTime = new Regex(@"^(\d+):(\d+):(\d+)[.](\d+)$");

        /// <summary>
        /// ASS/SSA: "Dialogue:" lines of the [Events] section; the fields are named by its "Format:"
        /// line (Start, End, Text, the last one).
        /// </summary>
        static List<Cue> ParseAss(string text)
        {
            List<Cue> cues = new List<Cue>();
            string[] format = null;
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("Format:", StringComparison.OrdinalIgnoreCase))
                {
                    format = line.Substring(7).Split(',');
                    for (int i = 0; i < format.Length; i++)
                    {
                        format[i] = format[i].Trim();
                    }
                    continue;
                }
                if (format == null || !line.StartsWith("Dialogue:", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string[] fields = line.Substring(9).Split(new[] { ',' }, format.Length);
                if (fields.Length < format.Length)
                {
                    continue;
                }
                int startIdx = Array.IndexOf(format, "Start");
                int endIdx = Array.IndexOf(format, "End");
                int textIdx = Array.IndexOf(format, "Text");
                if (startIdx < 0 || endIdx < 0 || textIdx < 0)
                {
                    continue;
                }
                Match ms = AssTime.Match(fields[startIdx].Trim());
                Match me = AssTime.Match(fields[endIdx].Trim());
                if (!ms.Success || !me.Success)
                {
                    continue;
                }
                string body = Regex.Replace(fields[textIdx], @"\{[^}]*\}", string.Empty).Replace("\\N", "\n").Replace("\\n", "\n").Trim();
                if (body.Length == 0)
                {
                    continue;
                }
                cues.Add(new Cue
                {
                    start = ToMs(ms.Groups[1].Value, ms.Groups[2].Value, ms.Groups[3].Value, ms.Groups[4].Value),
                    end = ToMs(me.Groups[1].Value, me.Groups[2].Value, me.Groups[3].Value, me.Groups[4].Value),
                    text = body
                });
            }
            return cues;
        }

        static string StripTags(string line)
        {
            return Regex.Replace(line, "<[^>]*>", string.Empty);
        }

        /// <summary>The fraction is read as a decimal fraction of a second ("5" in ASS is 50 ms).</summary>
        static int ToMs(string h, string m, string s, string frac)
        {
            int ms = (int)Math.Round(double.Parse("0." + frac, CultureInfo.InvariantCulture) * 1000);
            return ((int.Parse(h) * 60 + int.Parse(m)) * 60 + int.Parse(s)) * 1000 + ms;
        }
    }
}
