/*
 * A column header that holds two images and a flag. ReaderItemComp.DoDraw casts its column to this
 * type and draws the InsertVal image for a true value and the ConnectVal image for a false one, so
 * both images must be set before such cells are drawn.
 */
using MusicTagWinApp.Identifiers;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Containers
{
    internal class Parser : DecoratorGetterID  
    {
        private Image _Comparator;
        private Image m_Observer;
        private bool test;
        public Parser() : base() 
        {
            this.AssetVal();
        }

        private void AssetVal()
        {
            this.test = false;
        }
        public Image InsertVal() { return this._Comparator; }
        public void CollectVal(Image init)
        {
            this._Comparator = init;
        }

        public Image ConnectVal() { return this.m_Observer; }
        public void RunVal(Image v)
        {
            this.m_Observer = v;
        }

        /// <summary>
        /// The flag starts false through AssetVal in the constructor and changes only through
        /// ConcatVal.
        /// </summary>
        public bool CalculateVal() { return this.test; }
        public void ConcatVal(bool calctask)
        {
            this.test = calctask;
        }
    }

}
