using System;
using System.IO;

/// <summary>
/// Makes small audio files for the tests.
/// </summary>
internal static class TestAudio
{
    /// <summary>
    /// A new folder under the temp folder.
    /// </summary>
    internal static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "musictag-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// An MP3 of silent MPEG-1 layer III frames (128 kbit/s, 44.1 kHz).
    /// </summary>
    internal static string Mp3(string folder, string name)
    {
        string path = Path.Combine(folder, name);
        using (FileStream stream = File.Create(path))
        {
            byte[] frame = new byte[417];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x00;
            for (int i = 0; i < 40; i++)
                stream.Write(frame, 0, frame.Length);
        }
        return path;
    }
}
