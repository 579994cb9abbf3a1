/*
 * A text-only sub-item whose DoDraw draws nothing and returns the starting x unchanged, so it adds
 * no width to the drawing position.
 */
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using System.Windows.Forms;


namespace MusicTagWinApp.Resolver
{
    class Predicate : ConsumerItemList
    {
        public Predicate()
        {
        }

        public Predicate(string key)
        {
            this.Text = key;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs key, int vis_X, IndexerCodeContainer consumer)
        {
            return vis_X;
        }
    }
}
