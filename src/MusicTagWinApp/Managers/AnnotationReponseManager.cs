using System;
using System.Linq;
using System.Text;

namespace MusicTagWinApp.Managers
{
    /// <summary>
    /// Holds one entry, a word and its values. ToString prints it in the tab-separated form that
    /// PrintIssuer reads.
    /// </summary>
    class AnnotationReponseManager
    {
        private string readerError;
        private String[] m_InstanceError
            = new string[0];

        //
        // Descirption: put the data to the inner conatiner of the current object
        // which means assigns the attributes to the member objects of the instance.
        // Parameters:
        // i: string to store
        // paramers : values associated with the string
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AnnotationReponseManager(string i, params string[] paramers)
        {
            this.readerError
                = i;
            // An explicit null keeps the empty array, so PrepareIssuer never returns null.
            if (paramers != null)
            {
                // The caller's array is kept, not copied.
                m_InstanceError = paramers;
            }
        }


        //
        // Description:
        // Return the stored string.
        //
        // Parameters:
        // void
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadIssuer()
        {
            return this.readerError;
        }

        //
        // Description:
        // Return the values associated with the stored string.
        //
        // Parameters:
        // void
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String[] PrepareIssuer()
        {
            return this.m_InstanceError;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            StringBuilder strs
                = new System.Text.StringBuilder();
            strs.Append(this.readerError);
            // A value that contains a tab would be read back as two values.
            for (int pred = 0; pred < this.m_InstanceError.Length; pred++)
            {
                strs.Append("\t");
                strs.Append(this.m_InstanceError[pred]);
            }
            return strs.ToString();
        }

    }
}
