/*
 * Shows a form's progress on its Windows taskbar button through an ITaskbarList4 instance, sending
 * values and states against the form's window handle and doing nothing once the form is disposed.
 */
using MusicTagWinApp.Win32.Taskbar;
using System.Windows.Forms;

namespace MusicTagWinApp.Filters
{
    internal class CreatorProduct
    {
        private readonly ITaskbarList4 m_ParamProduct;
        /// <summary>
        /// Last state sent; it starts null so the first PrintAdapter call always differs from it
        /// and is sent.
        /// </summary>
        private TaskbarProgressBarStatus? m_AttributeProduct;
        private Form consumerProduct;
        private ITaskbarList4 LogoutAdapter()
        {
            return m_ParamProduct;
        }

        /// <summary>
        /// idx_instance is sent as the completed amount and rowvis as the total.
        /// </summary>
        public void ForgotAdapter(int idx_instance, int rowvis)
        {
            if (!consumerProduct.IsDisposed)
            {
                LogoutAdapter().SetProgressValue(consumerProduct.Handle, (ulong)idx_instance,
                    (ulong)rowvis);
            }
        }

        public void PrintAdapter(TaskbarProgressBarStatus instance)
        {
            if (LogoutClient())
            {
                if (!consumerProduct.IsDisposed)
                {
                    // Skips sending a state that equals the last one sent.
                    if (m_AttributeProduct != instance)
                    {
                        LogoutAdapter().SetProgressState(consumerProduct.Handle, instance);
                        m_AttributeProduct = instance;
                    }
                }
            }
        }
        /// <summary>
        /// Always returns true, so PrintAdapter's outer check never blocks.
        /// </summary>
        internal static bool LogoutClient()
        {
            return true;
        }

        internal static bool TestClient()
        {
            return false;
        }
    }
}
