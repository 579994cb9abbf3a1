/*
 * Supplies localized reactivation texts through static properties that read from one shared,
 * lazily created ResourceManager. The manager is built on first use from a base name given by
 * StringTable.bvb(15079) and the resources of this class's assembly. ReactivationCulture sets the
 * culture used by every property; if it is left null, lookups follow the current UI culture.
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
    internal class ReactivationUserControlResources
    {
        /// <summary>
        /// Filled on the first read of ReactivationResourceManager and reused afterwards, so every
        /// property lookup shares a single resource cache.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Backing field for ReactivationCulture, and the culture argument for every GetString call
        /// in this class.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Empty: instances hold no state, since the manager and culture are static fields.
        /// </summary>
        internal ReactivationUserControlResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ReactivationResourceManager
        {
            get
            {
                // This is a reference check rather than ==, so no overloaded operator is involved,
                // and the manager is created only while the field is still null.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager(StringTable.bvb(15079), typeof(ReactivationUserControlResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo ReactivationCulture
        {
            get
            {
                // Null by default, which means lookups use the thread's current UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ReactivationText01
        {
            get
            {
                // The resource name comes from StringTable.bvb(15164). If no resource of that name
                // is found for the culture or its fallbacks, the result is null, so callers that
                // display it get no text.
                return ReactivationResourceManager.GetString(StringTable.bvb(15164), resourceCulture);
            }
        }

        internal static string ReactivationText02
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15151), resourceCulture);
            }
        }

        internal static string ReactivationText03
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15135), resourceCulture);
            }
        }

        internal static string ReactivationText04
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15118), resourceCulture);
            }
        }

        internal static string ReactivationText05
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15226), resourceCulture);
            }
        }

        internal static string ReactivationText06
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15214), resourceCulture);
            }
        }

        internal static string ReactivationText07
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15195), resourceCulture);
            }
        }

        internal static string ReactivationText08
        {
            get
            {
                return ReactivationResourceManager.GetString(StringTable.bvb(15281), resourceCulture);
            }
        }

        internal static string ReactivationText09
        {
            get
            {
                // This is the last text in the set. Like the others, its value depends on the
                // culture set at the moment of the read, not on the culture when the class was
                // first used.
                return ReactivationResourceManager.GetString(StringTable.bvb(15267), resourceCulture);
            }
        }
    }
}
