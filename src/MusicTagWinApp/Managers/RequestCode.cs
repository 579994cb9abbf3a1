/*
 * Starts the Windows Forms app as a single instance. Main first looks for another process started
 * from the same file. If one is found, this process passes that process's window handle to
 * InstanceSystemContainer, forwards its own arguments as message 74, and exits without opening a
 * window. Otherwise it registers handlers that log any unhandled exception and end the process,
 * sets up rendering, and runs StateFieldInstance with the arguments. A start time is fixed once in
 * a static field, and a shared lock object keeps concurrent exception logs apart.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Readers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Managers
{
    static class RequestCode
    {
        /// <summary>
        /// Set once when the type is initialized, so RegisterAttribute returns the same value on
        /// every call.
        /// </summary>
        private static readonly DateTime roleCode = DisableStruct();
        /// <summary>
        /// Shared lock that makes exception handlers firing at the same time write their log
        /// entries one after another.
        /// </summary>
        private static readonly object _DescriptorCode = new object();

        public static DateTime RegisterAttribute()
        {
            return roleCode;
        }
        static object CalcAttribute()
        {
            return _DescriptorCode;
        }
        [STAThread]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main(string[] setup)
        {
            Process runningProcess = InsertAttribute();
            if (runningProcess != null)
            {
                // A zero handle means the other instance has no main window yet; this process
                // still exits, so a second UI never starts.
                if (runningProcess.MainWindowHandle.ToInt32() != 0)
                {
                    ComputeAttribute(runningProcess, setup);
                }
                return;
            }
            // Routes UI-thread exceptions to the ThreadException handler below; this must be set
            // before any window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += async (s, e) =>
            {
                await SearchAttribute(e.Exception, "Application.ThreadException");
            };
            AppDomain.CurrentDomain.UnhandledException += async (s, e) =>
            {
                await SearchAttribute(e.ExceptionObject as Exception, "AppDomain.CurrentDomain.UnhandledException");
            };
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Version osVersion = Environment.OSVersion.Version;
            // Passes for Windows 6.3 and later, e.g. 10.0 through Major > 6; 6.1 fails both tests.
            if (osVersion.Major > 6 || (osVersion.Major == 6 && osVersion.Minor >= 3))
            {
                InstanceSystemContainer.FlushListener(1);
            }
            Application.Run(new StateFieldInstance(setup));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Process InsertAttribute()
        {
            Process currentProcess = (Process)FindStruct();
            // A name match alone can catch unrelated programs, which is why the loop below also
            // compares file paths.
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            for (int m = 0; m < processes.Length; m++)
            {
                Process otherProcess = processes[m];
                // The path check compares this assembly with the other process's main module, so
                // only a process started from the same file matches. A process whose module can't be
                // read (another user's or an elevated one, or one that has just ended) isn't matched.
                try
                {
                    if (otherProcess.Id != currentProcess.Id && Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == otherProcess.MainModule.FileName)
                    {
                        return otherProcess;
                    }
                }
                catch (System.ComponentModel.Win32Exception) { }
                catch (InvalidOperationException) { }
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ComputeAttribute(Process v, string[] selection)
        {
            InstanceSystemContainer.UpdateListener(v.MainWindowHandle, 1);
            InstanceSystemContainer.ManageListener(v.MainWindowHandle);

            // With no arguments only the window calls above run and no message is sent.
            if (!selection.Any())
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            // The callback appends each value wrapped in quotes and followed by a space, so a.mp3
            // and b c.mp3 give "a.mp3" "b c.mp3" with a trailing space.
            InstanceObject.SetMapper(selection, info => builder.Append($"\"{info}\" "));
            string setupResult = builder.ToString();

            InstanceSystemContainer.InfoContainer postModel = new InstanceSystemContainer.InfoContainer
            {
                m_ModelContainer = IntPtr.Zero,
                _RequestContainer = setupResult,
                producerContainer = Encoding.Unicode.GetBytes(setupResult).Length + 1
            };
            InstanceSystemContainer.CustomizeListener(v.MainWindowHandle, 74, IntPtr.Zero, ref postModel);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async Task SearchAttribute(Exception reference, string col)
        {
            // Logging runs on the thread pool under the shared lock while this method carries on.
            Task logTask = Task.Run(() =>
            {
                lock (CalcAttribute())
                {
                    DatabaseMapper.LogException(reference, col);
                }
            });
            // If the empty task hasn't finished yet, the handler returns to its caller at this
            // await and the steps below run afterwards.
            await Task.Run(() => { });
            DatabaseMapper.ReflectContainer(Resources.SetFacade());
            // Waiting keeps Exit from ending the process before the log entry is written; the exit
            // code is 0 even after a failure.
            logTask.Wait();
            Environment.Exit(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool LoginStruct() { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool AwakeStruct() { return false; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object FindStruct() { return Process.GetCurrentProcess(); }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static DateTime DisableStruct() { return DateTime.Now; }
    }
}
