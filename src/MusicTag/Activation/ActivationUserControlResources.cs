namespace MusicTag.Activation
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class ActivationUserControlResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ActivationUserControlResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ActivationResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager(StringTable.bvb(14878), typeof(ActivationUserControlResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ActivationCulture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ActivationText01
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(14929), resourceCulture);
            }
        }

        internal static string Confirm
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(14913), resourceCulture);
            }
        }

        internal static string ActivationText02
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(14921), resourceCulture);
            }
        }

        internal static string EMail
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(15030), resourceCulture);
            }
        }

        internal static string ActivationText03
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(15036), resourceCulture);
            }
        }

        internal static string ActivationText04
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(15022), resourceCulture);
            }
        }

        internal static string ActivationText05
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(15006), resourceCulture);
            }
        }

        internal static string Password
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(14987), resourceCulture);
            }
        }

        internal static string ActivationText06
        {
            get
            {
                return ActivationResourceManager.GetString(StringTable.bvb(15092), resourceCulture);
            }
        }
    }
}
