/*
 * Specialises the trie node for string-array payloads. Branch lookups defer to the base class,
 * while both getWord overloads return a MusicTag.Mappers.ContextDispatcher, so word lookups
 * started from this node use that type instead of the base GetterDispatcher.
 */
using System.Runtime.CompilerServices;
using MusicTagWinApp.Workers;
using TP = MusicTag.Instances;

namespace MusicTag.Wrappers
{
    internal class ConnectionThreadWrapper : MusicTagWinApp.Workers.FieldMethodWorker<string[]>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionThreadWrapper()
        {
        }

        /// <summary>
        /// The character becomes the node's key, the int its state byte (TagDispatcher passes 1 for
        /// path nodes and 3 for nodes carrying a value), and the array its payload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionThreadWrapper(char init, int insert_CONNECTIONAt, string[] third)
            : base(init, insert_CONNECTIONAt, third)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FieldMethodWorker<string[]> @get(char value)
        {
            return getBranch(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FieldMethodWorker<string[]> getBranch(char param)
        {
            return base.getBranch(param);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TP.GetterDispatcher<string[]> getWord(string spec)
        {
            // Routes through the char[] overload so that both entry points produce the same
            // ContextDispatcher.
            return getWord(spec.ToCharArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TP.GetterDispatcher<string[]> getWord(char[] res)
        {
            return new MusicTag.Mappers.ContextDispatcher(this, res);
        }

        /// <summary>
        /// Returns the node's payload, which is null for nodes that TagDispatcher inserted only as
        /// path steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] RateParser()
        {
            return PushParser();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QueryConnection()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunConnection()
        {
            return false;
        }
    }
}
