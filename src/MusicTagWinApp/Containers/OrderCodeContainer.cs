/*
 * COM interface bound through an IUnknown vtable, so its members must keep this order; only NewReg
 * returns its HRESULT, while failures in the others surface as exceptions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MusicTagWinApp.Win32;

namespace MusicTagWinApp.Containers
{
    [Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface OrderCodeContainer
    {
        void RestartReg();

        void QueryReg();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint NewReg([In] FileDialog.SIGDN v, out IntPtr ivk);

        void CountReg();

        void Compare();
    }
}
