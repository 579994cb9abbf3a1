namespace MusicTag.Activation
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class ActivationLockoutUserControlResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ActivationLockoutUserControlResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager LockoutResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager(StringTable.bvb(15795), typeof(ActivationLockoutUserControlResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo LockoutCulture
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

        internal static string LockoutText01
        {
            get
            {
                return LockoutResourceManager.GetString(StringTable.bvb(15757), resourceCulture);
            }
        }

        internal static string LockoutText02
        {
            get
            {
                return LockoutResourceManager.GetString(StringTable.bvb(15842), resourceCulture);
            }
        }

        internal static string LockoutText03
        {
            get
            {
                return LockoutResourceManager.GetString(StringTable.bvb(15810), resourceCulture);
            }
        }

        internal static string LockoutText04
        {
            get
            {
                return LockoutResourceManager.GetString(StringTable.bvb(15823), resourceCulture);
            }
        }

        internal static string LockoutText05
        {
            get
            {
                return LockoutResourceManager.GetString(StringTable.bvb(14907), resourceCulture);
            }
        }

        internal static string LockoutText06
        {
            get
            {
                return LockoutResourceManager.GetString(StringTable.bvb(14864), resourceCulture);
            }
        }
    }
}
