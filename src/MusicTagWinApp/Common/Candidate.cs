/*
 * A list view item that adds an Image field to the string carried by its base class. The
 * constructor or UpdateConsumer sets the image and ForgotConsumer reads it.
 */
using MusicTag.Services;
using MusicTagWinApp.Containers;
using System;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    class Candidate : Initializer
    {
        private System.Drawing.Image m_Expression;

        public Candidate()
        {
        }

        public Candidate(String i)
        {

            this.Text = i;
        }

        /// <summary>
        /// Does not set Text and stores only the image.
        /// </summary>
        public Candidate(System.Drawing.Image setup)
        {
            this.m_Expression = setup;
        }

        public System.Drawing.Image ForgotConsumer()
        {
            return this.m_Expression;
        }

        public void UpdateConsumer(System.Drawing.Image config)
        {
            this.m_Expression = config;
        }
    }
}
