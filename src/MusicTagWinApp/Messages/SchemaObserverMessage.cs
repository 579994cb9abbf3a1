/*
 * A plain message with one long and three string public fields, and no behaviour.
 */
namespace MusicTagWinApp.Messages
{
    /// <summary>
    /// 記事のメッセージ
    /// </summary>
    class SchemaObserverMessage
    {
        public long _SingletonMock;
        public string creatorMock;
        public string tokenMock;
        public string codeMock;
    }
}
