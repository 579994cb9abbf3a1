/*
 * A ListViewItem base class that carries an extra string alongside the item's displayed text.
 * SelectService reads the string and DestroyService replaces it.
 */
using System;
using System.Windows.Forms;

namespace MusicTag.Listeners
{
    class OrderListListener : ListViewItem
    { 

        private String _Definition;

        public OrderListListener()
        {
        }

        public OrderListListener(String value)
        {
            this.Text = value;
        }

        public String SelectService()
        {
            return this._Definition;
        }

        public void DestroyService(String init)
        {
            this._Definition = init;
        }
    }
}
