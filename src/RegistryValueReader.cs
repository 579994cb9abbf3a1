internal class RegistryValueReader
{
    /// <summary>
    /// Retrieves an installation path from the Windows Registry, trying a second key when the first one has no value
    /// </summary>
    /// <returns>If the Registry key exists it returns the string path, else it returns a 'null'</returns>
    public static string ReadRegistryValue()
    {
        string installPath = null;
        string keyName = StringTable.bvb(5942);
        string subKeyPath = StringTable.bvb(5920) + keyName + StringTable.bvb(5985);

        // Registry.GetValue gives null when the key or value is missing, and "as string" also
        // turns a non-string value into null, so both cases fall through to the second root.
        installPath = Microsoft.Win32.Registry.GetValue(StringTable.bvb(5989) + subKeyPath, StringTable.bvb(5977), (object)null) as string;
        if (installPath == null)
        {
            // Same sub-key and value name as above; only the root prefix differs.
            installPath = Microsoft.Win32.Registry.GetValue(StringTable.bvb(5952) + subKeyPath, StringTable.bvb(5977), (object)null) as string;
        }
        return installPath;
    }
}
