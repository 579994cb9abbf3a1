/*
 * Adds entries to a character trie rooted at a ConnectionThreadWrapper, where each entry is a key
 * string and a string-array payload. Entries come either from a ResolverAuthenticationQueue or
 * from one tab-separated line, and both paths end in ReadParser, which walks the key one character
 * at a time.
 */
using System.Runtime.CompilerServices;
using XP = MusicTag.Queues;
using ZP = MusicTag.Wrappers;
using RD = MusicTagWinApp.Workers;

namespace MusicTag.Polices
{
    internal class TagDispatcher
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AssetParser(ZP.ConnectionThreadWrapper instance, XP.ResolverAuthenticationQueue second)
        {
            ReadParser(instance, second.ChangeParser(), (string[])CalculateConnection(second));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PostParser(ZP.ConnectionThreadWrapper asset, string col)
        {
            if (IncludeConnection()){
                // The first field is the key and the rest become the payload: "ab\tx\ty" gives key
                // "ab" and ["x","y"], while a line with no tab gives an empty payload.
                string[] items = col.Split('\t');
                string[] args = new string[items.Length - 1];
                for (int i = 1; i < items.Length; i++)
                {
                    args[i - 1] = items[i];
                }
                ReadParser(asset, items[0], args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadParser(ZP.ConnectionThreadWrapper info, string reg, params string[] param)
        {
            RD.FieldMethodWorker<string[]> ctx = info;
            char[] tokens = reg.ToCharArray();

            for (int i = 0; i < tokens.Length; i++)
            {
                // Only the last character gets state 3 and the payload; earlier characters go in
                // with state 1, which ReflectParser merges into any existing node without erasing
                // its value.
                if (tokens.Length == i + 1)
                {
                    ctx.ReflectParser(new ZP.ConnectionThreadWrapper(tokens[i], 3, param));
                }
                else
                {
                    ctx.ReflectParser(new ZP.ConnectionThreadWrapper(tokens[i], 1, null));
                }

                // Descends into the child just merged, which ReflectParser guarantees exists; an
                // empty key skips the loop and leaves the trie untouched.
                ctx = ctx.getBranch(tokens[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateConnection(object a)
        {
            return ((XP.ResolverAuthenticationQueue)a).CalcParser();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IncludeConnection()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CloneConnection()
        {
            return false;
        }
    }
}
