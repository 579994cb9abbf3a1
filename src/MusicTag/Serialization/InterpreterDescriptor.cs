/*
 * One name entry; MoveInfo searches artist text for its authenticationDescriptor.
 */
namespace MusicTag.Serialization
{
    class InterpreterDescriptor
    {

        public long tokenizerDescriptor;
        public string authenticationDescriptor;
        public string singletonDescriptor;
        public string _PageDescriptor;
    }
}
