using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using MusicTag.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;
using DlStatus = MusicTag.Serialization.InfoDescriptor.DlStatus;

namespace MusicTagWinApp.Listeners
{
    /// <summary>
    /// Picture search: the covers that one picture source, or the enabled ones in their order,
    /// find for the song, downloaded and shown as thumbnails. RunRules is the chosen one, its
    /// downloaded file at OrderAccount.
    /// </summary>
    internal class ParserTagListener : WebSearchForm
    {
        private ExceptionDescriptor song;
        private SOURCE? source;
        private FilterDescriptor chosen;

        public ParserTagListener() : base("Search picture from network")
        {
        }

        public void StartGlobal(ExceptionDescriptor value) => song = value;

        public void SelectRules(SOURCE? value) => source = value;

        public FilterDescriptor RunRules() => chosen;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Text = string.Format("{0} | {1} | {2}", song.Title, song.Artist, song.Album);
            if (!source.HasValue)
                AddSourceEditor(FilterDescriptor.ListAccount(), FilterDescriptor.VerifyAccount);
            // Search runs as the background step and ShowPictures gets its result.
            Run("Searching...", Search, ShowPictures);
        }

        private List<(Image, string, object)> Search()
        {
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            int page = 0;
            foreach (SourceItem item in FilterDescriptor.AwakeAccount())
            {
                if (!cancel.IsCancellationRequested && (source.HasValue ? item.Src == source : item.Enabled))
                    found.AddRange(CreatorListenerMock.SearchSource(item.Src, true, found, page++, song, cancel));
            }
            CreatorListenerMock.RankCandidates(found, song);
            List<(Image, string, object)> pictures = new List<(Image, string, object)>();
            // One cover for each PublishAccount value, the one of the best-ranked candidate.
            foreach (FilterDescriptor picture in found.Select(c => c.GetCover()).Where(p => p != null).GroupBy(p => p.PublishAccount()).Select(g => g.First()))
            {
                // Numbered by the pictures kept so far, so a failed download's file is overwritten
                // by the next one.
                string path = DatabaseMapper.CancelContainer() + "webPicture" + pictures.Count;
                // After cancelling, the remaining covers are skipped, not downloaded.
                if (cancel.IsCancellationRequested || picture.NewAccount().Invoke(cancel, path, 100000).Item1 != DlStatus.END)
                    continue;
                try
                {
                    // Read as bytes so the file is not held open; the MemoryStream is left open
                    // because an Image made from a stream needs it for its whole life.
                    Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
                    // The cover points at the file only once it decoded as an image.
                    picture.FindAccount(path);
                    pictures.Add((image, ErrorContainerConsumer.PrepareComparator(picture.CallAccount()) + "\n" + image.Width + "x" + image.Height, picture));
                }
                catch (ArgumentException)
                {
                    // Not a picture: left out.
                }
            }
            return pictures;
        }

        protected override bool Accept(object row)
        {
            chosen = (FilterDescriptor)row;
            return true;
        }
    }
}
