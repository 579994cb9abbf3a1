/*
 * A column header that holds a Control.
 */
using MusicTagWinApp.Identifiers;
using System.Windows.Forms;

namespace MusicTagWinApp.States
{
    class HelperStatus : DecoratorGetterID
    {
        private Control writer;
        public HelperStatus() : base()
        {
            
        }
        

        public HelperStatus(string res):base()
        {
            this.Text = res;
        }

        public Control CustomizeVal() { return this.writer; }
      
        /// <summary>
        /// Storing a control hides it and sets its Tag to the string "not_init". A null argument
        /// throws NullReferenceException after the field has been assigned.
        /// </summary>
        public void ChangeVal(Control control)
        {
            this.writer = control;
            this.writer.Visible = false;
            this.writer.Tag = "not_init";
        }
    }
}
