/*
 * A column header that holds two images and a flag, which starts as false.
 * ProccesorContainerDescriptor.DoDraw draws RunToken's image when its own flag is true and
 * ConcatToken's image otherwise.
 */
using MusicTag.Models;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    class Object : Event
    {
        private Image m_Val;
        private Boolean importer;
        private Image comparator;
        public Object()
        {
            this.importer = false;
        }

        public Image RunToken()
        {
            return this.m_Val;
        }

        public void LoginToken(Image instance)
        {
            this.m_Val = instance;
        }

        public Image ConcatToken()
        {
            return this.comparator;
        }

        public void ConnectToken(Image setup)
        {
            this.comparator = setup;
        }

        public Boolean CustomizeToken()
        {
            return this.importer;
        }

        /// <summary>
        /// ProccesorContainerDescriptor.DoDraw does not read this flag. It uses its own flag
        /// instead.
        /// </summary>
        public void VerifyToken(Boolean isasset)
        {
            this.importer = isasset;
        }
    }
}
