/*
 * Extends Attr with an Image that can be set at construction or through ListDecorator and read
 * with SortDecorator.
 */
using MusicTag.Dispatcher;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Containers
{
    class IdentifierDecoratorContainer : Attr
    {
        private Image m_Customer;
        public IdentifierDecoratorContainer():base()
        {
           
        }

        public IdentifierDecoratorContainer(string item)
        {
            this.Text = item;
        }

        /// <summary>
        /// Only the image is set here; the item's text keeps its default value.
        /// </summary>
        public IdentifierDecoratorContainer(Image v)
        {
            this.m_Customer = v;
        }

        public Image SortDecorator() { return this.m_Customer; }
        public void ListDecorator(Image reference)
        {
            this.m_Customer = reference;
        }
    }
}
