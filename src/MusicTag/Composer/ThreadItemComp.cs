using System.Runtime.CompilerServices;
using System.Text;

namespace MusicTag.Composer
{
    /// <summary>Holds a key together with its values.
    /// </summary>    
    class ThreadItemComp
    {
        private string customerInitializer;

        private string[] resolverInitializer;

        /// <summary>Gets the key.</summary>
        /// <returns>The key.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SortField()
        {
            return customerInitializer;
        }

        /// <summary>Gets the values stored for the key.</summary>  
        /// <returns>A string array, containing the values.</returns>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] ListField()
        {
            return resolverInitializer;
        }
        /// <summary>
        ///   Returns the key followed by its values, separated by tabs.
        /// </summary>
        /// <returns> string representation (human readable) </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.Append(customerInitializer);

            // Throws if the values array is null; an empty array yields just the key.
            for (int i = 0; i < resolverInitializer.Length; i++)
            {
                // Tab-separated like the lines AddStub parses, so the output can be read back in.
                sb.Append("\t");
                sb.Append(resolverInitializer[i]);
            }

            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertResolver()
        { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CustomizeIssuer()
        { return false; }

    }
}
