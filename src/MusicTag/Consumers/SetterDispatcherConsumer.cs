/*
 * Declares Win32 entry points from user32, shell32, uxtheme and Shcore under aliased method names,
 * along with the structs and the callback delegate they marshal. Each alias calls the function
 * named in its EntryPoint, so callers must read that attribute, not the method name, to know what
 * runs. SendMessage is bound five times with different lParam types, so one native function can
 * take raw pointers, a struct passed by reference or a string. Item ID lists returned by
 * RevertPublisher are native allocations that EnablePublisher releases.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using MusicTagWinApp.Containers;

namespace MusicTag.Consumers
{
    internal static class SetterDispatcherConsumer
    {
        /// <summary>
        /// SetLastError is set, so after a false return Marshal.GetLastWin32Error gives the
        /// SetWindowText failure code.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowText", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool QueryPublisher(IntPtr item, string col);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr VerifyPublisher(IntPtr config, int col_Y, IntPtr consumer, IntPtr first2);
        /// <summary>
        /// Passing the struct by ref makes the marshaller copy it into native memory for the call
        /// and back afterwards, so fields the window writes are visible to the caller;
        /// LoginPublisher and SelectPublisher work the same way with their structs.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr ConnectPublisher(IntPtr var1, int ivk, IntPtr template, ref CandidateAttribute reg2);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr LoginPublisher(IntPtr task, int cont_low, IntPtr role, ref AttributeStatusDescriptor res2);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SelectPublisher(IntPtr i, int index_token, IntPtr dir, ref ModelAttribute key2);
        /// <summary>
        /// The string reaches the window as a pointer to a null-terminated UTF-16 buffer that
        /// exists only for the duration of the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr RemovePublisher(IntPtr key, int second_amount, IntPtr rule, [MarshalAs(UnmanagedType.LPWStr)] string def2);
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr ManagePublisher(IntPtr def, int indexOf_connection, int remove_DICAt, StringBuilder col2);

        public struct CreatorAttributeInstance
        {
            public IntPtr _InitializerAttribute;
            public int _DefinitionAttribute;
            public int _ErrorAttribute;
        }

        /// <summary>
        /// GetMessagePos packs the cursor position of the last message into one value, with x in
        /// the low 16 bits and y in the high 16 bits, each a signed short; for 0x00C80064, x is 100
        /// and y is 200.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessagePos")]
        public static extern uint RestartPublisher();
        /// <summary>
        /// Posts the show request to the window's own thread and returns without waiting for it to
        /// be handled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool ClonePublisher(IntPtr item, int maxpol);
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool AddPublisher(IntPtr value);
        /// <summary>
        /// For SHGetFileInfo the first uint is the file attribute value, the second must be the
        /// marshalled size of RequestAttribute, and the last holds the flags that choose which
        /// fields get filled.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        public static extern IntPtr NewPublisher(string config, uint resultamount, ref RequestAttribute res, uint positionreg2, uint var13);
        /// <summary>
        /// Returns the HRESULT as an int instead of throwing; the Guid names the interface
        /// requested, and on success the out parameter holds that object as an OrderCodeContainer.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHCreateItemFromParsingName", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int CountPublisher([MarshalAs(UnmanagedType.LPWStr)] string item, IntPtr reg, ref Guid serv, [MarshalAs(UnmanagedType.Interface)] out OrderCodeContainer init2);
        /// <summary>
        /// Frees an item ID list such as the one RevertPublisher returns; call it once per list,
        /// after its last use.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILFree", ExactSpelling = true)]
        public static extern void EnablePublisher(IntPtr var1);

        /// <summary>
        /// Sequential layout with fixed 260- and 80-character strings matches the SHFILEINFO block
        /// that NewPublisher fills, and CharSet.Auto on both keeps the struct's character width
        /// equal to the function's.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct RequestAttribute
        {
            public IntPtr _RoleAttribute;
            public int m_DescriptorAttribute;
            public uint _CustomerAttribute;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string m_TestsAttribute;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string _StrategyAttribute;
        }

        /// <summary>
        /// Returns a native item ID list for the path, or zero when creation fails; the caller owns
        /// it and must release it with EnablePublisher.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILCreateFromPath", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr RevertPublisher(string last);
        /// <summary>
        /// SHOpenFolderAndSelectItems takes a folder ID list, a count of child ID lists, the array
        /// holding them and flags, and returns an HRESULT.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems", ExactSpelling = true)]
        public static extern int RunSingleton(IntPtr setup, uint position_token, IntPtr rule, uint length_ivk2);
        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern int CallSingleton(IntPtr task, string attr, string helper);
        /// <summary>
        /// EnumThreadWindows calls the delegate for each top-level window of the thread until the
        /// delegate returns false; the delegate instance must stay reachable until the call
        /// returns.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern int CollectSingleton(int init_start, ParameterAuthenticationQueue token, IntPtr temp);
        /// <summary>
        /// Copies the window class name into the builder, writing at most filter_low characters
        /// including the terminator, and returns the number copied, or zero on failure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        public static extern int ForgotSingleton(IntPtr instance, StringBuilder pol, int filter_low);
        /// <summary>
        /// The return value is the id of the thread that created the window; the process id comes
        /// back through the out parameter.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        public static extern int UpdateSingleton(IntPtr item, out int attr);
        public delegate bool ParameterAuthenticationQueue(IntPtr hwnd, int lParam);

        /// <summary>
        /// Takes one of the DpiAwareness values cast to int and returns an HRESULT instead of
        /// throwing.
        /// </summary>
        [DllImport("Shcore.dll", EntryPoint = "SetProcessDpiAwareness")]
        public static extern int TestSingleton(int flagsdef);
        /// <summary>
        /// Values follow the process DPI awareness levels, ranging from unaware to per-monitor
        /// aware.
        /// </summary>
        public enum DpiAwareness
        {
            None = 0,
            SystemAware = 1,
            PerMonitorAware = 2,
        }
        
        /// <summary>
        /// Holds a pointer-sized field and a string pointer, so its size differs between 32- and
        /// 64-bit processes; the string is marshalled as a native copy that lasts only for the
        /// LoginPublisher call.
        /// </summary>
        public struct AttributeStatusDescriptor
        {
            public int _CreatorAttribute;

            public int _ServerAttribute;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string serviceAttribute;

            public IntPtr paramAttribute;

            public int _QueueAttribute;

            public int m_ProccesorAttribute;

            public int _WriterAttribute;

            public int m_AdapterAttribute;

            public int _IdentifierAttribute;
        }

        public struct CandidateAttribute
        {
            public Point m_ExpressionAttribute;

            public uint managerAttribute;

            public int m_VisitorAttribute;
        }

        /// <summary>
        /// The string field is marshalled as a UTF-16 pointer whatever the struct's CharSet, and
        /// that native copy lasts only for the SelectPublisher call.
        /// </summary>
        public struct ModelAttribute
        {
            public IntPtr exceptionAttribute;

            public int m_ComposerAttribute;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string _DicAttribute;
        }
    }
}
