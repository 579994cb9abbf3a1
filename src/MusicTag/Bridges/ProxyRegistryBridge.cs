/*
 * Declares an imported IUnknown-based COM interface with slots in declaration order. AssetTest is
 * PreserveSig, so it returns the native status code unconverted while writing a native pointer
 * chosen by the SIGDN value.
 */
using MusicTagWinApp.Win32.FileDialog;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MusicTag.Bridges
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE")]
    interface ProxyRegistryBridge
    {
        void ResolveTest();
        void ValidateTest();

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        UInt32 AssetTest(
            SIGDN reference, 
            [Out] out IntPtr pred
        );

        void GetTest();
        void Compare();
    }
}
