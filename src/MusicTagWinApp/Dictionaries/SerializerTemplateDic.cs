/*
 * Declares an IUnknown-based COM interface. Member order fixes the native vtable slots, so
 * reordering methods breaks calls.
 */
using MusicTagWinApp.Consumers;
using System;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Dictionaries
{
    [Guid("B63EA76D-1F85-456F-A19C-48159EFA858B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface SerializerTemplateDic
    {
        void ReflectDefinition();
        void CheckDefinition();
        void CompareDefinition();
        void WriteDefinition();

        /// <summary>
        /// Returns the raw HRESULT instead of throwing, so check it before using the out value.
        /// </summary>
        [PreserveSig()]
        Int32 ChangeDefinition(out UInt32 i);
        [PreserveSig()]
        Int32 CallDefinition([In] UInt32 min_res, [MarshalAs(UnmanagedType.Interface)] out DecoratorErrorConsumer visitor);
        void DisableDefinition();
    }
}
