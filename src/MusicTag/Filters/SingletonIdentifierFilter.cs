/*
 * Declares Win32 entry points from user32, shell32 and uxtheme under local names, with the structs
 * and callback delegate they marshal. The window calls show, focus, retitle, theme and query
 * windows. Several SendMessage overloads differ only in how the last arguments are marshalled: a
 * handle, a struct by reference, a wide string or a text buffer. The shell calls fetch file info,
 * create a shell item for a path, and open a folder with items selected; an ID list made by
 * CustomizePrinter is released with ClonePrinter.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using MusicTagWinApp.Consumers;

namespace MusicTag.Filters
{
    static class SingletonIdentifierFilter
    {
        /// <summary>
        /// ShowWindowAsync posts the show command to the window's thread and returns without
        /// waiting for it to be processed.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool SearchPrinter(IntPtr item, int position_counter);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool DefinePrinter(IntPtr spec);
        /// <summary>
        /// The native SendMessage has one signature, so each overload here only changes how wParam
        /// and lParam are marshalled; pick the one matching the lParam type the message expects.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr InitPrinter (IntPtr init, int version_caller,IntPtr template, IntPtr data);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr NewPrinter(IntPtr res, int selection_Z, IntPtr state, ref RegistryCustomerContainer caller2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr InsertPrinter(IntPtr config, int second_X, IntPtr serv, ref AuthenticationIdentifierFilter config2);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr CreatePrinter(IntPtr last, int idx_reg, IntPtr template, ref WrapperMockStrategy info2);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr EnablePrinter(IntPtr reference, int token,
            IntPtr rule, [MarshalAs(UnmanagedType.LPWStr)] string caller2);

        /// <summary>
        /// The StringBuilder is passed as a writable buffer for the receiving window to fill, so
        /// its capacity must cover what the message may write.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr ValidatePrinter(IntPtr key, int start_cfg, int meantemp,
            StringBuilder cust2);
        /// <summary>
        /// GetMessagePos packs the cursor position of the last retrieved message, with x in the low
        /// 16 bits and y in the high 16 bits, each signed.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessagePos")]
        public static extern uint DestroyPrinter();
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report the reason when this returns false.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowText", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool ConnectPrinter(IntPtr value, String cont);


        /// <summary>
        /// SHGetFileInfo fills consumer; size_first2 should be the marshalled size of
        /// ClientTemplateDic and value3_X holds the flags choosing what is filled.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        public static extern IntPtr ResetPrinter(string task, uint colPtr, ref ClientTemplateDic consumer, uint size_first2, uint value3_X);

        /// <summary>
        /// Returns an HRESULT instead of throwing; comp is the interface ID requested for
        /// connection2, which is usable only when the result is not negative.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHCreateItemFromParsingName", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int ComputePrinter(
            [MarshalAs(UnmanagedType.LPWStr)] string res, IntPtr selection, ref Guid comp,
            [MarshalAs(UnmanagedType.Interface)] out DecoratorErrorConsumer connection2);
        [DllImport("shell32.dll", EntryPoint = "ILFree", ExactSpelling = true)]
        public static extern void ClonePrinter(IntPtr itemList);

        /// <summary>
        /// ILCreateFromPath allocates an item ID list that the caller owns and must free with
        /// ClonePrinter once done with it.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILCreateFromPath", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CustomizePrinter(string task);
        /// <summary>
        /// value is the folder's ID list, pol_offset the number of child ID lists in the comp
        /// array, and end_ord2 the flags.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems", ExactSpelling = true)]
        public static extern int CalculatePrinter(IntPtr value, uint pol_offset, IntPtr comp, uint end_ord2);
        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int OrderPrinter(IntPtr key, string caller, string proc);

        //
        // Description: EnumThreadWindows will enumerate all TopLevelWindows controlled by a thread and call
        // the callback for each one, passing the IntPtr requested in the LPARAM of the call
        //
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern int ListPrinter(int position_value, WriterValuePolicy col, IntPtr dic);
        /// <summary>
        /// GetClassName writes at most mean_template characters, terminator included, into attr and
        /// returns the copied length, or zero on failure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        public static extern int MovePrinter(IntPtr spec,
           StringBuilder attr, int mean_template);

        /// <summary>
        /// Returns the thread that created the window; the process ID comes back through pred.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        public static extern int CalcPrinter(IntPtr def, out int pred);

        /// <summary>
        /// Sequential layout by default: field order and types define the native struct
        /// InsertPrinter passes by reference, so fields must not be reordered or retyped.
        /// </summary>
        public struct AuthenticationIdentifierFilter
        {
            public int m_RuleIdentifier;
            public int tokenizerIdentifier;
             [MarshalAs(UnmanagedType.LPTStr)] public string
                baseIdentifier;
            public IntPtr m_IndexerIdentifier;
            public int m_MessageIdentifier;
            public int m_ProcIdentifier;
            public int objectPredicate;
            public int m_ReponsePredicate;
            public int m_ConfigurationPredicate;

        }

        public struct ManagerIdentifier
        {
            public IntPtr clientIdentifier;
            public int _FilterIdentifier;
            public int composerIdentifier;

        }


        /// <summary>
        /// Inline character arrays of 260 and 80 keep this struct the same size as the native
        /// buffer SHGetFileInfo writes into.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ClientTemplateDic
        {
            // a handle to the icon that represents the file
            public IntPtr _FactoryIdentifier;
            public int m_TaskIdentifier;
            public uint _StructIdentifier;
            // display name( or path)
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string _ModelIdentifier;

            //type name of the file.
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string
                _SpecificationIdentifier;
        };


        /// <summary>
        /// Read by native code through NewPrinter, so the field order is its memory layout.
        /// </summary>
        public struct RegistryCustomerContainer
        {
            public Point observerIdentifier;
            public uint m_BroadcasterIdentifier;
            public int m_InfoIdentifier;

        }

        public struct WrapperMockStrategy
        {
            public IntPtr m_ProductPredicate;
            public int m_SetterPredicate;
            [MarshalAs(UnmanagedType.LPWStr)] public string
                m_CustomerPredicate;

        }


        /// <summary>
        /// Callback for ListPrinter, called once per window; returning false stops the enumeration.
        /// </summary>
        public delegate bool WriterValuePolicy(IntPtr hwnd, int lParam);
    }
}
