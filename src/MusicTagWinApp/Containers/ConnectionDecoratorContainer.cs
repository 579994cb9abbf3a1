/*
 * A subitem with only optional text. Its DoDraw draws nothing and hands back the incoming offset,
 * so it adds no width to a row of drawn images.
 */
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using System.Windows.Forms;

namespace MusicTagWinApp.Containers
{
    class ConnectionDecoratorContainer : CreatorPrinterConsumer
    {
        public ConnectionDecoratorContainer() : base()
        {
        }

        public ConnectionDecoratorContainer(string key)
        {
            this.Text = key;
        }


        public override int DoDraw(DrawListViewSubItemEventArgs asset, int versioncaller, DecoratorGetterID helper)
        {
            return versioncaller;
        }

       
    }
}
