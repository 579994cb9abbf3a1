/*
 * A column that holds a Control. StartObject stores the control, hides it and sets its Tag to the
 * string "not_init", and InitObject returns it.
 */
using MusicTagWinApp.Containers;
using System;
using System.Windows.Forms;

namespace MusicTagWinApp.Writers
{
    class Advisor : IndexerCodeContainer
    {
        private Control _Reg;

        public Advisor()
        {
        }

        public Advisor(String res)
        {
            this.Text = res;
        }

        public Control InitObject()
        {
            return _Reg;
        }

        public void StartObject(Control def)
        {
            this._Reg = def;
            // A null argument throws NullReferenceException here, after the field has already been
            // set.
            this._Reg.Visible = false;
            _Reg.Tag = "not_init";
            return;
        }
    }
}
