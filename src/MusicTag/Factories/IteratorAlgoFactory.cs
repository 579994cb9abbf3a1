/*
 * Reads tag text (title, artist, album, comment) from a StubResolver and exposes it and the
 * resolver through read-only members, and also provides static helpers that each take an object,
 * cast it, and return one value from it. The public constructor pulls the four values from the
 * resolver with UpdateParams and hands them on to another constructor of this class. The static
 * helpers give untyped access to regex groups, JSON objects, strings and file-system entries; each
 * throws InvalidCastException if handed the wrong type.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel.Design;



namespace MusicTag.Factories
{
    internal partial class IteratorAlgoFactory
    {


        /// <summary>
        /// Binds to the export "rc3" of the native MusicTag.dll; CharSet.Unicode makes the string
        /// argument marshal as UTF-16.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MusicTag.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "rc3")]

        private static extern IntPtr InstantiateOrder(String asset);



        private readonly String _name;
        public String CustomizeOrder()
        => _name;



        private readonly String _title;
        public String Title => _title;





        private readonly String _artist;
        public string Artist => _artist;






        private readonly String _album;
        public string Album => _album;










        private readonly String _comment;
        public String WriteOrder()
        => _comment;



        private readonly bool _isValid;
        public bool CloneOrder()
        => _isValid;








        private readonly MusicTag.Annotations.StubResolver _model;
        public MusicTag.Annotations.StubResolver DefineOrder() => _model;







        private readonly System.ValueTuple<long, string, string, string, string> _info;
        public System.ValueTuple<long, string, string, string, string> FillOrder => _info;

        /// <summary>
        /// The keys are passed in the order title, artist, album, comment.
        /// </summary>
        public IteratorAlgoFactory(MusicTag.Annotations.StubResolver str) :
            this(str, str.UpdateParams("title"), str.UpdateParams("artist"), str.UpdateParams("album"), str.UpdateParams("comment"))
        {
        }

        internal static bool MapInitializer(object xd)
        {
            return ((System.Text.RegularExpressions.Group)xd).Success;
        }











        /// <summary>
        /// JObject.Parse throws on text that is not a JSON object, and the cast throws on
        /// non-string input.
        /// </summary>
        internal static object ChangeInitializer(object z)
        {
            Newtonsoft.Json.Linq.JObject json;
            json = Newtonsoft.Json.Linq.JObject.Parse((String)z);
            return json;
        }

        /// <summary>
        /// The JObject indexer returns null for a missing key rather than throwing.
        /// </summary>
        internal static object OrderInitializer(object xd, object foo)
        {
            return ((Newtonsoft.Json.Linq.JObject)xd)[(string)foo];
        }

        /// <summary>
        /// A null argument throws NullReferenceException.
        /// </summary>
        internal static object SearchInitializer(object vfx)
        {
            return ((string)vfx).Trim();
        }

        /// <summary>
        /// True only when Title holds a non-whitespace character, so "  " gives false.
        /// </summary>
        public bool ConnectOrder() => !String.IsNullOrWhiteSpace(Title);

        /// <summary>
        /// FileSystemInfo caches Exists until Refresh is called, so this can be stale.
        /// </summary>
        internal static bool ExcludeInitializer(object fd_fc)
        {
            return ((System.IO.FileSystemInfo)fd_fc).Exists;
        }

        /// <summary>
        /// Returns only the last path segment, e.g. "C:\\a\\b.mp3" gives "b.mp3".
        /// </summary>
        internal static object ResetInitializer(object fssf)
        {
            return ((System.IO.FileSystemInfo)fssf).Name;
        }

        internal static bool LogoutInitializer()
        {
            return true;
        }

        internal static bool TestInitializer()
        {
            return false;
        }
    }
}
