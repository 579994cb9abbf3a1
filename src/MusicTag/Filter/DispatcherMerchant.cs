/*
 * Converts text through a per-instance character table and a dictionary of replacement entries.
 * Two shared instances are built from resource data and handed out by ListRegistry and
 * LoginRegistry. DeleteRegistry loads key=value lines into a dictionary object. ValidateRegistry
 * then scans input with a tokenizer from that dictionary, replaces each matched key with its first
 * value, and passes the text between matches through OrderRegistry, which remaps CJK ideographs
 * via paramsMerchant. RestartRegistry applies only the character remapping.
 */
using MusicTag.Licensing;
using MusicTag.Visitors;
using MusicTagWinApp.Mocks;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Structs;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace MusicTag.Filter
{
    partial class DispatcherMerchant
    {
        #region 静態変数構文

        /// <summary>
        /// Built once during type initialization; every ListRegistry caller gets this same
        /// instance.
        /// </summary>
        static readonly DispatcherMerchant newRegistryInstance = new DispatcherMerchant(MusicTagWinApp.Properties.Resources.NewRegistry);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherMerchant ListRegistry()
        {
            return newRegistryInstance;
        }

        static readonly DispatcherMerchant assetRegistryInstance = new DispatcherMerchant(MusicTagWinApp.Properties.Resources.AssetRegistry);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherMerchant LoginRegistry()
        {
            return assetRegistryInstance;
        }

        #endregion 静態変数構文

        char[] paramsMerchant;
        CustomerMerchant algoMerchant;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteRegistry(string[] lines)
        {
            // Each call starts a fresh dictionary, so entries from an earlier call are discarded
            // rather than merged.
            algoMerchant = new CustomerMerchant();

            foreach (string line in lines)
            {
                if (line.Length == 0 || line.StartsWith('#'.ToString()))
                    continue;

                // Split breaks at every '=' but only the first two pieces are used, so for "a=b=c"
                // the value is "b" and "c" is dropped.
                string[] details = line.Split('=');
                if (details.Length < 2)
                    continue;

                // _SystemMerchant keeps the longest key length seen so far; keys "ab" then "abcd"
                // leave it at 4.
                _SystemMerchant = _SystemMerchant < details[0].Length ? details[0].Length : _SystemMerchant;
                InvocationProductStruct.CloneRegistry(algoMerchant, new ReaderMock(details[0], new string[] { details[1] }));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public char OrderRegistry(char i)
        {
            // Only characters in U+4E00..U+9FA5 are looked up, at index i - 0x4E00, so
            // paramsMerchant needs at least 0x51A6 entries; U+4E01 reads index 1, and every other
            // character passes through unchanged.
            return i >= 0x4E00 && i <= 0x9FA5 ? paramsMerchant[i - 0x4E00] : i;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AppendConverted(string key, StringBuilder pol)
        {
            if (string.IsNullOrEmpty(key))
                return;

            for (int i = 0; i < key.Length; i++)
            {
                char c = key[i];
                pol.Append(OrderRegistry(c));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ValidateRegistry(string info)
        {
            TokenizerMerchant tokenizer;
            StringBuilder builder;
            int pos = 0;

            if (string.IsNullOrWhiteSpace(info))
                return info;

            // The tokenizer keeps its scan state between CalcRegistry calls, so a new one is taken
            // for each input string.
            tokenizer = algoMerchant.getWord(info) as TokenizerMerchant;
            builder = new StringBuilder(info.Length);

            while (true)
            {
                string orig;
                if ((orig = tokenizer.CalcRegistry()) == null)
                {
                    // Once no match remains, the tail after the last match still needs remapping;
                    // pos equal to the length means nothing is left.
                    if (pos < info.Length)
                        AppendConverted(info.Substring(pos), builder);
                    break;
                }

                // objectMerchant holds the start index of the match just returned, and the gap
                // from pos up to it is copied with remapping. With info "xKEYy" and key "KEY"
                // found at 1, this appends converted "x", then the key's first value, and pos
                // becomes 4.
                AppendConverted(info.Substring(pos, tokenizer.objectMerchant - pos), builder);
                // Appends the first value of the entry; when the entry has no value this is null
                // and nothing is appended.
                builder.Append(tokenizer.InstantiateRegistry(0));
                pos = tokenizer.objectMerchant + orig.Length;
            }

            return builder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RestartRegistry(string spec)
        {
            StringReader br = new StringReader(spec);
            StringWriter wr = new StringWriter();
            try
            {
                int c;
                // The loop needs a positive value, so it ends at the end of input (-1) and also at
                // a U+0000 character, which leaves any text after that character out of the
                // result.
                while ((c = br.Read()) > 0)
                {
                    wr.Write(OrderRegistry((char)c));
                }
                return wr.ToString();
            }
            catch (Exception ex)
            {
                // On any exception the message goes to the console and the input is returned
                // unchanged.
                Console.WriteLine("convertnomatch error:" + ex.Message);
                return spec;
            }
        }

        int _SystemMerchant;
    }
}
