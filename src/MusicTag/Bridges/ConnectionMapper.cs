/*
 * Declares an IUnknown-based COM interface whose slots follow declaration order, so reordering
 * members would call the wrong native function. CancelTest and IncludeTest are PreserveSig and
 * return the native status code, and IncludeTest hands back a ProxyRegistryBridge.
 */
using MusicTag.Serialization;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MusicTag.Bridges;

namespace MusicTag.Bridges
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("B63EA76D-1F85-456F-A19C-48159EFA858B")]
    interface ConnectionMapper
    {
        void ResolveTest();
        void CreateTest();
        void TestTest();
        void GetTest();

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int CancelTest([Out] out UInt32 first);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        Int32 IncludeTest([In] UInt32 assetcounter,
            [MarshalAs(UnmanagedType.Interface), Out] out ProxyRegistryBridge cfg);

        void InvokeTest();
    }
}
