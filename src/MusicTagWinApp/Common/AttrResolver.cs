/*
 * Declares Win32 entry points from user32, shell32, uxtheme and Shcore, along with the structures,
 * enum and callback delegate they marshal. Managed code uses them to find, place, focus and
 * message windows, read shell file info, and open a folder with items selected. The class keeps no
 * state beyond eight read-only integers, which its static constructor sets once before first use.
 * Some calls hand back native pointers the caller owns, so pairs such as VisitSystem and
 * SearchSystem must be matched.
 */
namespace MusicTagWinApp.Common
{
    using MusicTagWinApp.Filters;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;

    internal static class AttrResolver
    {
        public static readonly int _ItemResolver;
        public static readonly int statusResolver;
        public static readonly int m_DicResolver;
        public static readonly int repositoryResolver;
        public static readonly int _IndexerResolver;
        public static readonly int _AnnotationResolver;
        public static readonly int _ExpressionResolver;
        public static readonly int _ConnectionResolver;

        /// <summary>
        /// CancelPool returns true and DefinePool returns false, so the branch is taken and all
        /// eight fields get the values below. Static readonly fields can be assigned only here; any
        /// field skipped would stay 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static AttrResolver()
        {
            if (CancelPool() && !DefinePool())
            {
                _ItemResolver = 0;
                statusResolver = 1;
                m_DicResolver = 3;
                repositoryResolver = 4;
                _IndexerResolver = 5;
                _AnnotationResolver = 6;
                _ExpressionResolver = 9;
            }
            // Set outside the branch, so it is 10 whichever way the test goes.
            _ConnectionResolver = 10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CancelPool() =>
            true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefinePool() =>
            false;

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool CollectSystem(IntPtr hWnd, int showCommand);

        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        public static extern bool AssetSystem(IntPtr hWnd, [In] ref ProccesorServiceWatcher placement);

        /// <summary>
        /// Private, so only code inside this class can read a placement; callers write one through
        /// AssetSystem, using the same struct.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool MapSystem(IntPtr hWnd, out ProccesorServiceWatcher placement);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetSystem(IntPtr hWnd);

        /// <summary>
        /// No CharSet is given, so the strings are marshalled as ANSI. For FindWindow, a null class
        /// or window name matches any window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr SetupSystem(string className, string windowName);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        public static extern IntPtr NewSystem(IntPtr parent, IntPtr childAfter, string className, string windowName);

        /// <summary>
        /// The StringBuilder needs a capacity of at least maxCount, and that count includes the
        /// terminating null. The return value is the number of characters copied, and 0 means none.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetWindowText")]
        public static extern int InitSystem(IntPtr hWnd, [Out] StringBuilder text, int maxCount);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr EnableSystem(IntPtr hWnd, int message, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr TestSystem(IntPtr hWnd, int message, IntPtr wParam, ref ParserServiceMock lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr GetSystem(IntPtr hWnd, int message, IntPtr wParam, ref AuthenticationAlgo lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SortSystem(IntPtr hWnd, int message, IntPtr wParam, ref DispatcherServiceMock lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessage")]
        public static extern IntPtr ExcludeSystem(IntPtr hWnd, int message, IntPtr wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessage")]
        public static extern IntPtr RegisterSystem(IntPtr hWnd, int message, int wParam, StringBuilder lParam);

        /// <summary>
        /// The result packs the cursor position of the last message: the low word is x and the high
        /// word is y. For example, 0x00C80064 gives x=100 and y=200. Casting each half to short
        /// keeps negative coordinates on extra monitors.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessagePos")]
        public static extern uint DisableSystem();

        /// <summary>
        /// With SetLastError set, Marshal.GetLastWin32Error gives the failure reason when this
        /// returns false.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "SetWindowText")]
        public static extern bool CompareSystem(IntPtr hWnd, string text);

        /// <summary>
        /// fileInfoSize should be the marshalled size of IdentifierAlgo. Both use CharSet.Auto, so
        /// the character width of the inline strings matches the entry point chosen.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr PopSystem(string path, uint fileAttributes, ref IdentifierAlgo fileInfo, uint fileInfoSize, uint flags);

        /// <summary>
        /// Returns an HRESULT rather than a bool. On success the out parameter holds a COM object
        /// of the requested interface.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SHCreateItemFromParsingName")]
        public static extern int FindSystem([MarshalAs(UnmanagedType.LPWStr)] string path, IntPtr bindContext, ref Guid interfaceId, [MarshalAs(UnmanagedType.Interface)] out ValInterpreterFilter item);

        [DllImport("shell32.dll", ExactSpelling = true, EntryPoint = "ILFree")]
        public static extern void SearchSystem(IntPtr itemIdList);

        /// <summary>
        /// The returned item ID list is native memory owned by the caller and must be released with
        /// SearchSystem once used.
        /// </summary>
        [DllImport("shell32.dll", ExactSpelling = true, CharSet = CharSet.Auto, EntryPoint = "ILCreateFromPath")]
        public static extern IntPtr VisitSystem(string path);

        /// <summary>
        /// Takes a folder ID list and an array of count child ID lists, both built with
        /// VisitSystem, and returns an HRESULT.
        /// </summary>
        [DllImport("shell32.dll", ExactSpelling = true, EntryPoint = "SHOpenFolderAndSelectItems")]
        public static extern int CalculateSystem(IntPtr folder, uint count, IntPtr items, uint flags);

        [DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Auto, EntryPoint = "SetWindowTheme")]
        public static extern int StopSystem(IntPtr hWnd, string subAppName, string subIdList);

        /// <summary>
        /// The callback runs once per top-level window of the thread, and returning false stops the
        /// enumeration early.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern int IncludeSystem(int threadId, InterpreterAlgo callback, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "GetClassName")]
        public static extern int AddSystem(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        public static extern int AwakeSystem(IntPtr hWnd, out int processId);

        /// <summary>
        /// Takes the integer value of a DpiAwareness member and returns an HRESULT.
        /// </summary>
        [DllImport("Shcore.dll", EntryPoint = "SetProcessDpiAwareness")]
        public static extern int QuerySystem(int awareness);

        /// <summary>
        /// Passed by reference through GetSystem. Like the other structs without a StructLayout
        /// attribute, it gets C#'s default sequential layout, so its field order is the layout the
        /// native side reads.
        /// </summary>
        public struct AuthenticationAlgo
        {
            public int m_BroadcasterAlgo;
            public int m_FactoryAlgo;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string advisorAlgo;
            public IntPtr _GlobalAlgo;
            public int _DecoratorAlgo;
            public int registryAlgo;
            public int mappingAlgo;
            public int _ConfigurationAlgo;
            public int _SpecificationAlgo;
        }

        public struct DefinitionResolverPage
        {
            public IntPtr m_ContainerAlgo;
            public int adapterAlgo;
            public int resolverAlgo;
        }

        public struct DispatcherServiceMock
        {
            public IntPtr m_EventAlgo;
            public int m_ExporterAlgo;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string tokenizerAlgo;
        }

        public enum DpiAwareness
        {
            None = 0,
            SystemAware = 1,
            PerMonitorAware = 2
        }

        /// <summary>
        /// The two strings are fixed inline buffers of 260 and 80 characters, so longer text is cut
        /// off rather than allocated.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct IdentifierAlgo
        {
            public IntPtr paramsAlgo;
            public int m_AlgoAlgo;
            public uint m_SystemAlgo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
            public string _DatabaseAlgo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
            public string _InfoAlgo;
        }

        /// <summary>
        /// Signature of the per-window callback for IncludeSystem. The delegate instance must stay
        /// alive for the whole enumeration call.
        /// </summary>
        public delegate bool InterpreterAlgo(IntPtr hwnd, int lParam);

        public struct ParserServiceMock
        {
            public Point parserAlgo;
            public uint dispatcherAlgo;
            public int m_MerchantAlgo;
        }

        /// <summary>
        /// Exchanged with SetWindowPlacement and GetWindowPlacement: three integers, two points and
        /// a rectangle, in that order.
        /// </summary>
        public struct ProccesorServiceWatcher
        {
            public int _ObjectAlgo;
            public int valAlgo;
            public int m_ComparatorAlgo;
            public Point m_ImporterAlgo;
            public Point _PolicyAlgo;
            public Rectangle rulesAlgo;
        }
    }
}
