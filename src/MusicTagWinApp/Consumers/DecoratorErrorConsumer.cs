/*
 * COM interface bound by its GUID, with its methods listed in native vtable order after IUnknown;
 * ComputePrinter returns it. Calls go by slot, so the members must not be reordered.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MusicTagWinApp.Win32;

namespace MusicTagWinApp.Consumers
{

    [Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface DecoratorErrorConsumer
    {
        void ReflectDefinition();
        void StopDefinition();
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        uint IncludeDefinition(FileDialog.SIGDN task, out IntPtr cust);

        void WriteDefinition();
        void Compare();
    }

}
