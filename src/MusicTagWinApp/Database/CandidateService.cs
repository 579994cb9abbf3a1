/*
 * Two wide-string pointers laid out in declared order for native code; swapping the fields swaps
 * what it reads.
 */
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Database
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]

    struct CandidateService
    {

        [MarshalAs(UnmanagedType.LPWStr)] public string
            attributeService;
        [MarshalAs(UnmanagedType.LPWStr)] public string
            advisorService;
        
    }
}
