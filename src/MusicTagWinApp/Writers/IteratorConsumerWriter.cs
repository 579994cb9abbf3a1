/*
 * A list view item that adds an ArrayList to the string carried by its base class. The constructor
 * or ExcludeConsumer sets the list and FindConsumer returns it unchanged.
 */
using MusicTag.Services;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using System.Collections;
using System.Windows.Forms;

namespace MusicTagWinApp.Writers
{
    class IteratorConsumerWriter : Initializer
    {
        private ArrayList m_Manager;

        public IteratorConsumerWriter()
        {
        }

        public IteratorConsumerWriter(string init)
        {
            this.Text = init;
        }

        /// <summary>
        /// Keeps the caller's list reference, so changes the caller makes to it are seen through
        /// FindConsumer. Text is not set.
        /// </summary>
        public IteratorConsumerWriter(ArrayList item)
        {
            this.m_Manager = item;
        }

        public ArrayList FindConsumer()
        {
            return this.m_Manager;
        }

        public void ExcludeConsumer(ArrayList i)
        {
            this.m_Manager = i;
        }
    }
}
