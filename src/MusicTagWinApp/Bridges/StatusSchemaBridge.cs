/*
 * A split container whose own surface and both panels use double-buffered user painting. Because
 * SetStyle is protected on Control, the constructor reaches it through reflection to apply the
 * same flags to Panel1 and Panel2.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Bridges
{
    class StatusSchemaBridge : SplitContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusSchemaBridge()
        {
            ControlStyles styles = ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer;
            object[] array = new object[2]
            {
                styles,
                true
            };
            SetStyle(styles, value: true);
            MethodInfo method = typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(Panel1, array);
            method.Invoke(Panel2, array);
        }
    }
}
