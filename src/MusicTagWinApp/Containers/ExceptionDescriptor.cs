/*
 * Holds the title, artist, album and comment tags read from one ConfigDescriptorState, along with
 * that state, a source key, an availability flag and a five-value tuple, and returns each through
 * a read-only accessor. The public constructor reads the four tags from the state and passes them
 * to the five-argument constructor. The static helpers take and return object and cast inside, so
 * an argument of the wrong type fails there with InvalidCastException and not at compile time.
 */
using MusicTag;
using static MusicTag.Serialization.InfoDescriptor;
using System.Net.Http;
using MusicTag.States;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Containers
{
    partial class ExceptionDescriptor
    {
        readonly string sourceKey;
        readonly string title;
        readonly string artist;
        readonly string album;
        readonly string info;
        readonly bool isAvailable;
        readonly ConfigDescriptorState state;
        readonly System.ValueTuple<long,string,string,string,string> details;

        /// <summary>
        /// CharSet.Unicode marshals the argument as a UTF-16 string; the result comes back as a raw
        /// pointer, with no conversion or release in this class.
        /// </summary>
        [DllImport("MusicTag.dll", EntryPoint = "rc3", CharSet = CharSet.Unicode)]
        static extern System.IntPtr CallNative(string info);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PushAccount()
        {
            return sourceKey;
        }

        public string Title { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return title; } }

        public string Artist { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return artist; } }

        public string Album { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return album; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ResolveAccount()
        {
            return info;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AssetAccount()
        {
            return isAvailable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigDescriptorState SortAccount()
        {
            return state;
        }

        /// <summary>
        /// ValueTuple is a struct, so callers get a copy and cannot change the stored details.
        /// </summary>
        public System.ValueTuple<long,string,string,string,string> CancelAccount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return details; } }

        /// <summary>
        /// Arguments run left to right: title, artist, album, then comment. ReadTag makes the same
        /// GetText call, so all four tags are read alike. A null ident throws
        /// NullReferenceException before the chained constructor runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExceptionDescriptor(ConfigDescriptorState ident) : this(ident, (string)ReadTag(ident,"title"), (string)ReadTag(ident, "artist"), ident.GetText("album"), ident.GetText("comment"))
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DestroyAccount()
        {
            // Gives false for a null, empty or whitespace-only title such as "  ", and true for "
            // a ", since the test does not trim first.
            return !string.IsNullOrWhiteSpace(Title);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsBlank(object a)
        {
            // A null argument casts to a null string and counts as blank.
            return string.IsNullOrWhiteSpace((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCaptureValue(object a)
        {
            // Group and Match both derive from Capture, so either can be passed; null throws
            // NullReferenceException.
            return ((System.Text.RegularExpressions.Capture)a).Value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ParseJson(object a)
        {
            // JSON whose root is an array or a scalar makes JObject.Parse throw
            // JsonReaderException.
            return JObject.Parse((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetToken(object a, object b)
        {
            // The key must suit the token: a property name for a JObject, an int index for a
            // JArray. A missing property on a JObject yields null, not an exception.
            return ((JToken)a)[b];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimText(object a)
        {
            // For example " Song \n" becomes "Song"; null throws NullReferenceException.
            return ((string)a).Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FileExists(object a)
        {
            // Exists reflects the FileSystemInfo's cached state, which can be out of date unless
            // Refresh has been called on it.
            return ((FileSystemInfo)a).Exists;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadTag(object a, object b)
        {
            // Both arguments are cast before the lookup, so the tag name must be a string;
            // whatever GetText returns for an absent tag passes through unchanged.
            return ((ConfigDescriptorState)a).GetText((string)b);
        }
    }
}
