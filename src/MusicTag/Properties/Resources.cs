using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace MusicTag.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceLookup
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager(StringTable.bvb(331), typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static Bitmap BitmapResourceA
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(425), resourceCulture);
            }
        }

        internal static string StringResourceA
        {
            get
            {
                return ResourceLookup.GetString(StringTable.bvb(409), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceB
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(387), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceC
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(395), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceD
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(498), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceE
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(510), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceF
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(490), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceG
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(473), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceH
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(454), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceI
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(15922), resourceCulture);
            }
        }

        internal static string StringResourceB
        {
            get
            {
                return ResourceLookup.GetString(StringTable.bvb(15932), resourceCulture);
            }
        }

        internal static string StringResourceC
        {
            get
            {
                return ResourceLookup.GetString(StringTable.bvb(15914), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceJ
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(15895), resourceCulture);
            }
        }

        internal static string StringResourceD
        {
            get
            {
                return ResourceLookup.GetString(StringTable.bvb(15878), resourceCulture);
            }
        }

        internal static string StringResourceE
        {
            get
            {
                return ResourceLookup.GetString(StringTable.bvb(15986), resourceCulture);
            }
        }

        internal static Bitmap BitmapResourceK
        {
            get
            {
                return (Bitmap)ResourceLookup.GetObject(StringTable.bvb(15999), resourceCulture);
            }
        }

        internal static string ClearingAll
        {
            get
            {
                return ResourceLookup.GetString("ClearingAll", resourceCulture);
            }
        }

        internal static string FlacFileExtension
        {
            get
            {
                return ResourceLookup.GetString("FlacFileExtension", resourceCulture);
            }
        }

        internal static string ReadingTags
        {
            get
            {
                return ResourceLookup.GetString("ReadingTags", resourceCulture);
            }
        }

        internal static string StatusTextAttemptingToDownloadCoverArtImage
        {
            get
            {
                return ResourceLookup.GetString("StatusTextAttemptingToDownloadCoverArtImage", resourceCulture);
            }
        }

        internal static string StatusTextCoverArtImageRetrieved
        {
            get
            {
                return ResourceLookup.GetString("StatusTextCoverArtImageRetrieved", resourceCulture);
            }
        }

        internal static string StatusTextNoCoverArtImageFound
        {
            get
            {
                return ResourceLookup.GetString("StatusTextNoCoverArtImageFound", resourceCulture);
            }
        }

        internal static string Undo
        {
            get
            {
                return ResourceLookup.GetString("Undo", resourceCulture);
            }
        }
    }
}
