using System;
using System.Windows.Forms;
using System.Drawing;
namespace MusicTag.Descriptors
{
    partial class RulesProduct
    {
        internal static bool StartPage() { return true; }
        internal static bool CountPage() { return false; }
        internal static object AwakePage(object a, object b) { return Delegate.Remove((Delegate)a, (Delegate)b); }
        internal static object ConnectPage() { return MusicTagWinApp.Properties.Resources.Cancel; }
        internal static void QueryPage(object a, object b) { ((Control)a).Text = (string)b; }
        internal static void EnablePage(object a, bool b) { ((System.Timers.Timer)a).AutoReset = b; }
        internal static object RunPage(object a, object b) { return ((Control)a).BeginInvoke((Delegate)b); }
        internal static void InstantiatePage(object a, int b) { ((ProgressBar)a).Value = b; }
        internal static object FlushPage(object a, object b, object c) { return string.Concat(a, b, c); }
        internal static object FillPage() { return MusicTagWinApp.Properties.Resources.FindGlobal(); }
        internal static void WritePage(object a) { ((IDisposable)a).Dispose(); }
        internal static void ManagePage(object a) { ((Control)a).SuspendLayout(); }
        internal static void ValidatePage(object a, int b) { ((Control)a).TabIndex = b; }
        internal static void FindPage(object a, Point b) { ((Control)a).Location = b; }
        internal static void DeletePage(object a, Size b) { ((Control)a).Size = b; }
        internal static void InsertPage(object a, AutoScaleMode b) { ((ContainerControl)a).AutoScaleMode = b; }
        internal static void CalcPage(object a) { ((ManagerList)a).Invoke(); }
    }
}
