/*
 * A list-view column header that can be created with its caption text.
 */
using System;

namespace MusicTagWinApp.Common {
    class Attribute : System.Windows.Forms.ColumnHeader {
        public Attribute()
        {
        }

        public Attribute(string init)
        {
            Text = init;
        }
    }
}
