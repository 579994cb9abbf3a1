/*
 * Extends Attr with an ArrayList that can be passed at construction or through PostDecorator and
 * read with ExcludeDecorator.
 */
using MusicTag.Dispatcher;
using System.Collections;

namespace MusicTag.Filters
{
    class RegExpressionFilter : Attr
    {
        private ArrayList _Resolver;
        public RegExpressionFilter() : base()
        {
         
        }

        public RegExpressionFilter(string res)
        {
            this.Text = res;
        }

        /// <summary>
        /// This constructor sets only the list; the item text keeps its default value.
        /// </summary>
        public RegExpressionFilter(ArrayList value) 
        {
            this._Resolver = value;
        }

        public ArrayList ExcludeDecorator() { return this._Resolver; }
        public void PostDecorator(ArrayList spec)
        {
            this._Resolver = spec;
        }
    }
}
