/*
 * Holds one custom tag entry: an identifier fixed at construction, a changeable value, and a flag
 * that marks the entry for removal.
 */
namespace MusicTag
{
    public class CustomTagValue
    {
        public string Identifier { get; private set; }
        public string Value { get; set; }

        public bool IsMarkedForRemoval { get; set; }

        /// <summary>
        /// Value stays null here, and the entry starts unmarked for removal.
        /// </summary>
        public CustomTagValue(string identifier)
        {
            Identifier = identifier;
            IsMarkedForRemoval = false;
        }

        public CustomTagValue(string identifier, string value, bool markedForRemoval = false)
        {
            Identifier = identifier;
            Value = value;
            IsMarkedForRemoval = markedForRemoval;
        }
    }
}
