/*
 * A column that holds two images and a flag. QueuePropertyRecord reads the images to decide which
 * one to draw for each row. Both images must be set before such rows are drawn, because a null
 * image there throws.
 */
using System.Windows.Forms;

namespace MusicTagWinApp.Containers
{
    class ProcessCodeContainer : IndexerCodeContainer
    {
        private System.Drawing.Image pool;
        private System.Drawing.Image m_Template;
        private bool m_Comparator;

        public ProcessCodeContainer()
        {
            // The flag starts false, and only DisableObject changes it afterwards.
            SetObject();
        }

        private void SetObject()
        {
            this.m_Comparator = false;
        }

        /// <summary>
        /// This image is drawn by QueuePropertyRecord when its flag is true. The image from
        /// CheckObject is used when the flag is false.
        /// </summary>
        public System.Drawing.Image LogoutObject()
        {
            return pool;
        }

        public void CustomizeObject(System.Drawing.Image task)
        {
            this.pool = task;
        }

        public System.Drawing.Image CheckObject()
        {
            return m_Template;
        }

        public void ValidateObject(System.Drawing.Image last)
        {
            this.m_Template = last;
        }

        public bool FlushObject()
        {
            return this.m_Comparator;
        }

        public void DisableObject(bool isdef)
        {
            m_Comparator = isdef;
        }

    }
}
