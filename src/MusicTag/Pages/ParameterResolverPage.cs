/*
 * A column header that holds one Control. Attaching a control through ValidateToken hides it and
 * sets its Tag to a fixed marker string.
 */
using System.Windows.Forms;
using MusicTagWinApp.Common;

namespace MusicTag.Pages
{
    class ParameterResolverPage : Event
    {

        public ParameterResolverPage()
        {
        }

        public ParameterResolverPage(string ident)
        {
            this.Text = ident;
        }

        private Control tokenizer;
        public Control ResetToken()
        {
            return tokenizer;
        }

        /// <summary>
        /// Any control attached earlier is not restored. Only the new control is hidden and tagged.
        /// </summary>
        public void ValidateToken(Control reference)
        {
            tokenizer = reference;
            tokenizer.Visible = false;
            tokenizer.Tag = "not_init";
        }
    }
}
