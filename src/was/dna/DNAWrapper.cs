/*
 * Loads a native library, named by the DNA_6400 field, from the executing assembly's directory and
 * exposes its exports as static methods. All methods share the module handle in the static hModule
 * field. Each wrapper loads the library on first use through InitDNAWrapper and returns -1 if that
 * fails. Otherwise it looks up its export by a name from StringTable, binds it to a delegate with
 * Marshal.GetDelegateForFunctionPointer and returns the native integer result unchanged. Close
 * releases the handle when one is held.
 */
using System; 
using System.IO; 
using System.Runtime.InteropServices; 
using System.Text; 
using System.Reflection; 

namespace was.dna
{
    /// <summary>
    /// Every member is static, so one loaded module serves the whole process, and any wrapper may
    /// be called without calling InitDNAWrapper first.
    /// </summary>
    public class DNAWrapper
    {
        /// <summary>
        /// These names are read from StringTable when the type is initialized. DNA_6400 is the
        /// library file name passed to LoadLibrary; each of the others is an entry-point name
        /// passed to GetProcAddress by exactly one wrapper.
        /// </summary>
        private static readonly String DNA_6400               = StringTable.bvb(14711); 
        private static readonly String DNA_6400_Param         = StringTable.bvb(14701); 
        private static readonly String DNA_6400_Error         = StringTable.bvb(14683); 
        private static readonly String DNA_6400_SetCDMPathName= StringTable.bvb(14665); 
        private static readonly String DNA_6400_SetLanguage   = StringTable.bvb(14780); 
        private static readonly String DNA_6400_Validate      = StringTable.bvb(14764); 
        private static readonly String DNA_6400_SendPassword  = StringTable.bvb(14745); 
        private static readonly String DNA_6400_Reactivate    = StringTable.bvb(14730); 
        private static readonly String DNA_6400_Query         = StringTable.bvb(14841); 
        private static readonly String DNA_6400_Activate      = StringTable.bvb(14819); 

        /// <summary>
        /// IntPtr.Zero means no library is loaded. new IntPtr() starts the handle at zero, which is
        /// what makes the first wrapper call trigger InitDNAWrapper.
        /// </summary>
        private static IntPtr hModule = new IntPtr(); 
        /// <summary> 
        /// Dynamically load library from the directory of the executing assembly. 
        /// </summary> 
        /// <returns>True, if library is loaded</returns> 
        public static bool InitDNAWrapper()
        {
             //Get the path of executing dll and load the dna core dll.
             String path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace(StringTable.bvb(14704), "");
             // If the directory is missing, LoadLibrary is skipped and hModule keeps its previous
             // value, so the method returns true only if a handle was already held.
             if (Directory.Exists(path) == true)
             {
                // LoadLibrary yields IntPtr.Zero on failure, which the check below turns into
                // false; a successful call overwrites any handle stored earlier.
                hModule = NativeMethods.LoadLibrary(path + Path.DirectorySeparatorChar + DNA_6400);
             }
             // The result reflects hModule after the attempt, not whether LoadLibrary actually ran
             // on this call.
             if (hModule != IntPtr.Zero) return true;
            else return false;
        }
        #region API Wrapper function 

        /// <summary>
        /// Forwards the product key and two integer flags to the native export. Unlike the other
        /// wrappers, it takes its export name straight from StringTable rather than from a field.
        /// </summary>
        public static int DNA_ProtectionOK( 
            string product_key, 
            int Request_EvalCode, 
            int Use_MachineID ) 
        { 
            // A zero handle means nothing has loaded the library yet. When that lazy load fails,
            // -1 comes back without any native call, so callers have to tell this -1 apart from
            // native result codes.
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            // The export address is looked up again on every call rather than cached.
            IntPtr pProc = NativeMethods.GetProcAddress(hModule, StringTable.bvb(14719)) ; 

            // The delegate type fixes the signature used to marshal the arguments, so it has to
            // match the native export's parameter list and order exactly.
            DnaProtectionOkDelegate _DNA_GO_ProtectionOK = (DnaProtectionOkDelegate)Marshal.GetDelegateForFunctionPointer(
                                                               pProc, 
                                                               typeof(DnaProtectionOkDelegate)); 

            // The native result is returned as is.
            return _DNA_GO_ProtectionOK( 
                product_key, 
                Request_EvalCode, 
                Use_MachineID ); 
        } 

        /// <summary>
        /// Reads a named parameter into a caller-supplied StringBuilder. The buffer size is passed
        /// by reference, so the native function can write a length back into the caller's variable.
        /// </summary>
        public static int DNA_Param( 
            string param, 
            StringBuilder value, 
            ref int value_size ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, DNA_6400_Param); 

            DnaParamDelegate _DNA_GO_Param = (DnaParamDelegate)Marshal.GetDelegateForFunctionPointer(
                                                pProc, 
                                                typeof(DnaParamDelegate)); 

            return _DNA_GO_Param( 
                param, 
                value, 
                ref value_size ); 

        } 

        /// <summary>
        /// Uses the same buffer-and-size pattern as DNA_Param, keyed by an integer error number
        /// instead of a parameter name.
        /// </summary>
        public static int DNA_Error( 
            int  error_no, 
            StringBuilder msg, 
            ref int    msg_size ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, DNA_6400_Error); 

            DnaErrorDelegate _DNA_GO_Error = (DnaErrorDelegate)Marshal.GetDelegateForFunctionPointer(
                                                 pProc, 
                                                 typeof(DnaErrorDelegate)); 

            return _DNA_GO_Error( 
                error_no, 
                msg, 
                ref msg_size ); 

        } 

        /// <summary>
        /// Passes a single path string to the export named by DNA_6400_SetCDMPathName and returns
        /// its code.
        /// </summary>
        public static int DNA_SetCDMPathName( 
            string path_name ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_SetCDMPathName); 

            DnaSetCdmPathDelegate _DNA_GO_SetCDMPathName = (DnaSetCdmPathDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                                   pProc, 
                                                                   typeof( DnaSetCdmPathDelegate )); 

            return _DNA_GO_SetCDMPathName( 
                path_name ); 

        } 

        /// <summary>
        /// Passes the integer language value through unchanged to the export named by
        /// DNA_6400_SetLanguage.
        /// </summary>
        public static int DNA_SetLanguage( 
            int language ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_SetLanguage); 

            DnaSetLanguageDelegate _DNA_GO_SetLanguage = (DnaSetLanguageDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                             pProc, 
                                                             typeof( DnaSetLanguageDelegate )); 

            return _DNA_GO_SetLanguage( 
                language ); 

        } 

        /// <summary>
        /// Sends only the product key. If the library cannot be loaded, it returns -1 without any
        /// native call.
        /// </summary>
        public static int DNA_Validate( 
            string product_key ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_Validate); 

            DnaValidateDelegate _DNA_GO_Validate = (DnaValidateDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                       pProc, 
                                                       typeof( DnaValidateDelegate )); 

            return _DNA_GO_Validate( 
                product_key ); 

        } 

        /// <summary>
        /// Passes product key and activation code, in that order, to the export named by
        /// DNA_6400_SendPassword.
        /// </summary>
        public static int DNA_SendPassword( 
            string product_key, 
            string activation_code ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_SendPassword); 

            DnaSendPasswordDelegate _DNA_GO_SendPassword = (DnaSendPasswordDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                               pProc, 
                                                               typeof( DnaSendPasswordDelegate )); 

            return _DNA_GO_SendPassword( 
                product_key, 
                activation_code ); 

        } 

        /// <summary>
        /// Forwards four strings in declaration order. Since password and new_password are both
        /// plain strings, swapping them at a call site would compile and silently reach the wrong
        /// native parameters.
        /// </summary>
        public static int DNA_Reactivate( 
            string product_key, 
            string activation_code, 
            string password, 
            string new_password ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_Reactivate); 

            DnaReactivateDelegate _DNA_GO_Reactivate = (DnaReactivateDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                           pProc, 
                                                           typeof( DnaReactivateDelegate )); 

            return _DNA_GO_Reactivate( 
                product_key, 
                activation_code, 
                password, 
                new_password ); 

        } 

        /// <summary>
        /// Takes the same two-string arguments as DNA_SendPassword but binds to the export named by
        /// DNA_6400_Query.
        /// </summary>
        public static int DNA_Query( 
            string product_key, 
            string activation_code ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_Query); 

            DnaQueryDelegate _DNA_GO_Query = (DnaQueryDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                 pProc, 
                                                 typeof( DnaQueryDelegate ) ); 

            return _DNA_GO_Query( 
                product_key, 
                activation_code ); 

        } 

        /// <summary>
        /// Forwards product key, activation code, password and email, in that order, to the export
        /// named by DNA_6400_Activate.
        /// </summary>
        public static int DNA_Activate( 
            string product_key, 
            string activation_code, 
            string password, 
            string email ) 
        { 
            if( hModule == IntPtr.Zero ) 
            { 
                if(!InitDNAWrapper()) 
                    return -1; 
            } 

            IntPtr pProc = NativeMethods.GetProcAddress(hModule, 
                                          DNA_6400_Activate); 


            DnaActivateDelegate _DNA_GO_Activate = (DnaActivateDelegate)Marshal.GetDelegateForFunctionPointer( 
                                                       pProc, 
                                                       typeof( DnaActivateDelegate ) ); 

            return _DNA_GO_Activate( 
                product_key, 
                activation_code, 
                password, 
                email ); 

        } 

        /// <summary> 
        ///  Only valid after init 
        /// </summary> 
        public static void Close()
        {
            // The zero check skips FreeLibrary when no module was ever loaded, so calling Close
            // before any wrapper call does nothing.
            if (hModule != IntPtr.Zero)
                NativeMethods.FreeLibrary(hModule); 
        } 
        #endregion 

    } 

}
