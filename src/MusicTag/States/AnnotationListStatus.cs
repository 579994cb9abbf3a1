/*
 * Gathers strings into capped text: the first twenty CheckService calls each add a line, later
 * calls add one "..." marker, and ToString returns the text.
 */
using System;
using System.Text;

namespace MusicTag.States
{
    class AnnotationListStatus
    {
        public void CheckService(string config)
        {
            if (RateInterceptor())
                return;
            // At 20 the count stops rising, so later calls take the else branch, where EndsWith
            // keeps "..." from repeating.
            if (WriteService() < 20)
            {
                utils.Append(config + "\n");
                var count = WriteService();
                ComputeService(count + 1);
            }
            else if (!utils.ToString().EndsWith("..."))
                utils.Append("...");
        }


        /// <summary>
        /// Lines appended so far; only ComputeService changes it.
        /// </summary>
        private int m_Facade;

        public int WriteService()
        {
            return m_Facade;
        }

        private void ComputeService(int next_param)
        {
            m_Facade = next_param;
        }

        private StringBuilder utils = new StringBuilder();

        public override string ToString()
        {
            return utils.ToString();
        }

        internal static bool PostInterceptor()
        {
            return true;
        }

        internal static bool RateInterceptor()
        {
            return false;
        }
    }
}
