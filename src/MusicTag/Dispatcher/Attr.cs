/*
 * A list-view item that carries one extra string, set by AwakeDecorator and read by
 * ValidateDecorator, alongside its display text.
 */
using System.Windows.Forms;


namespace MusicTag.Dispatcher
{
    class Attr : ListViewItem
    {
        private string m_Publisher;
        public Attr() : base()
        {
          
        }

        public Attr(string asset)
        {
            this.Text = asset;
        }

        public string ValidateDecorator() { return this.m_Publisher; }
        public void AwakeDecorator(string key)
        {
            m_Publisher = key;
        }
    }
}
