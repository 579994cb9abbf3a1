using SignWare.NETCFTools;
using System;
using System.IO;
using System.Reflection;

namespace was.dna
{
    public static class DNAProtection
    {
        /// <summary> 
        /// ProductKey is the unique ID for an application 
        /// </summary> 
        public static readonly string ProductKey = StringTable.bvb(14475); 

        /// <summary> 
        /// Expected MD5 hash of the executable. 
        /// </summary> 
        public static readonly String unShuffledMD5 = StringTable.bvb(14639); 

        /// <summary> 
        /// Invokes DNA_ProtectionOK API 
        /// </summary> 
        public static int DNA_ProtectionOK_API()
        {
            // Both flags come from the value table and are passed unchanged as the evaluation-code
            // and machine-ID arguments.
            int Request_Evalcode = ValueProvider.bvf(4);
            int Use_MachineID    = ValueProvider.bvf(0);

            return DNAWrapper.DNA_ProtectionOK( 
                ProductKey, 
                Request_Evalcode, 
                Use_MachineID ); 
        }

        /// <summary> 
        /// Invokes the  MD5CHECK API provided by signwarenetcftools. 
        /// </summary> 
        /// <returns> bool </returns> 
        public static bool CheckMD5()
        {
            // Any failure while locating or hashing the file is reported as a mismatch, not
            // thrown.
            try
            {
                string MD5Hash = DNA.MD5File(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + StringTable.bvb(14466)); // Accurate Executable's MD5 hash calculation, to be used in CheckMD5

                // An empty hash counts as failure before it is compared with the expected value.
                if (MD5Hash == "")
                    return false; 

                if (MD5Hash != unShuffledMD5)
                    return false; 

                return true; 
            }
            catch (Exception)
            {
                return false; 
            }
        }
    }
}
