/*
 * Returns localized texts for the trial-expired view, each read on demand from one ResourceManager
 * shared across the class. The manager is created the first time any property needs it, using a
 * base name from StringTable.bvb(15256) and this class's assembly. Because every property passes
 * the same static culture, one assignment to TrialExpiredCulture switches all seven texts.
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
    internal class TrialExpiredUserControlResources
    {
        /// <summary>
        /// Null until the first lookup; after that, the same manager and its loaded resource sets
        /// are reused.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// If left null, GetString resolves strings for the current UI culture of the calling
        /// thread.
        /// </summary>
        private static CultureInfo resourceCulture;

        internal TrialExpiredUserControlResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager TrialExpiredResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The constructor only records the base name and assembly, so a missing
                    // resource set surfaces on the first string lookup rather than here.
                    resourceMan = new ResourceManager(StringTable.bvb(15256), typeof(TrialExpiredUserControlResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo TrialExpiredCulture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Takes effect on the next property read; strings already fetched are not changed.
                resourceCulture = value;
            }
        }

        internal static string TrialExpiredText01
        {
            get
            {
                return TrialExpiredResourceManager.GetString(StringTable.bvb(15341), resourceCulture);
            }
        }

        internal static string TrialExpiredText02
        {
            get
            {
                return TrialExpiredResourceManager.GetString(StringTable.bvb(15324), resourceCulture);
            }
        }

        internal static string TrialExpiredText03
        {
            get
            {
                return TrialExpiredResourceManager.GetString(StringTable.bvb(15299), resourceCulture);
            }
        }

        internal static string TrialExpiredText04
        {
            get
            {
                return TrialExpiredResourceManager.GetString(StringTable.bvb(14386), resourceCulture);
            }
        }

        internal static string TrialExpiredText05
        {
            get
            {
                return TrialExpiredResourceManager.GetString(StringTable.bvb(14372), resourceCulture);
            }
        }

        internal static string TrialExpiredText06
        {
            get
            {
                return TrialExpiredResourceManager.GetString(StringTable.bvb(14359), resourceCulture);
            }
        }

        internal static string TrialExpiredText07
        {
            get
            {
                // The resource name comes from StringTable.bvb(14347), looked up with the shared
                // culture like the other six properties.
                return TrialExpiredResourceManager.GetString(StringTable.bvb(14347), resourceCulture);
            }
        }
    }
}
