/*
 * Declares an IUnknown-based COM interface whose methods bind to vtable slots in declaration
 * order; reordering or removing any shifts every later call.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Containers
{
    [Guid("B63EA76D-1F85-456F-A19C-48159EFA858B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface WorkerFactory
    {
        void ConcatParser();

        void AddParser();

        void StartParser();

        void InstantiateParser();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DeleteParser(out uint spec);

        /// <summary>
        /// PreserveSig hands back the HRESULT as an int, so callers must check it before using the
        /// returned TestsFactory.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FillParser([In] uint next_task,

            [MarshalAs(UnmanagedType.Interface)] out MusicTag.Filters.TestsFactory b);

        void RateParser();
    }
}
