/*
 * Converts text through a per-character lookup table, and IncludeIssuer first swaps listed phrases
 * for their replacements. Both tables come from one serialized MappingChars resource decoded in
 * the constructor. Two shared instances are built once from different resources and returned by
 * the static accessors.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Text;
using MusicTag.Strategies;
using MusicTagWinApp.ChineseUtils;
using MusicTagWinApp.Utilities;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Queues
{
    class ConfigurationSetterQueue
    {
        private static readonly ConfigurationSetterQueue CandidateIssuer = new ConfigurationSetterQueue(Resources.RestartIssuer());
        private static readonly ConfigurationSetterQueue MethodIssuer = new ConfigurationSetterQueue(Resources.GetIssuer());
        public static ConfigurationSetterQueue CompareIssuer() { return CandidateIssuer; }
        public static ConfigurationSetterQueue ConcatIssuer() { return MethodIssuer; }
        int RepetitionError = 2;
        private RequestError AdvisorError;
        char[] attributeError;
        ConfigurationSetterQueue(byte[] value)
        {
            using (MemoryStream ms = new MemoryStream(value))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder resolves only the MappingChars type name and throws
                // SerializationException for any other type in the stream.
                bf.Binder = new MappingCharsBinder();
                MappingChars obj = bf.Deserialize(ms) as MappingChars;
                attributeError = obj.chars.ToCharArray();
                CalcIssuer(obj.lexemics);
            }
        }
        /// <summary>
        /// Skips blank lines, lines starting with '#' and lines without '='. Only the text between
        /// the first and second '=' becomes the value, so "ab=cd=ef" stores key "ab" with value
        /// "cd".
        /// </summary>
        void CalcIssuer(string[] ident)
        {
            AdvisorError = new RequestError();
            foreach (var con in ident)
            {
                if (con.Length == 0 || con.StartsWith('#'.ToString()))
                {
                    continue;
                }
                var items = con.Split('=');
                if (items.Length<2)
                {
                    continue;
                }
                // Keeps the longest key length seen, never below 2; keys of lengths 1, 3 and 2
                // leave it at 3.
                RepetitionError = RepetitionError < items[0].Length ? items[0].Length : RepetitionError;
                RepositoryMockStrategy.UpdateIssuer(AdvisorError, new AnnotationReponseManager(items[0], new string[] { items[1] }));
            }
        }

        public char ReflectIssuer(char info)
        {
            // Only 0x4E00 through 0x9FA5 are remapped, indexed from 0x4E00, so the table needs
            // 20902 entries; U+4E01 reads entry 1, and other characters pass through.
            return (info >= 0x4E00 && info <= 0x9FA5) ? attributeError[info - 0x4E00] : info;
        }
        void StopIssuer(string i, StringBuilder b)
        {
            if (string.IsNullOrEmpty(i))
                return;

            string con = i;
            for (int idx = 0; idx < con.Length; idx++)
            {
                char info = con[idx];
                b.Append(ReflectIssuer(info));
            }
        }
        public string IncludeIssuer(string res)
        {
            if (string.IsNullOrWhiteSpace(res))
                return res;

            var advisor = AdvisorError.getWord(res) as AnnotationMockStrategy; StringBuilder b = new StringBuilder(res.Length);
            string args;
            int idx = 0;
            // Each match starts at _ProcessError. The gap since idx is mapped per character,
            // ForgotIssuer(0) is appended, and idx skips the key: for a 2-character key at 3,
            // characters 0 to 2 are mapped and idx becomes 5.
            while ((args = advisor.FillIssuer()) != null)
            {
                StopIssuer(res.Substring(idx, advisor._ProcessError - idx), b);
                b.Append(advisor.ForgotIssuer(0));
                idx = advisor._ProcessError + args.Length;
            }
            if (idx < res.Length)
                StopIssuer(res.Substring(idx), b);
            return b.ToString();
        }
        public string WriteIssuer(string v)
        {
            StringReader sr = new StringReader(v);
            StringWriter src = new StringWriter();
            try
            {
                int t;
                // Read returns -1 at end of input, and a U+0000 character also ends the loop; on
                // an exception the input is returned unchanged.
                while ((t = sr.Read()) > 0)
                {
                    src.Write(ReflectIssuer((char)t));
                }
                return src.ToString();
            }
            catch (Exception eWrite)
            {
                System.Console.WriteLine("convertnomatch error:" + eWrite.Message);
                return v;
            }
        }

        private sealed class MappingCharsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(MappingChars).FullName)
                    return typeof(MappingChars);
                throw new SerializationException("Unexpected type: " + typeName);
            }
        }
    }
};
