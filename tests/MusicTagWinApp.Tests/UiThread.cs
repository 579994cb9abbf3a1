using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace MusicTagWinApp.Tests
{
    internal static class UiThread
    {
        /// <summary>
        /// Gives the test's thread the UI context that Application.Run gives the program's. Mono's
        /// WindowsFormsSynchronizationContext posts through one control, made on the first thread that used it, and
        /// xunit runs tests on other threads, where the form's awaits would never come back: the control is made anew here.
        /// </summary>
        internal static void Use()
        {
            var control = new Control();
            control.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, control);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }
    }
}
