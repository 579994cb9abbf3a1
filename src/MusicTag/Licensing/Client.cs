/*
 * A list-view item that adds one Image reference to the text and string value it inherits from
 * OrderListListener.
 */
using MusicTag.Mappers;
using MusicTagWinApp.Common;
using System;
using System.Windows.Forms;
using MusicTag.Listeners;

namespace MusicTag.Licensing
{
    class Client : OrderListListener 
    {
        private System.Drawing.Image serializer;

        public Client()
        {

        }

        /// <summary>
        /// Only the text is set here, so the image stays null until InterruptService is called.
        /// </summary>
        public Client(String item) : base()
        {
            this.Text = item;
        }

        public Client(System.Drawing.Image item)
        {
            this.serializer = item;
        }

        public System.Drawing.Image PublishService()
        {
            return this.serializer;
        }

        public void InterruptService(System.Drawing.Image reference)
        {
            this.serializer = reference;
        }
    }
}
