/*
 * A column header holding one control, which CheckQueue attaches hidden and with a marker Tag.
 */
using System;

namespace MusicTag.Consumers {
    class DicContainerConsumer : MusicTagWinApp.Common.Attribute {
        System.Windows.Forms.Control specification;

        public DicContainerConsumer()
        {
        }

        public DicContainerConsumer(string res)
        {
            Text = res;
        }

        public System.Windows.Forms.Control DisableQueue()
        {
            return this.specification;
        }

        /// <summary>
        /// v must be non-null, because Visible and Tag are set on it right away.
        /// </summary>
        public void CheckQueue(System.Windows.Forms.Control v)
        {
            specification = v;
            specification.Visible = false;
            specification.Tag = "not_init";
        }
    }
}
