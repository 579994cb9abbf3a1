/*
 * Draws a boolean subitem as one of two images held by the column. IncludeVal stores the flag and
 * also writes its text form into the base class string. DoDraw draws the Parser's InsertVal image
 * for true and its ConnectVal image for false, centers it vertically, and returns the offset past
 * it plus a 2-pixel gap.
 */
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTag.Composer
{
    class ReaderItemComp : CreatorPrinterConsumer
    {
        private bool _Instance;
        public ReaderItemComp() : base()
        {
        }

        public bool PopVal() { return this._Instance; }
        public void IncludeVal(bool isasset)
        {
            this._Instance = isasset;
            this.InstantiateVal(isasset.ToString());
        }


        public override int DoDraw(DrawListViewSubItemEventArgs key, int next_selection, DecoratorGetterID third)
        {
            // The column passed in must be a Parser, or this cast throws InvalidCastException.
            Parser comp = (Parser)third;
            Image image;
            if (this.PopVal())
            {
                image = comp.InsertVal();
            }
            else
            {
                image = comp.ConnectVal();
            }
            // The chosen image is used without a null check, so it must be set on the Parser
            // before drawing.
            int top = key.Bounds.Y + key.Bounds.Height / 2 - image.Height / 2;
            key.Graphics.DrawImage(image, next_selection, top, image.Width, image.Height);
            next_selection += image.Width + 2;
            return next_selection;
        }
    }
}
