/*
 * Keeps one running copy of this executable. A second launch hands its command-line arguments to
 * the main window of the copy already running and then exits. The first launch installs global
 * exception handlers and runs the MapModelConnector form. An unhandled exception is logged under a
 * shared lock, a resource value is passed to IdentifierMock.CustomizeInterceptor, and the process
 * exits.
 */
using MusicTag.Connections;
using MusicTagWinApp.Common;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Serialization;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Consumers
{
    static class ConfigurationQueueConsumer
    {
        /// <summary>
        /// Set once, when the class's static fields are initialized, and returned unchanged by
        /// StartIdentifier.
        /// </summary>
        private static readonly DateTime parameterMock = DateTime.Now;
        private static readonly object _MockMock = new object();

        public static DateTime StartIdentifier()
        {
            return parameterMock;
        }

        [STAThread]
        static void CancelIdentifier(string[] res)
        {
            // A non-null result is another process with the same name that runs this same
            // executable file.
            var m_ExtractorInterceptor = SelectIdentifier();
            if (m_ExtractorInterceptor != null)
            {
                // If the existing copy has no main window, it cannot receive the arguments, so
                // this launch does nothing and returns.
                if (m_ExtractorInterceptor.MainWindowHandle.ToInt32() == 0)
                    return;
                RegisterIdentifier(m_ExtractorInterceptor, res);
                return;
            }
            // The handlers are registered before Application.Run, so exceptions from the UI thread
            // and from other threads both reach RunIdentifier.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += async (sender, e) => await RunIdentifier(e.Exception, "Application.ThreadException");
            AppDomain.CurrentDomain.UnhandledException += async (sender, e) => await RunIdentifier(e.ExceptionObject as Exception, "AppDomain.CurrentDomain.UnhandledException");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MapModelConnector(res));
        }

        private static Process SelectIdentifier()
        {
            var val = Process.GetCurrentProcess();
            foreach (var i in Process.GetProcessesByName(val.ProcessName))
            {
                if (i.Id != val.Id)
                {
                    // Forward slashes become backslashes so the path can match the format of
                    // MainModule.FileName.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", @"\") == i.MainModule.FileName)
                    {
                        return i;
                    }
                }
            }
            return null;
        }

        private static void RegisterIdentifier(Process instance, string[] ivk)
        {
            DatabaseMock.InitRecord(instance.MainWindowHandle, 1);
            DatabaseMock.AddRecord(instance.MainWindowHandle);
            // With no arguments, only the two window calls above are made.
            if(ivk.Any())
            {
                var builder = new StringBuilder();
                ProducerMessage.OrderParameter(ivk, (v) => builder.Append("\"" + v + "\" "));
                var value = builder.ToString();
                // The size is the UTF-16 byte count plus one. For example, a callback value x
                // gives the text "x" followed by a space: 4 characters, 8 bytes, so 9.
                var m = new DatabaseMock.CandidateMappingRecord
                {
                    clientInterceptor = IntPtr.Zero,
                    m_ContainerInterceptor = value,
                    _DefinitionInterceptor = Encoding.Unicode.GetBytes(value).Length + 1
                };
                DatabaseMock.FlushRecord(instance.MainWindowHandle, 74, IntPtr.Zero, ref m);
            }
        }

        static async Task RunIdentifier(Exception info, string ord)
        {
            var logTask = Task.Run(() =>
            {
                // Every logging task locks the same object, so exceptions that occur at the same
                // time are logged one after another.
                lock (TestIdentifier())
                {
                    IdentifierMock.OrderInterceptor(info, ord);
                }
            });
            await Task.Run(() => { });
            IdentifierMock.CustomizeInterceptor(Resources.CustomizeContainer());
            // Blocks until logging has finished, because Environment.Exit ends the process right
            // after.
            logTask.Wait();
            Environment.Exit(0);
        }

        private static object TestIdentifier()
        {
            return _MockMock;
        }
    }
}
