using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MusicTag.Composer
{
    /// <summary>
    /// Lyric (LRC) text operations: reformat timetags, remove timetags, delete lines of blank text,
    /// delete head tags, and merge a translation into the original lyric.
    /// </summary>
    internal static class MessageMapper
    {
        private static readonly Regex m_TimeRules = new Regex(@"^\[(\d+):(\d+)(?:[.:](\d+))?\]");
        private static readonly Regex m_HeadRules = new Regex(@"^\[[A-Za-z]+:.*\]\s*$");

        /// <summary>
        /// One lyric line: its timetags (in milliseconds and as written), its text, and whether it
        /// is a head tag such as [ti:...] or [ar:...].
        /// </summary>
        private sealed class LineRules
        {
            public List<long> Times = new List<long>();
            public string Tags = "";
            public string Text;
            public bool Head;
        }

        private static List<LineRules> ParseRules(string lrc)
        {
            var lines = new List<LineRules>();
            foreach (string s in Regex.Split(lrc ?? "", "\r\n|\r|\n"))
            {
                var line = new LineRules { Text = s };
                Match m;
                while ((m = m_TimeRules.Match(line.Text)).Success)
                {
                    // "[01:02.5]" is 62.5 s: the fraction is read as its first three digits.
                    long frac = long.Parse((m.Groups[3].Value + "000").Substring(0, 3));
                    line.Times.Add((long.Parse(m.Groups[1].Value) * 60 + long.Parse(m.Groups[2].Value)) * 1000 + frac);
                    line.Tags += m.Value;
                    line.Text = line.Text.Substring(m.Length);
                }
                line.Head = line.Times.Count == 0 && m_HeadRules.IsMatch(s);
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// A line with several timetags becomes one line per timetag.
        /// </summary>
        private static List<LineRules> ExpandRules(List<LineRules> lines) =>
            lines.SelectMany(l => l.Times.Count < 2 ? new[] { l } : l.Times.Select(t => new LineRules { Times = { t }, Text = l.Text }).ToArray()).ToList();

        /// <summary>
        /// Each translation line goes right after the original line with the same time; the
        /// translation lines that match none are added at the end.
        /// </summary>
        private static List<LineRules> MergeRules(List<LineRules> orig, List<LineRules> trans)
        {
            var pending = trans.Where(l => !l.Head && !(l.Times.Count == 0 && string.IsNullOrWhiteSpace(l.Text))).ToList();
            var result = new List<LineRules>();
            foreach (var line in orig)
            {
                result.Add(line);
                foreach (var t in pending.Where(l => l.Times.Intersect(line.Times).Any()).ToList())
                {
                    result.Add(new LineRules { Times = line.Times, Tags = line.Tags, Text = t.Text });
                    pending.Remove(t);
                }
            }
            result.AddRange(pending);
            return result;
        }

        private static List<LineRules> JoinRules(string orig, string trans, bool dontOrig, bool expand)
        {
            Func<string, List<LineRules>> read = s => expand ? ExpandRules(ParseRules(s)) : ParseRules(s);
            if (string.IsNullOrWhiteSpace(trans))
            {
                return read(orig);
            }
            // With the original not wanted, the translation alone is the lyric.
            return dontOrig ? read(trans) : MergeRules(read(orig), read(trans));
        }

        private static string FormatRules(long ms) => $"[{ms / 60000:00}:{ms / 1000 % 60:00}.{ms % 1000 / 10:00}]";

        /// <summary>
        /// Writes the lines back. Reformatting puts the lines without timetags first and the timed
        /// lines after them in time order, each with one [mm:ss.xx] tag; text-only drops tags.
        /// </summary>
        private static string RenderRules(List<LineRules> lines, bool reformat, bool deleteBlank, bool deleteHead, bool textOnly)
        {
            bool timed = lines.Any(l => l.Times.Count > 0);
            IEnumerable<LineRules> body = reformat
                ? lines.Where(l => l.Times.Count == 0).Concat(lines.Where(l => l.Times.Count > 0).OrderBy(l => l.Times[0]))
                : lines;
            var output = new List<string>();
            foreach (var l in body)
            {
                bool blank = string.IsNullOrWhiteSpace(l.Text);
                if (l.Head ? deleteHead || textOnly : blank && (deleteBlank || (reformat && timed && l.Times.Count == 0)))
                {
                    continue;
                }
                string tags = textOnly ? "" : reformat && l.Times.Count > 0 ? FormatRules(l.Times[0]) : l.Tags;
                output.Add(tags + l.Text);
            }
            return string.Join("\r\n", output);
        }

        /// <summary>
        /// Reformats the timetags; optionally deletes the timed lines of blank text and the head
        /// tags.
        /// </summary>
        public static string NewRules(string lrc, bool deleteBlank, bool deleteHead) =>
            RenderRules(ExpandRules(ParseRules(lrc)), true, deleteBlank, deleteHead, false);

        /// <summary>
        /// Removes the timetags and head tags, leaving the lyric text in time order.
        /// </summary>
        public static string StopRules(string lrc) =>
            RenderRules(ExpandRules(ParseRules(lrc)), true, false, true, true);

        /// <summary>
        /// Merges the translation and removes the timetags.
        /// </summary>
        public static string CheckRules(string orig, string trans, bool dontOrig) =>
            RenderRules(JoinRules(orig, trans, dontOrig, true), true, false, true, true);

        /// <summary>
        /// Merges the translation and leaves the lines as written.
        /// </summary>
        public static string DisableRules(string orig, string trans, bool dontOrig) =>
            RenderRules(JoinRules(orig, trans, dontOrig, false), false, false, false, false);

        /// <summary>
        /// Merges the translation and reformats as <see cref="NewRules"/> does.
        /// </summary>
        public static string PrepareRules(string orig, string trans, bool deleteBlank, bool deleteHead, bool dontOrig) =>
            RenderRules(JoinRules(orig, trans, dontOrig, true), true, deleteBlank, deleteHead, false);
    }
}
