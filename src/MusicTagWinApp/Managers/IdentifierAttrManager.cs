/*
 * A pair of string pointers laid out in order, each marshalled as a UTF-16 native string
 * regardless of the struct's CharSet.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MusicTagWinApp.Managers
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct IdentifierAttrManager
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string m_StructCode;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string m_UtilsCode;
    }
}
