/*
 * Turns on user painting and double buffering for a SplitContainer and both of its panels as it is
 * built. SetStyle is protected on Control, so it is called through reflection, with small static
 * helpers supplying the second panel and the flag value.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MusicTag.Composer
{
    internal class RepositoryAccountComp : SplitContainer
    {
        /// <summary>
        /// Double-buffered painting, on the container and on each of its two panels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepositoryAccountComp()
        {
            ControlStyles styles = ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer;
            CheckAdvisor(this, styles, RateAdvisor());
            CheckAdvisor(Panel1, styles, RateAdvisor());
            CheckAdvisor(AddAdvisor(this), styles, RateAdvisor());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckAdvisor(object control, ControlStyles style, bool value)
        {
            // SetStyle is looked up by name among Control's non-public instance methods and
            // invoked on the given object, which must be a Control.
            typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { style, value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddAdvisor(object container)
        {
            // The cast throws if the container is not a SplitContainer.
            return ((SplitContainer)container).Panel2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateAdvisor()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ViewAdvisor()
        {
            return false;
        }
    }
}
