/*
 * A list-view item carrying one extra string, which SelectToken sets and PopToken reads back.
 */
namespace MusicTag.Candidates {
    class IdentifierContainerCandidate : System.Windows.Forms.ListViewItem {
        /// <summary>
        /// Null until SelectToken is called, and PopToken returns it unchanged.
        /// </summary>
        string customer;

        public IdentifierContainerCandidate()
        {
        }

        public IdentifierContainerCandidate(string key) : 
                this()
        {
            Text = key;
        }

        public string PopToken()
        {
            return customer;
        }

        public void SelectToken(string item)
        {
            this.customer = item;
        }
    }
}
