/*
 * Declares an IUnknown-based COM interface; methods map to vtable slots in declaration order, so
 * none can be reordered or removed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static MusicTagWinApp.Win32.FileDialog;

namespace MusicTag.Filters
{
    [Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface TestsFactory
    {
        void ConcatParser();

        void LoginParser();

        /// <summary>
        /// Returns the raw HRESULT instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint LogoutParser(SIGDN task, out nint col);

        void InstantiateParser();
        void Compare();
    }
}
