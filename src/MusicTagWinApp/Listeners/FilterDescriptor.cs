/*
 * Keeps one shared list of search sources and, per instance, the state of a picture pick. At type
 * initialization six default SourceItem entries are built, then passed to JsonToSourceItemList
 * along with the JSON stored in the PictureInfo_SourceItemList setting. VerifyAccount writes the
 * list back into that setting. Each instance stores a picture URL, info URL, source, selection
 * index, picking flag and download delegate, each behind its own setter and getter with no checks,
 * so each keeps its default (null, zero or false) until set.
 */
using System.Collections.Generic;
using static MusicTagWinApp.Properties.Settings;

namespace MusicTagWinApp.Listeners
{
    using Newtonsoft.Json;
    using System;
    using System.Threading;
    using Web;
    using SOURCE = Web.SOURCE;
    using DlStatus = MusicTag.Serialization.InfoDescriptor.DlStatus;

    // Tag the Search Websites and Preferences 
    internal class FilterDescriptor
    {
        /// <summary>
        /// Created once in the static constructor and never replaced, so every instance sees the
        /// same list.
        /// </summary>
        private static readonly List<SourceItem> sourceItems;
        // The currently available search websites bind to the ListBox of SearchSourcesAvailable

        private string pictureUrl;
        // Current Picture URL picked
        private string pictureInfoUrl;
        // Current Picture Info URL picked
        private SOURCE pictureSource;
        // thumbnail requirement, for greater speed in loading thumbnail-pics

        private int pictureSelection;
        // Current Picture Selection If the Picker Fucntion is On.
        private bool isPicking;
        // General Status: Picknig Pictures (if true) Or Not(if false)

        private Func<CancellationTokenSource, string, int,
            System.ValueTuple<DlStatus, long>> downloadPicture;
        // helper function, to directly download a picture from the given local URI

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<SourceItem> ListAccount()
        {
            // Returns the list itself, so a caller's changes reach later AwakeAccount and
            // VerifyAccount calls.
            return sourceItems;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<SourceItem> AwakeAccount()
        {
            // The ordering rule belongs to GetSortedSourceItemList; this only hands it the shared
            // list.
            return SourceItem.GetSortedSourceItemList(ListAccount());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static FilterDescriptor()
        {
            // The defaults must exist before the stored setting is applied below, because
            // JsonToSourceItemList receives this list as its target.
            sourceItems = new List<SourceItem>()
            {
                new SourceItem(SOURCE.Music163,0,true,false),
                new SourceItem(SOURCE.QQ,1,true,false),
                new SourceItem(SOURCE.ITunes,3,false,false),
                new SourceItem(SOURCE.Kuwo,3,false,false),
                new SourceItem(SOURCE.Lastfm,4,false,true),
                new SourceItem(SOURCE.Vgmdb,5,false,true)
            };

            // GetSettings returns object, so this cast restores the Settings type needed to reach
            // the setting.
            SourceItem.JsonToSourceItemList(((Properties.Settings)GetSettings()).
                PictureInfo_SourceItemList, ListAccount());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void VerifyAccount()
        {
            // Serializes the whole shared list, the counterpart of the read in the static
            // constructor; the next line only assigns the setting.
            var message = (string)ToJson(ListAccount());

            ((Properties.Settings)GetSettings()).PictureInfo_SourceItemList = message;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InterruptAccount( string key)
        {
            // A null or empty key is stored as given and comes back unchanged from PublishAccount.
            pictureUrl = key;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PublishAccount()
        {
            return pictureUrl;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FindAccount( string i)
        {
            pictureInfoUrl = i;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string OrderAccount()
        {
            return pictureInfoUrl;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FlushAccount( SOURCE ident)
        {
            // Until this is called, pictureSource holds the SOURCE member whose value is zero.
            pictureSource = ident;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SOURCE CallAccount()
        {
            return pictureSource;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PrintAccount( int item_high)
        {
            pictureSelection = item_high;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int PostAccount()
        {
            return pictureSelection;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckAccount( bool applyinfo)
        {
            isPicking = applyinfo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DisableAccount()
        {
            return isPicking;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Func<CancellationTokenSource, string, int, ValueTuple<DlStatus, long>> NewAccount()
        {
            // Returns null until SearchAccount has stored a delegate, so invoking the result
            // before then throws NullReferenceException.
            return downloadPicture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SearchAccount(
            Func<CancellationTokenSource, string, int, ValueTuple<DlStatus, long>> last)
        {
            // Replaces any earlier delegate; it takes a CancellationTokenSource, a string and an
            // int and returns a DlStatus paired with a long.
            downloadPicture = last;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSettings()
        {
            // Default is the application's Settings instance, reached through the static using of
            // Properties.Settings.
            return Default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToJson(object a)
        {
            // Json.NET default settings apply, so the output has no indentation and no type names.
            return JsonConvert.SerializeObject(a);
        }
    }
}
