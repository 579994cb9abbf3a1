/*
 * Declares Win32 entry points from user32, shell32, uxtheme and Shcore under renamed methods,
 * together with the structures, callback delegate and enum they marshal. These let managed code
 * show, place, find, message, retitle and close windows, query shell file info, open a folder with
 * an item selected and set process DPI awareness. Several SendMessage overloads differ only in how
 * the last parameter is marshaled, so one native call can carry a handle, a struct by reference or
 * a string. The class holds no mutable state, and its only data are readonly integers fixed by the
 * static constructor.
 */
using MusicTag.Bridges;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace MusicTagWinApp.Containers
{
    internal static class InstanceSystemContainer
    {
        /// <summary>
        /// Static readonly fields can be set only here, so these values are fixed at type
        /// initialization; unlike const, callers read them at run time rather than having them
        /// copied into their own code.
        /// </summary>
        static InstanceSystemContainer() {
			InstanceSystemContainer.clientMapper = 0;
			InstanceSystemContainer.m_PublisherMapper = 1;
			InstanceSystemContainer._ManagerMapper = 3;
			InstanceSystemContainer.m_ConfigMapper = 4;
			InstanceSystemContainer.m_RuleMapper = 5;
			InstanceSystemContainer.itemMapper = 6;
			InstanceSystemContainer.annotationMapper = 9;
			InstanceSystemContainer.propertyMapper = 10;
		}

        /// <summary>
        /// ShowWindowAsync posts the request to the window's own thread and returns without
        /// waiting, so a hung target cannot stall the caller; the int is the show command.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool UpdateListener(IntPtr ident, int attr_offset);

        /// <summary>
        /// SetWindowPlacement reads the struct by reference, and its first int must hold the
        /// structure's byte size or the call fails.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        public static extern bool RestartListener(IntPtr info, [In] ref InstanceSystemContainer.PoolFieldInstance ivk);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool ManageListener(IntPtr res);

        /// <summary>
        /// SendMessage blocks until the target's window procedure returns; the overloads below
        /// share this entry point and differ only in how the final argument is marshaled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr WriteListener(IntPtr i, int previous_cfg, IntPtr state, IntPtr cfg2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr LoginListener(IntPtr param, int custmin, IntPtr field, ref InstanceSystemContainer.ImporterInterceptorReader info2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr InitListener(IntPtr item, int next_pol, IntPtr helper, ref InstanceSystemContainer.DescriptorContainer first2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr CustomizeListener(IntPtr task, int insertPOLAt, IntPtr util, ref InstanceSystemContainer.InfoContainer cust2);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr RemoveListener(IntPtr asset, int no__caller, IntPtr field, [MarshalAs(UnmanagedType.LPWStr)] string connection2);

        /// <summary>
        /// The window writes its reply into the StringBuilder, so its capacity must be large enough
        /// before the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr ViewListener(IntPtr v, int end_b, int fieldPtr, StringBuilder cont2);

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a false result occurred.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowText", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool VerifyListener(IntPtr instance, string vis);

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool ReflectListener(IntPtr item, out InstanceSystemContainer.PoolFieldInstance second);

        /// <summary>
        /// A null class or title matches any window, and IntPtr.Zero comes back when nothing
        /// matches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        public static extern IntPtr VisitListener(string instance, string token);

        /// <summary>
        /// Searches the children of the first handle, starting after the second; a zero second
        /// handle starts with the first child.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowEx", CharSet = CharSet.Auto)]
        public static extern IntPtr MapListener(IntPtr spec, IntPtr pol, string res, string result2);

        /// <summary>
        /// The int is the buffer size including the terminator; the return is the count of
        /// characters copied, which is zero for an empty title or on failure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode)]
        public static extern int ResetListener(IntPtr first, [Out] StringBuilder counter, int start_tag);

        /// <summary>
        /// The result packs x in the low 16 bits and y in the high 16 bits, each signed; for
        /// 0x00C80064, x is 100 and y is 200.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessagePos")]
        public static extern uint AwakeListener();

        /// <summary>
        /// Returns an HRESULT, and the Guid passed by reference selects which interface the out
        /// parameter receives.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHCreateItemFromParsingName", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int CalcListener([MarshalAs(UnmanagedType.LPWStr)] string config, IntPtr result, ref Guid util, [MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge map2);

        /// <summary>
        /// The fourth argument is the byte size of the struct passed by reference, which the shell
        /// fills according to the flags in the last argument.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        public static extern IntPtr ListListener(string ident, uint col_counter, ref InstanceSystemContainer.TokenContainer temp, uint spec2, uint index_ident3);

        /// <summary>
        /// The returned item-ID list belongs to the caller and is released with PublishListener.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILCreateFromPath", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr InterruptListener(string spec);

        /// <summary>
        /// Takes a folder item-ID list, a count and an array of child item-ID lists to select,
        /// followed by flags, and returns an HRESULT.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems", ExactSpelling = true)]
        public static extern int ConnectListener(IntPtr i, uint visend, IntPtr serv, uint position_pol2);

        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int OrderListener(IntPtr init, string selection, string temp);

        /// <summary>
        /// Invokes the delegate once for each top-level window of the thread until it returns
        /// false; the delegate is used only during this call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern int FindListener(int ID_asset, InstanceSystemContainer.ValRegistry b, IntPtr serv);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        public static extern int EnableListener(IntPtr item, StringBuilder reg, int control_counter);

        /// <summary>
        /// Returns the thread ID and writes the owning process ID to the out argument.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        public static extern int CallListener(IntPtr instance, out int counter);

        /// <summary>
        /// Takes a DpiAwareness value cast to int and returns an HRESULT, which signals failure if
        /// the process awareness was already set.
        /// </summary>
        [DllImport("Shcore.dll", EntryPoint = "SetProcessDpiAwareness")]
        public static extern int FlushListener(int size_setup);

        [DllImport("shell32.dll", EntryPoint = "ILFree", ExactSpelling = true)]
        public static extern void PublishListener(IntPtr i);

        /// <summary>
        /// Asks the window to close, as its close box does (WM_CLOSE).
        /// </summary>
        public static IntPtr FinishListener(IntPtr hwnd)
        {
            // Because SendMessage waits for the handler, this returns only after the window has
            // processed the close request.
            return WriteListener(hwnd, 0x0010, IntPtr.Zero, IntPtr.Zero);
        }

        public static readonly int clientMapper;

        public static readonly int m_PublisherMapper;

        public static readonly int _ManagerMapper;

        public static readonly int m_ConfigMapper;

        public static readonly int m_RuleMapper;

        public static readonly int itemMapper;

        public static readonly int annotationMapper;

        public static readonly int propertyMapper;

        /// <summary>
        /// Callback for FindListener that receives each window handle plus the caller's value;
        /// returning true continues the enumeration.
        /// </summary>
        public delegate bool ValRegistry(IntPtr hwnd, int lParam);

        public struct DescriptorContainer
        {
            public int _InterceptorContainer;

            public int m_StubContainer;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string _GlobalContainer;

            public IntPtr m_RulesContainer;

            public int _RegistryContainer;

            public int containerContainer;

            public int listenerContainer;

            public int _ComparatorContainer;

            public int m_AccountContainer;
        }

        /// <summary>
        /// The values 0, 1 and 2 match the native awareness levels that FlushListener expects.
        /// </summary>
        public enum DpiAwareness
        {
            None,
            SystemAware,
            PerMonitorAware
        }

        public struct ImporterInterceptorReader
        {
            public Point m_MethodRegistry;

            public uint m_ProcRegistry;

            public int _QueueContainer;
        }

        public struct InfoContainer
        {
            public IntPtr m_ModelContainer;

            public int producerContainer;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string _RequestContainer;
        }

        /// <summary>
        /// Field order follows the native WINDOWPLACEMENT layout: size, flags, show command,
        /// minimized and maximized positions, then the restored bounds.
        /// </summary>
        public struct PoolFieldInstance
        {
            public int m_DicContainer;

            public int decoratorContainer;

            public int m_PredicateContainer;

            public Point m_ErrorContainer;

            public Point m_AttributeContainer;

            public Rectangle m_SpecificationContainer;
        }

        public struct RuleSystemContainer
        {
            public IntPtr m_ExporterRegistry;

            public int m_IndexerRegistry;

            public int expressionRegistry;
        }

        /// <summary>
        /// Sequential layout and Auto charset match ListListener, so the inline buffers of 260 and
        /// 80 characters use the same character width as the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct TokenContainer
        {
            public IntPtr _ObjectContainer;

            public int _FieldContainer;

            public uint m_SystemContainer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string m_TagContainer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string m_MapperContainer;
        }
    }
}
