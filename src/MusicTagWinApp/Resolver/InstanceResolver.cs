/*
 * COM interface bound through an IUnknown vtable, so member order must stay fixed. CallPool yields
 * a uint through its out parameter and CollectPool maps a uint to an OrderCodeContainer, and both
 * return their HRESULT instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MusicTagWinApp.Containers;

namespace MusicTagWinApp.Resolver
{
    [Guid("B63EA76D-1F85-456F-A19C-48159EFA858B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface InstanceResolver
    {
        void RestartReg();

        void RevertReg();

        void RunPool();

        void CountReg();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CallPool(out uint reference);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CollectPool([In] uint voffset, [MarshalAs(UnmanagedType.Interface)] out OrderCodeContainer reg);

        void ForgotPool();
    }
}
