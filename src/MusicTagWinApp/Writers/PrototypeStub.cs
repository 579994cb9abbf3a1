/*
 * Specializes the trie node for string-array values, the node type IssuerTagListener fills. Its
 * char lookups only forward to the base, getWord returns a CallbackTagListener in place of a plain
 * BridgeStub, and TestPredicate returns the values stored at this node.
 */
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Listeners;

namespace MusicTagWinApp.Writers
{
    partial class PrototypeStub : ListenerDescriptorAdapter<string[]>
    {
        public PrototypeStub() : base()
        {
        }

        /// <summary>
        /// The int argument becomes the node's state byte in the base constructor.
        /// </summary>
        public PrototypeStub(char asset, int mapsize, string[] dir) :
            base(asset, mapsize, dir)
        { }

        public override ListenerDescriptorAdapter<string[]> get(char config)
        {
            return getBranch(config);
        }

        public override ListenerDescriptorAdapter<string[]> getBranch(char i)
        {
            return base.getBranch(i);
        }

        public override BridgeStub<string[]> getWord(string last)
        {
            return getWord(last.ToCharArray());
        }

        public override BridgeStub<string[]> getWord(char[] item)
        {
            return new CallbackTagListener(this, item);
        }

        public string[] TestPredicate()
        {
            return StartPredicate();
        }
        static internal bool TestVal()
        {
            return true;
        }
        static internal bool StopVal()
        {
            return false;
        }
    }
}
