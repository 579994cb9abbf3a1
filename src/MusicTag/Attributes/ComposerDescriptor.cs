/*
 * Splits a combined artist string into known names: MoveInfo reads _IssuerDescriptor through
 * DatabaseMapper.PostContainer, strips out each _MappingDescriptor name found in it, and joins the
 * found names with the configured artist connector. The split is kept only if nothing but slashes
 * and spaces remains; otherwise the original text is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTag.Serialization;
using MusicTagWinApp.Instances;

namespace MusicTag.Attributes
{
    /// <summary>
    /// Desriptor for artists.
    /// </summary>
    class ComposerDescriptor
    {
        public string _MessageDescriptor;
        public string utilsDescriptor;
        public string wrapperDescriptor;
        public string parserDescriptor;
        public string _StatusDescriptor;
        public string m_CallbackDescriptor;
        public string _IssuerDescriptor;
        public int? m_InvocationDescriptor;
        public int? writerDescriptor;
        public string m_SerializerDescriptor;
        public string importerDescriptor;
        public string _AttrDescriptor;
        public long? m_ReponseDescriptor;
        public string m_AlgoDescriptor;
        public string _RecordDescriptor;
        public string _EventDescriptor;
        public string m_ContextDescriptor;
        public string helperDescriptor;
        public int _VisitorDescriptor;
        public string _FacadeDescriptor;
        public string MoveInfo()
        {
            StringBuilder builder;
            String testString;
            char[] testCharArray;
            char c;
            int i = 0;

            builder = new StringBuilder();
            string artist = DatabaseMapper.PostContainer(_IssuerDescriptor, "");

            // List order sets the output order, and each name removes all its occurrences before
            // later names are tried, so a name contained in a longer one can eat part of it.
            foreach (InterpreterDescriptor dictionary in _MappingDescriptor)
            {
                if (String.IsNullOrWhiteSpace(dictionary.authenticationDescriptor)) continue;

                testString = artist.Replace(dictionary.authenticationDescriptor, "");
                if (artist == testString) continue;

                // The connector goes only between names, never before the first one.
                if (builder.Length > 0) builder.Append(MusicTagWinApp.Properties.Settings.Default.ConnectorsArtists);
                builder.Append(dictionary.authenticationDescriptor);
                artist = testString;
            }

            testCharArray = artist.ToCharArray();

            // Example: "A / B" with names A and B leaves " / ", giving A, connector, B; "A / C"
            // with only A leaves " / C", so the original string is returned.
            while (i < testCharArray.Length)
            {
                c = testCharArray[i];
                if ((c != '/') && (c != ' ')) return _IssuerDescriptor;
                i++;
            }
            return builder.ToString();
        }
        public List<InterpreterDescriptor> _MappingDescriptor = new List<InterpreterDescriptor>();
        internal static bool AddStatus()
        {
            return true;
        }

        internal static bool UpdateStatus()
        {
            return false;
        }
    }
}
