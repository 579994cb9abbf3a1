using System.Runtime.InteropServices;

// The shell's COM classes the program creates with new. Windows serves them; on other hosts the
// build compiles the stand-ins of stubs/com under these names instead (see MusicTagWinApp.csproj).

namespace MusicTagWinApp.Win32.Taskbar
{
    [ComImport]
    [Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class CTaskbarList
    {
    }
}

namespace MusicTagWinApp.Win32.FileDialog
{
    [ComImport]
    [Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class FileOpenDialogRCW
    {
    }

    [ComImport]
    [Guid("C0B4E2F3-BA21-4773-8DBA-335EC946EB8B")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class FileSaveDialogRCW
    {
    }
}
