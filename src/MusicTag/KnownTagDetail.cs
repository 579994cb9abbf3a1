/*
 * Pairs a tag identifier with its KnownTagType and an edit permission; the properties can be set
 * only through the constructor.
 */
namespace MusicTag
{
    public class KnownTagDetail
    {
        public string Identifier { get; private set; }
        public KnownTagType TagType { get; private set; }
        public bool AllowEdit { get; private set; }

        public KnownTagDetail(string identifier, KnownTagType tagType, bool allowEdit)
        {
            Identifier = identifier;
            TagType = tagType;
            AllowEdit = allowEdit;
        }
    }
}
