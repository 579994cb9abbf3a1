/*
 * Exposes a fixed set of localized strings through static properties, each backed by one shared
 * ResourceManager. The first property read builds the manager from a base name returned by
 * StringTable.bvb and the resources embedded in this class's assembly, and later reads reuse it.
 * Every text property passes the class-wide culture field into GetString, so setting ErrorCulture
 * once changes what all later reads return.
 */
namespace MusicTag.Activation
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class ActivationErrorUserControlResources
    {
        /// <summary>
        /// Created lazily by ErrorResourceManager and then kept for the life of the process;
        /// nothing in this class resets it.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Stays null unless ErrorCulture is set; a null culture makes GetString use the calling
        /// thread's current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Empty, because all state lives in the static fields and every lookup goes through static
        /// members.
        /// </summary>
        internal ActivationErrorUserControlResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ErrorResourceManager
        {
            get
            {
                // Because of this check, the base name and assembly are resolved only on the first
                // access, not on every string read.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager(StringTable.bvb(15442), typeof(ActivationErrorUserControlResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ErrorCulture
        {
            get
            {
                // Returns null until a caller assigns a culture.
                return resourceCulture;
            }
            set
            {
                // This field is shared by every text property below and is not thread-local, so a
                // change applies to lookups made from any thread.
                resourceCulture = value;
            }
        }

        internal static string ErrorText01
        {
            get
            {
                // GetString looks up the name that StringTable.bvb returns for this number. It
                // tries the given culture, then its parent cultures, then the neutral resources,
                // and returns null if the name exists in none of them.
                return ErrorResourceManager.GetString(StringTable.bvb(15530), resourceCulture);
            }
        }

        internal static string Cancel
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15514), resourceCulture);
            }
        }

        internal static string ErrorText02
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15489), resourceCulture);
            }
        }

        internal static string ErrorText03
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15602), resourceCulture);
            }
        }

        internal static string ErrorText04
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15590), resourceCulture);
            }
        }

        internal static string ErrorText05
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15579), resourceCulture);
            }
        }

        internal static string ErrorText06
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15664), resourceCulture);
            }
        }

        internal static string ErrorText07
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15653), resourceCulture);
            }
        }

        internal static string ErrorText08
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15640), resourceCulture);
            }
        }

        internal static string ErrorText09
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15631), resourceCulture);
            }
        }

        internal static string ErrorText10
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15716), resourceCulture);
            }
        }

        internal static string ErrorText11
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15704), resourceCulture);
            }
        }

        internal static string ErrorText12
        {
            get
            {
                return ErrorResourceManager.GetString(StringTable.bvb(15690), resourceCulture);
            }
        }
    }
}
