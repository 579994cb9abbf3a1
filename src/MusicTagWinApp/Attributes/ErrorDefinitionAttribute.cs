using System.Runtime.CompilerServices;
using MusicTagWinApp.Consumers;
using MusicTag.Tasks;

namespace MusicTagWinApp.Attributes
{
    /// <summary>Fills a ProxyInitializer with keys and their values.</summary>
    internal class ErrorDefinitionAttribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ComputeStub(MusicTag.Tasks.ProxyInitializer value,
            MusicTag.Composer.ThreadItemComp b)
        {
            // Adds the item's key with its values as a word of the tree.
            StartStub(value, b.SortField(), b.ListField());
        }

        /// <summary>initializes a new instance of the ErrorDefinitionAttribute class</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorDefinitionAttribute()
        {
        }

        /// <summary>
        ///   Parses out the specified line and adds the key with its values.
        ///   Value can be formatted like:
        ///
        ///   key \t value \t value \t ...
        /// </summary>
        /// <param name = "i"> initializer to add all values to </param>
        /// <param name = "result"> Line to add </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddStub(MusicTag.Tasks.ProxyInitializer i, string result)
        {
            string[] set;

            string[] m_SchemaReflector;

            // A line without tabs yields one element, giving the key an empty value array.
            set = result.Split(new[] { '\t' });

            result = set[0];

            // Example: "a\tb\tc" stores key "a" with values {"b", "c"}.
            m_SchemaReflector = new string[set.Length - 1];

            for (int count = 1; count < set.Length; count++)
            {
                m_SchemaReflector[count - 1] = set[count];
            }

            StartStub(i, result, m_SchemaReflector);
        }

        /// <summary>
        ///   fill in a word and its intermediate initializers or retrieve them if they already exist
        /// </summary>
        /// <param name = "task"> root initializer to add the word to </param>
        /// <param name = "counter"> word to add </param>
        /// <param name = "param"> values stored at the word </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartStub(ProxyInitializer task, string counter, params string[] param)
        {
            // An empty key adds nothing, because the loop never runs.
            DicInitializer<string[]> initializer = task;

            char[] mi = counter.ToCharArray();

            for (int set = 0; set < mi.Length; set++)
            {
                if (mi.Length != set + 1)
                {
                    // Intermediate nodes carry null values; an existing child keeps its own value.
                    initializer.FillStub(new ProxyInitializer(mi[set], 1, null));
                }
                else
                {
                    initializer.FillStub(new ProxyInitializer(mi[set], 3, param));
                }
                // Reads the child back because FillStub may keep an existing node with that char.
                initializer = initializer.getBranch(mi[set]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetResolver()
        { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PopResolver()
        { return false; }
    }
}
