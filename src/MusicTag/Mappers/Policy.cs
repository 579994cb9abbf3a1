/*
 * An abstract sub-item whose DoDraw takes a draw position and returns the position after its
 * content, so sub-items can be drawn one after another from left to right.
 */
using MusicTagWinApp.Common;
using System;
using System.Windows.Forms;

namespace MusicTag.Mappers
{
    abstract partial class Policy : ListViewItem.ListViewSubItem
    {
        public abstract int DoDraw(DrawListViewSubItemEventArgs init, int length_ivk, Event proc);

        public Policy() : base()
        {
            // The string is set to empty before GetModel(this) is called, so it is never null.
            _Rules = "";
            GetModel(this);
        }

        private String _Rules;

        public string CalcToken()
        {
            return _Rules;
        }

        public void CheckToken(String info)
        {
            _Rules = info;
        }

    }
}
