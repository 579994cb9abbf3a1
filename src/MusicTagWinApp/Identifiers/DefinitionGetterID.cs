/*
 * Passes two strings to native code as pointers to null-terminated UTF-16 text, overriding the
 * CharSet.Auto choice per field.
 */
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Identifiers
{

    /// <summary>A data structure used for getting
    /// definition.</summary>    
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DefinitionGetterID
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string m_ServerFactory;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string _SystemFactory;

    }
}
