/*
 * Holds one track's tag values, taken from an InterpreterConsumerWriter, and exposes title, artist
 * and album as properties, while the remaining fields come back through accessor methods. The
 * single-argument constructor asks the writer for each tag by calling SetThread with a key. It
 * then forwards those results, plus the writer itself, to the class's five-argument constructor.
 * The static helpers each wrap a cast followed by one JSON or string operation.
 */
using System;
using MusicTagWinApp.Writers;
using MusicTagWinApp.Commanders;
using MusicTagWinApp.Parsers;
using MusicTagWinApp.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Containers
{
    internal partial class InitializerCodeContainer
    {
        private readonly string _ValCode;
        private readonly string _ContainerCode;
        private readonly string importerCode;
        private readonly string instanceCode;
        private readonly string _RulesCode;
        private readonly bool watcherCode;
        private readonly InterpreterConsumerWriter producerCode;
        private readonly (long, string, string, string, string) m_ProcCode;

        /// <summary>
        /// Binds to the native export rc3 in MusicTag.dll, passing the string as a null-terminated
        /// UTF-16 pointer and returning the raw pointer result.
        /// </summary>
        [DllImport("MusicTag.dll", EntryPoint = "rc3", CharSet = CharSet.Unicode)] private static extern IntPtr InvokeResolver([MarshalAs(UnmanagedType.LPWStr)] string ident);
        public string PushResolver() { return _ValCode; }
        public string Title => _ContainerCode;
        public string Artist => importerCode;
        public string Album => instanceCode;
        public string RegisterResolver() { return _RulesCode; }
        public bool CalcResolver() { return watcherCode; }
        public InterpreterConsumerWriter PopResolver() { return producerCode; }
        public (long, string, string, string, string) MapResolver => m_ProcCode;
        /// <summary>
        /// The comment value goes through RevertInterceptor, which makes the same SetThread call,
        /// and its object result is cast back to string.
        /// </summary>
        public InitializerCodeContainer(InterpreterConsumerWriter var1) : this(var1, var1.SetThread("title"), var1.SetThread("artist"), var1.SetThread("album"), (string)RevertInterceptor(var1, "comment")) { }
        /// <summary>
        /// True only when the title has at least one non-whitespace character; null or empty gives
        /// false.
        /// </summary>
        public bool CreateResolver() { return !string.IsNullOrWhiteSpace(Title); }
        internal static object AddInterceptor(object a, object b) { return ((JToken)a)[b]; }
        internal static object StartInterceptor(object a) { return ((string)a).Trim(); }
        internal static bool ChangeInterceptor(object a) { return string.IsNullOrWhiteSpace((string)a); }
        internal static int ExcludeInterceptor(object a, char b) { return ((string)a).LastIndexOf(b); }
        internal static bool ManageInterceptor() { return true; }
        internal static bool FlushInterceptor() { return false; }
        internal static object RevertInterceptor(object a, object b) { return ((InterpreterConsumerWriter)a).SetThread((string)b); }
    }
}
