// Stand-in for SignWare.NETCFTools (the licensing vendor's helper library of the WPF program
// MusicTag, not available here). Only DNA.MD5File is called: it gives the real MD5 of a file.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SignWare.NETCFTools
{
    public static class DNA
    {
        /// <summary>
        /// The MD5 of the file's bytes as 32 lower-case hex digits.
        /// </summary>
        public static string MD5File(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in md5.ComputeHash(stream))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
