/*
 * Declares Win32 entry points from user32, shell32, uxtheme and Shcore under local names, along
 * with the structs and callback delegate their signatures marshal. Callers can use them to show,
 * place and query windows, send messages to controls, read shell file info and open Explorer with
 * an item selected. A static constructor fills a set of readonly integer fields once, before the
 * class is first used; the branch it takes depends on CustomizeMapping, which returns true. The
 * extern methods hold no state of their own.
 */
using MusicTag.Filters;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace MusicTag.Strategies
{
    static class ExporterInitializerStrategy
    {
        /// <summary>
        /// Set once by the static constructor, and zero whichever branch runs, because the else
        /// branch leaves it at an int's default value.
        /// </summary>
        public static readonly int _RepositoryFactory;

        public static readonly int _RegistryFactory;

        public static readonly int templateFactory;

        public static readonly int _MethodFactory;

        public static readonly int _PrototypeFactory;

        public static readonly int codeFactory;

        public static readonly int broadcasterFactory;

        public static readonly int messageFactory;

        /// <summary>
        /// Changes the show state without waiting for the target window's thread to process it;
        /// num_visitor is the show command.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool ReadExpression(nint value, int num_visitor);

        /// <summary>
        /// Win32 reads the struct's first field as its byte size, so it must be set to
        /// Marshal.SizeOf of MerchantDecoratorContainer before the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        public static extern bool PrepareExpression(nint config, [In] ref MerchantDecoratorContainer cfg);

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        static extern bool MoveExpression(nint instance, out MerchantDecoratorContainer connection);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetExpression(nint v);

        /// <summary>
        /// Either string may be null to match any class or title; the result is zero when no
        /// top-level window matches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern nint ViewExpression(string last, string pol);

        /// <summary>
        /// Searches the children of parentHandle, starting after the child vis (zero starts at the
        /// first). Feeding each result back in as vis walks every match in turn.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        public static extern nint OrderExpression(nint parentHandle, nint vis, string temp, string cont2);

        /// <summary>
        /// Writes at most indextag minus one characters plus a terminator into col, so col's
        /// capacity must be at least indextag; the return is the copied length, zero for failure or
        /// an empty title.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode)]
        public static extern int RestartExpression(nint instance, [Out] StringBuilder col, int indextag);

        /// <summary>
        /// The SendMessage overloads share one entry point and differ only in how the last argument
        /// marshals: a raw value, a ref struct copied in and back, or a string pointer valid for
        /// the call only.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern nint StopExpression(nint item, int selection_counter, nint field, nint def2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern nint CompareExpression(nint windowHandle, int removeCONTAt, nint field, ref WriterAuthenticationReader task2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern nint ReflectExpression(nint first, int ID_col, nint control, ref PoolAuthentication reg2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern nint InterruptExpression(nint last, int column_caller, nint dic, ref BridgeAuthentication asset2);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern nint PatchExpression(nint res, int ivk, nint p2,
        [MarshalAs(UnmanagedType.LPWStr)] string counter2);

        /// <summary>
        /// Here the wParam slot is typed int, and the StringBuilder hands the target a writable
        /// buffer of its current capacity.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern nint ResetExpression(nint v, int start_ivk, int proc_Ptr, StringBuilder setup2);

        /// <summary>
        /// Packs the cursor position of the last retrieved message as x in the low 16 bits and y in
        /// the high 16, both signed. For example, 0x00C80064 gives x 100 and y 200; splitting with
        /// short casts keeps negative coordinates intact.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessagePos")]
        public static extern uint CountExpression();

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error explain a false return.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowText", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool GetExpression(nint res, string ivk);

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        public static extern nint CloneExpression(string key, uint vis, ref GetterAuthentication proc, uint ord2_ID, uint pred3length);

        /// <summary>
        /// Returns an HRESULT rather than throwing; tag is the interface ID requested for first2,
        /// which is usable only when the result is zero or positive.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHCreateItemFromParsingName", CharSet = CharSet.Unicode, SetLastError = true)]

        public static extern int FindExpression([MarshalAs(UnmanagedType.LPWStr)] string first, nint pol, ref Guid tag,
            [Out, MarshalAs(UnmanagedType.Interface)] out TestsFactory first2);

        [DllImport("shell32.dll", EntryPoint = "ILFree", ExactSpelling = true)]
        public static extern void EnableExpression(nint def);

        /// <summary>
        /// Returns an ID list the caller owns and must release with EnableExpression; zero means
        /// the path was not parsed.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILCreateFromPath", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern nint VisitExpression(string setup);

        /// <summary>
        /// Opens folder ident and selects attr_ID child items read from the array at temp; with a
        /// count of zero, ident may name a file, which is then shown selected in its folder.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems", ExactSpelling = true)]
        public static extern int RegisterExpression(nint ident, uint attr_ID, nint temp, uint second2length);

        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int VerifyExpression(nint init, string result, string temp);

        /// <summary>
        /// Invokes b once per top-level window of thread v_Ptr, stopping early when b returns
        /// false.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern int SelectExpression(int v_Ptr, CustomerFactoryManager b, nint proc);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        public static extern int InitExpression(nint windowHandle, StringBuilder visitor, int indexOf_consumer);

        /// <summary>
        /// Returns the owning thread ID, the value SelectExpression takes as v_Ptr, and writes the
        /// process ID to cust.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        public static extern int CheckExpression(nint config, out int cust);

        /// <summary>
        /// Takes a DpiAwareness value cast to int and returns an HRESULT; it fails once awareness
        /// has already been set for the process.
        /// </summary>
        [DllImport("Shcore.dll", EntryPoint = "SetProcessDpiAwareness")]

        public static extern int RemoveExpression(int task_counter);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ExporterInitializerStrategy()
        {
            // CustomizeMapping returns true, so the first branch runs; the branches differ only in
            // assigning _RepositoryFactory, which ends at zero either way.
            bool flag = CustomizeMapping();
            if (flag)
            {
                _RepositoryFactory = 0;
                _RegistryFactory = 1;
                templateFactory = 3;
                _MethodFactory = 4;
                _PrototypeFactory = 5;
                codeFactory = 6;
                broadcasterFactory = 9;
                messageFactory = 10;
            }
            else
            {
                _RegistryFactory = 1;
                templateFactory = 3;
                _MethodFactory = 4;
                _PrototypeFactory = 5;
                codeFactory = 6;
                broadcasterFactory = 9;
                messageFactory = 10;
            }
        }

        /// <summary>
        /// Passed by ref through InterruptExpression; the string marshals as a UTF-16 pointer that
        /// lives only for that call.
        /// </summary>
        public struct BridgeAuthentication
        {
            public nint interceptorAuthentication;

            public int m_StateAuthentication;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string _StubAuthentication;
        }

        /// <summary>
        /// Callback for SelectExpression that receives each window handle and the caller's lParam;
        /// returning true continues the enumeration.
        /// </summary>
        public delegate bool CustomerFactoryManager(nint hwnd, int lParam);

        /// <summary>
        /// Members take 0, 1 and 2 by position, the integers RemoveExpression is given.
        /// </summary>
        public enum DpiAwareness
        {
            None,
            SystemAware,
            PerMonitorAware
        }

        /// <summary>
        /// CloneExpression fills this in place, and its ord2_ID argument is the struct's byte size.
        /// The struct's CharSet matches the method's, so the 260- and 80-character buffers use the
        /// width the chosen API variant writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct GetterAuthentication
        {
            public nint m_TokenizerAuthentication;

            public int factoryAuthentication;

            public uint _ItemAuthentication;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string _RequestAuthentication;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string m_InitializerAuthentication;
        }

        public struct InitializerGetterID
        {
            public nint m_StatusAlgo;

            public int _ProcAlgo;

            public int _ValAuthentication;
        }

        /// <summary>
        /// Holds three ints, two points and a rectangle in sequence, all 32-bit fields underneath,
        /// for 3×4 + 2×8 + 16 = 44 bytes; PrepareExpression and MoveExpression depend on this
        /// order.
        /// </summary>
        public struct MerchantDecoratorContainer
        {
            public int _FieldAuthentication;

            public int _AnnotationAuthentication;

            public int eventAuthentication;

            public Point m_WriterAuthentication;

            public Point _ParserAuthentication;

            public Rectangle _ComparatorAuthentication;
        }

        public struct PoolAuthentication
        {
            public int rulesAuthentication;

            public int _AlgoAuthentication;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string m_AuthenticationAuthentication;

            public nint m_ExpressionAuthentication;

            public int m_ProducerAuthentication;

            public int objectAuthentication;

            public int mockAuthentication;

            public int tagAuthentication;

            public int _ConfigAuthentication;
        }

        /// <summary>
        /// Copied to the control and back by CompareExpression, so any fields the control writes
        /// are visible after the call.
        /// </summary>
        public struct WriterAuthenticationReader
        {
            public Point _DecoratorAuthentication;

            public uint m_PrinterAuthentication;

            public int m_DefinitionAuthentication;
        }

        /// <summary>
        /// Always returns true, which selects the static constructor's first branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CustomizeMapping()
        {
            return true;
        }

        /// <summary>
        /// Returns false unconditionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalcMapping()
        {
            return false;
        }
    }
}
