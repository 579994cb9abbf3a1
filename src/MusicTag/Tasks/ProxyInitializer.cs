using MusicTagWinApp.Consumers;
using System.Runtime.CompilerServices;
using MusicTag.Tasks;
using MusicTagWinApp.States;

namespace MusicTag.Tasks
{
    /// <summary>
    ///   Simple initializer based class that performs lookups and stores data.
    /// </summary>
    internal class ProxyInitializer : DicInitializer<string[]>
    {
        /// <summary>initializes a new instance of the ProxyInitializer class</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProxyInitializer()
        { }

        /// <summary>initializes a new instance of the ProxyInitializer class</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProxyInitializer(char key,
            int num_b, string[] state) : base(key, num_b, state)
        {

        }

        /// <summary>
        ///   Given a char, find its match or null if it isn't there yet.
        ///   Runs in O(log k) where k is the number of children that this
        ///   Initializer has.
        /// </summary>
        /// <param name = "info"> char to find populated Initializer on </param>
        /// <returns> DicInitializer </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DicInitializer<string[]> @get(char info)
        {
            return getBranch(info);
        }

        /// <summary>
        /// Gets the branch associated with the specified key.
        /// </summary>
        /// <param name="reference">the key to search for.</param>
        /// <returns>the branch associated with the key, or null if not found.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DicInitializer<string[]> getBranch(char reference)
        {
            return base.getBranch(reference);
        }

        /// <summary>
        /// Retrieves a ObjectPoolTask object associated with the specified identifier.
        /// </summary>
        /// <param name="ident">The identifier for the ObjectPoolTask object you wish to retrieve.</param>
        /// <returns>The ObjectPoolTask object associated with the specified identifier.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ObjectPoolTask<string[]> getWord(string ident)
        {
            return getWord(ident.ToCharArray());
        }

        /// <summary>
        /// Retrieves an ObjectPoolTask object that corresponds to the specified character array.
        /// </summary>
        /// <param name="ident">The character array used as an identifier for the desired ObjectPoolTask.</param>
        /// <returns>An ObjectPoolTask object that corresponds to the specified character array.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ObjectPoolTask<string[]> getWord(char[] ident)
        {
            // Returns a BridgeInitializer rather than the base lookup, so lookups on this tree use
            // that type.
            return new BridgeInitializer(this, ident);
        }

        /// <summary>Returns the values stored in this node.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] DeleteStub()
        {
            // Values here are the tab-separated fields stored at a word node; null at intermediate
            // nodes.
            return PopStub();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NewResolver()
        { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareResolver()
        { return false; }
    }
}
