/*
 * A subitem that holds a Control reference, stored with StartVal and returned by AddVal. Its
 * DoDraw paints nothing and returns the offset it was given, so a drawing chain continues at the
 * same x position.
 */
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using System.Windows.Forms;

namespace MusicTagWinApp.Containers
{
    class CallbackDecoratorContainer : CreatorPrinterConsumer
    {
        private Control _Proxy;
        public CallbackDecoratorContainer() : base()
        {
        }
        public Control AddVal() { return this._Proxy; }
        public void StartVal(Control value)
        {
            this._Proxy = value;
        }


        public override int DoDraw(DrawListViewSubItemEventArgs key, int resultoffset, DecoratorGetterID pool)
        {
            return resultoffset;
        }

      
    }
}
