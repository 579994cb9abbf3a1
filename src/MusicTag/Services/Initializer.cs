/*
 * A list view item that carries one extra string apart from its displayed Text. CallConsumer
 * stores the string and RunConsumer returns it.
 */
using System;
using System.Windows.Forms;

namespace MusicTag.Services
{
    class Initializer : ListViewItem
    {
        private String _Definition;

        public Initializer()
        {
        }

        /// <summary>
        /// Sets only the displayed text, so the extra string stays null.
        /// </summary>
        public Initializer(string item)
        {
            this.Text = item;
        }

        public string RunConsumer()
        {
            return _Definition;
        }

        public void CallConsumer(string init)
        {
            this._Definition = init;
        }
    }
}
