/*
 * Converts Chinese text using a per-character table and a phrase tree, both read from a serialized
 * byte array. Two shared instances are built from resource bytes when the type is first used, and
 * the static accessors return them. PushVisitor replaces the phrase matches that the tree finds
 * and sends the text around them through the character table. CalculateVisitor uses only the
 * table, one character at a time.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Bridges;
using MusicTagWinApp.ChineseUtils;
using MusicTagWinApp.Consumers;

namespace MusicTagWinApp.Serialization
{
    class ClientDic
    {
        private int maxKeyLength = 2;
        /// <summary>
        /// Indexed by code point minus 0x4E00, as read in CustomizeVisitor.
        /// </summary>
        private char[] charMap;
        private RefObserverSerializer wordTree;

        private static readonly ClientDic simplifiedToTraditional = new ClientDic(Resources.GetVisitor());//完整版简转繁
        private static readonly ClientDic traditionalToSimplified = new ClientDic(Resources.RemoveBridge());//精简版繁转简

        public static ClientDic VerifyVisitor()
        {
            return simplifiedToTraditional;
        }
        public static ClientDic ListVisitor()
        {
            return traditionalToSimplified;
        }
        
        private ClientDic(byte[] instance)
        {
            
            using (MemoryStream messageStream = new MemoryStream(instance))
            {
                BinaryFormatter binFormat = new BinaryFormatter();
                // The payload must deserialize to MappingChars. Its chars string becomes the
                // table, and its lexemics lines feed the phrase tree.
                MappingChars map=binFormat.Deserialize(messageStream) as MappingChars;
                charMap = map.chars.ToCharArray();
                LoadLexemes(map.lexemics);
            }
                
        }

        private void LoadLexemes(string[] def)
        {
            wordTree = new RefObserverSerializer();
            foreach (string item in def)
            {
                // Empty lines and lines starting with '#' are skipped, as are lines without '='
                // further down.
                if (item.Length == 0) continue;
                if (item.StartsWith('#'.ToString())) continue;

                // Only the first two parts are used, so "ab=cd=ef" adds key "ab" with the single
                // replacement "cd".
                string[] parm = item.Split('=');
                if (parm.Length < 2) continue;

                // Keeps the longest key length seen, starting from 2.
                maxKeyLength = maxKeyLength < parm[0].Length ? parm[0].Length : maxKeyLength;
                ParamsSchemaBridge.CallVisitor(wordTree, new RuleDic(parm[0], new string[] { parm[1] }));
            }
        }
        public char CustomizeVisitor(char param)
        {

            // Only 0x4E00 to 0x9FA5 is mapped, so the table needs 20,902 entries. For example,
            // 0x4E01 reads index 1. Any other character is returned unchanged.
            if (param >= 0x4e00 && param <= 0x9fa5)
            {
                return charMap[param - 0x4e00];
            }
            return param;
        }
        private  void AppendConverted(string setup, StringBuilder attr)
        {
            if (string.IsNullOrEmpty(setup))
            {return;}

            foreach (char item in setup)
            {
                attr.Append(CustomizeVisitor(item));
            }
        }
        public string PushVisitor(string config)
        {
            // Null, empty or whitespace-only input is returned as it is.
            if (string.IsNullOrWhiteSpace(config))
            {
                return config;
            }
            UtilsDic interceptorDic = wordTree.getWord(config) as UtilsDic;
            StringBuilder sb = new StringBuilder(config.Length); 

            string param;
            int writer = 0;
            while ((param = interceptorDic.OrderVisitor()) != null)
            {
                // Text from the end of the previous match up to this match's position goes through
                // the table. For "ABCD" with "BC" matched at 1, this appends the converted "A",
                // then the replacement, and writer becomes 3.
                AppendConverted(config.Substring(writer, interceptorDic._AdvisorDic - writer), sb);
                sb.Append(interceptorDic.AwakeVisitor(0));
                writer = interceptorDic._AdvisorDic + param.Length;
            }

            // Converts whatever follows the last match, which is "D" in the example above.
            if (writer < config.Length)
            {
                AppendConverted(config.Substring(writer), sb);
            }

            return sb.ToString();
        }

        public string CalculateVisitor(string instance)
        {
            StringReader streamReader = new StringReader(instance);
            StringWriter sw = new StringWriter();

            try
            {
                int ch;
                // Read returns -1 at the end of the text, which ends the loop.
                while ((ch = streamReader.Read()) > 0)
                {

                    sw.Write(CustomizeVisitor((char)ch));
                }
                return sw.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine("convertnomatch error:" + e.Message);
                return instance;
            }
        }
    }
}
