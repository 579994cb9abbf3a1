/*
 * Holds a set of public fields next to a read-only artist list and album, and turns some of them
 * into display text. ConnectInfo joins the artist entries' _ClassParser values, each converted by
 * ObjectOrderProducer.CalcParams, with the ConnectorsArtists application setting between them.
 * CustomizeInfo maps the numeric valueParser code to a genre name, giving an empty string when the
 * code is null or has no name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MusicTagWinApp.Watchers;

namespace MusicTag.Licensing
{
    class ListenerIdentifierLicense
    {
        public long m_IteratorParser;
        public string _StateParser;
        public string _SchemaParser;
        private readonly List<MusicTag.Filter.AttrParserFilter> artists;
        private readonly CollectionParser album;
        /// <summary>
        /// Genre code read by CustomizeInfo; null yields an empty genre.
        /// </summary>
        public int? valueParser;
        public int? m_ReaderParser;
        public int? m_ProcParser;
        public string tokenDispatcher;
        public long? serviceDispatcher;
        public string _ProductDispatcher;
        public string m_InterpreterDispatcher;
        public string containerDispatcher;
        /// <summary>
        /// Hands out the list instance held in the field, so changes a caller makes to it show up
        /// in later ConnectInfo results.
        /// </summary>
        public List<MusicTag.Filter.AttrParserFilter> LoginInfo()
        {
            return artists;
        }

        public CollectionParser Album
        {
            get { return album; }
        }

        /// <summary>
        /// Entries with _ClassParser "A", " " and "B" give CalcParams("A"), the separator, then
        /// CalcParams("B"); null, empty or whitespace values are skipped entirely.
        /// </summary>
        public string ConnectInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (MusicTag.Filter.AttrParserFilter option in LoginInfo())
            {
                if (String.IsNullOrWhiteSpace(option._ClassParser))
                {
                    continue;
                }
                // The separator is added only once the builder already holds text, so none leads
                // the result; if the first kept value converts to an empty string, the next one
                // also gets no separator.
                if (0 < stringBuilder.Length)
                {
                    stringBuilder.Append(MusicTagWinApp.Properties.Settings.Default.ConnectorsArtists);
                }
                stringBuilder.Append(MusicTag.Producers.ObjectOrderProducer.CalcParams(option._ClassParser));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Codes 1 to 3, 15, 19 to 23, 27, 28, 31, 33, 34, 36, 37, 39, 50 and 65 have names; any
        /// other code, such as 4 or 40, returns an empty string.
        /// </summary>
        public string CustomizeInfo()
        {
            int? nullable = valueParser;
            if (!nullable.HasValue)
            {
                return "";
            }

            int num = nullable.GetValueOrDefault();
            if (num <= 39)
            {
                switch (num)
                {
                    case 1:
                        return "Pop";
                    case 2:
                        return "Classical";
                    case 3:
                        return "Jazz";
                    default:
                        // 15 maps to Blues here; codes up to 39 that match no case, such as 24,
                        // reach the break and fall through to the final empty return.
                        if (num != 15)
                        {
                            switch (num)
                            {
                                case 19:
                                    return "Country";
                                case 20:
                                    return "Dance";
                                case 21:
                                    return "Easy Listening";
                                case 22:
                                    return "Electronic";
                                case 23:
                                    return "Folk";
                                case 27:
                                    return "Latin";
                                case 28:
                                    return "Metal";
                                case 31:
                                    return "New Age";
                                case 33:
                                    return "R&B";
                                case 34:
                                    return "Rap";
                                case 36:
                                    return "Rock";
                                case 37:
                                    return "Soundtrack";
                                case 39:
                                    return "World Music";
                            }
                        }
                        else
                        {
                            return "Blues";
                        }

                        break;
                }
            }
            else if (num == 50)
            {
                return "Alternative";
            }
            else if (num == 65)
            {
                return "Religious";
            }

            return "";
        }

        /// <summary>
        /// Returns a fixed true with no checks.
        /// </summary>
        internal static bool ViewInitializer()
        {
            return true;
        }

        internal static bool CreateInitializer()
        {
            return false;
        }
    }
}
