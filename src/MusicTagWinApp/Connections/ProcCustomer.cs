/*
 * Enforces a single running copy of the application. The entry routine looks for another process
 * with the same name whose main module path equals this assembly's location. If one exists and has
 * a main window, it passes that window handle to SingletonIdentifierFilter calls and forwards any
 * arguments as one quoted string. Otherwise it installs exception handlers and runs
 * ContextIdentifierFilter. Both handlers log under a shared lock, report through ErrorService,
 * then end the process.
 */
using MusicTagWinApp.Queues;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using MusicTagWinApp.Properties;
using MusicTag.Filters;
using MusicTag.Factories;

namespace MusicTagWinApp.Connections
{
    static class ProcCustomer
    {
        /// <summary>
        /// Captured once when the class is first initialized and returned unchanged by
        /// PatchIdentifier.
        /// </summary>
        private static readonly DateTime MoveDateValue = DateTime.Now;
        /// <summary>
        /// Lock object handed out by RunIdentifier so that log writes from the two exception
        /// handlers never run at the same time.
        /// </summary>
        private static readonly object _WriteHttpCut = new object();
        public static DateTime PatchIdentifier() { return MoveDateValue; }
        private static object RunIdentifier() { return _WriteHttpCut; }

        [STAThread]
        private static void RemoveIdentifier(string[] reference)
        {
            Process alreadyRunningProcess;
            if ((alreadyRunningProcess = VisitIdentifier()) != null)
            {
                // An existing instance with no main window gets nothing, and this copy returns
                // without starting.
                if (alreadyRunningProcess.MainWindowHandle.ToInt32() == 0)
                    return;
                PushIdentifier(alreadyRunningProcess, reference);
            }
            else
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += async (sender, e) => { await LogoutIdentifier(e.Exception, "Application.ThreadException"); };
                AppDomain.CurrentDomain.UnhandledException += async (sender, e) => { await LogoutIdentifier(e.ExceptionObject as Exception, "AppDomain.CurrentDomain.UnhandledException"); };
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new ContextIdentifierFilter(reference));
            }
        }

        private static Process VisitIdentifier()
        {
            Process currentProcess = Process.GetCurrentProcess();
            // Assembly locations may use forward slashes, so they are turned into backslashes
            // before comparing with the module file name; the Id test skips this process itself.
            var runningProcess = (from process in Process.GetProcessesByName(currentProcess.ProcessName)
                                  where process.Id != currentProcess.Id &&
                                  Assembly.GetExecutingAssembly().Location.Replace("/", @"\") == process.MainModule.FileName
                                  select process).FirstOrDefault();
            return runningProcess;
        }

        private static void PushIdentifier(Process instance, string[] pol)
        {
            SingletonIdentifierFilter.SearchPrinter(instance.MainWindowHandle, 1);
            SingletonIdentifierFilter.DefinePrinter(instance.MainWindowHandle);
            if (pol.Any())
            {
                StringBuilder sb = new StringBuilder();
                // Each argument is quoted and followed by a space, so a and b become "a" "b" with
                // a trailing space.
                MethodParserFactory.PostCustomer(pol, path => sb.Append("\"" + path + "\" "));
                String str = sb.ToString();
                SingletonIdentifierFilter.WrapperMockStrategy param = new SingletonIdentifierFilter.WrapperMockStrategy
                {
                    m_ProductPredicate = IntPtr.Zero,
                    m_CustomerPredicate = str,
                    m_SetterPredicate = (Encoding.Unicode.GetBytes(str)).Length + 1
                };
                SingletonIdentifierFilter.CreatePrinter(instance.MainWindowHandle, 74, IntPtr.Zero, ref param);
            }
        }

        private static async Task LogoutIdentifier(Exception e, string type)
        {
            Task logTask = Task.Run(() =>
            {
                lock (RunIdentifier())
                {
                    ErrorService.DisablePredicate(e, type);
                }
            });
            await Task.Run(() => { });
            ErrorService.CalculatePredicate(MusicTagWinApp.Properties.Resources.MoveAttribute());
            // Blocks until the log write finishes, since Environment.Exit would otherwise end the
            // process before the record is written.
            logTask.Wait();
            Environment.Exit(0);
        }
    }
}
