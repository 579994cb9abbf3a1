using System;
using System.Runtime.InteropServices;
using System.Text;

namespace was.dna
{
    /// <summary>
    /// Windows loader calls DNAWrapper uses to reach the licence library at run time.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Returns IntPtr.Zero on failure; because SetLastError is on, the reason can be read with
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string fileName);

        /// <summary>
        /// Export names are ANSI byte strings, so this import uses CharSet.Ansi while LoadLibrary
        /// uses Unicode.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr GetProcAddress(IntPtr module, string procName);

        /// <summary>
        /// Each successful LoadLibrary needs one FreeLibrary. Delegates built from the exports must
        /// not be called once the library is unloaded.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool FreeLibrary(IntPtr module);
    }

    // The exports of the licence library, in the argument order DNAWrapper passes.
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaProtectionOkDelegate(string productKey, int requestEvalCode, int useMachineId);
    /// <summary>
    /// The library sees only valueSize, so the capacity of value must agree with it; because
    /// valueSize is passed by ref, the library can write a size back. StdCall must match the
    /// exports.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaParamDelegate(string param, StringBuilder value, ref int valueSize);
    /// <summary>
    /// The same buffer rule applies here: the capacity of msg must agree with msgSize.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaErrorDelegate(int errorNo, StringBuilder msg, ref int msgSize);
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaSetCdmPathDelegate(string pathName);
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaSetLanguageDelegate(int language);
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaValidateDelegate(string productKey);
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaSendPasswordDelegate(string productKey, string activationCode);
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaReactivateDelegate(string productKey, string activationCode, string password, string newPassword);
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaQueryDelegate(string productKey, string activationCode);
    /// <summary>
    /// Several parameters are strings, so arguments passed in the wrong order still compile; the
    /// order must match the export exactly.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate int DnaActivateDelegate(string productKey, string activationCode, string password, string email);
}
