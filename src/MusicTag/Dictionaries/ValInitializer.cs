/*
 * Converts text character by character through a table loaded from serialized resource bytes,
 * optionally replacing dictionary phrases first. Two shared instances are built at type
 * initialization from two resource blobs and handed out by ChangeStub and AssetStub. InvokeStub
 * pulls successive phrase matches from a BridgeInitializer, maps the gaps between them with
 * MapStub and appends each match's first replacement unmapped, while CustomizeStub applies only
 * the character table.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using MusicTag.Composer;
using MusicTag.Tasks;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.ChineseUtils;
using MusicTagWinApp.Properties;
using MusicTagWinApp.States;

namespace MusicTag.Dictionaries {
    partial class ValInitializer {

        private static readonly ValInitializer viewConverter = new ValInitializer(Resources.ViewStub());
        private static readonly ValInitializer readConverter = new ValInitializer(Resources.ReadStub());
        /// <summary>
        /// Indexed by code point minus U+4E00, so it must hold at least 20902 entries to cover
        /// U+4E00 through U+9FA5.
        /// </summary>
        private char[] charMap;
        private ProxyInitializer phrases;
        /// <summary>
        /// Length of the longest phrase key loaded, never below 2.
        /// </summary>
        private int maxPhraseLength;

        public static ValInitializer ChangeStub ()
        {
            return viewConverter;
        }

        public static ValInitializer AssetStub ()
        {
            return readConverter;
        }

        private ValInitializer (byte[] bytes)
        {
            // Set before LoadPhrases runs, since LoadPhrases only ever raises it.
            maxPhraseLength = 2;
            StopResolver(this);
            using (MemoryStream ms = new MemoryStream(bytes)) {
                MappingChars mappingChars = new BinaryFormatter().Deserialize(ms) as MappingChars;
                charMap = mappingChars.chars.ToCharArray();
                LoadPhrases(mappingChars.lexemics);
            }
        }

        /// <summary>
        /// Each entry is "key=value"; empty lines, lines starting with '#' and lines without '='
        /// are skipped. Only the text between the first and second '=' becomes the value, so
        /// "ab=cd=ef" stores "cd" under "ab".
        /// </summary>
        private void LoadPhrases (String[] reference)
        {
            this.phrases = new ProxyInitializer();
            foreach (String value in reference) {
                if (value.Length == 0) {
                    continue;
                }
                if (value.StartsWith('#'.ToString())) {
                    continue;
                }
                String[] parts = value.Split('=');
                if (parts.Length >= 2) {
                    // Keeps the running maximum, e.g. keys "ab" then "abcd" leave it at 4.
                    this.maxPhraseLength = this.maxPhraseLength < parts[0].Length ? parts[0].Length : this.maxPhraseLength;
                    ValidateResolver(this.phrases, new ThreadItemComp(parts[0], new string[] { parts[1] }));
                }
            }
        }

        /// <summary>
        /// Only U+4E00 through U+9FA5 are looked up; e.g. U+4E01 returns charMap[1], and every
        /// other character is returned unchanged.
        /// </summary>
        public char MapStub (char param)
        {
            if (param >= '\u4E00' && param <= '\u9FA5') {
                return charMap[param - '\u4E00'];
            }
            return param;
        }

        private void AppendMapped (string text, StringBuilder builder)
        {
            // Null and empty segments add nothing to the builder.
            if (String.IsNullOrEmpty(text)) {
                return;
            }
            foreach (char c in text) {
                builder.Append(MapStub(c));
            }
        }

        public String InvokeStub (String first)
        {
            // Null, empty and whitespace-only input is returned as is, without a phrase lookup.
            if (String.IsNullOrWhiteSpace(first)) {
                return first;
            }
            BridgeInitializer bridge = phrases.getWord(first) as BridgeInitializer;
            StringBuilder sb = new StringBuilder(first.Length);
            int i = 0;
            String word;
            // Each match carries its start in _InterceptorInitializer; the text from i up to that
            // start is mapped, the replacement appended, and i moved past the match. For "xABy"
            // with a match "AB" at 1, "x" is mapped, the replacement appended, i becomes 3, and
            // "y" is mapped after the loop.
            while ((word = bridge.ConcatStub()) != null) {
                AppendMapped(first.Substring(i, bridge._InterceptorInitializer - i), sb);
                // The replacement is appended as stored, not passed through MapStub; a null from
                // ConnectStub appends nothing.
                IncludeResolver(sb, bridge.ConnectStub(0));
                i = bridge._InterceptorInitializer + word.Length;
            }

            // 处理剩下的字母
            if (i < first.Length) {

                AppendMapped((string)ListResolver(first, i), sb);
            }

            return sb.ToString();
        }

        public String CustomizeStub (String value)
        {
            // Reading stops at end of input (-1) and also at a U+0000 character, since the test is
            // > 0.
            StringReader reader = new StringReader(value);
            StringWriter writer = new StringWriter();
            try {
                int c;
                while ((c = reader.Read()) > 0) {
                    writer.Write(MapStub((char)c));
                }
                return writer.ToString();
            } catch (Exception ex) {
                ResolveResolver(PrintResolver("convertnomatch error:", ex.Message));
                return value;
            }
        }

        /// <summary>
        /// Casts both arguments and passes them to ErrorDefinitionAttribute.ComputeStub; other
        /// argument types throw InvalidCastException.
        /// </summary>
        internal static void ValidateResolver (Object dictionary, Object item)
        {
            ErrorDefinitionAttribute.ComputeStub((ProxyInitializer)dictionary, (ThreadItemComp)item);
        }
        /// <summary>
        /// Cast-and-call helpers used by the instance methods above; a wrong argument type throws
        /// InvalidCastException.
        /// </summary>
        internal static Object IncludeResolver (Object builder, Object text) { return ((StringBuilder)builder).Append((string)text); }
        internal static Object ListResolver (Object text, int start) { return ((string)text).Substring(start); }
        internal static Object PrintResolver (Object first, Object second) { return ((string)first) + ((string)second); }
        internal static void ResolveResolver (Object message) { Console.WriteLine((string)message); }
    }
}
