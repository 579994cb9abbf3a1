using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MusicTag.States;
using MusicTagWinApp.Web;

namespace MusicTagWinApp.Common
{
    /// <summary>
    /// Choose from file tags: the pictures stored in the tags of the given files, as thumbnails;
    /// OrderSystem is the chosen one.
    /// </summary>
    internal class AccountObject : WebSearchForm
    {
        private List<string> paths;
        private ConfigDescriptorState.TestsRegistry chosen;

        public AccountObject() : base("Choose picture from file tags")
        {
        }

        public void InterruptSystem(List<string> value) => paths = value;

        public ConfigDescriptorState.TestsRegistry OrderSystem() => chosen;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Run("Reading...", Read, ShowPictures);
        }

        private List<(Image, string, object)> Read()
        {
            List<(Image, string, object)> pictures = new List<(Image, string, object)>();
            foreach (string path in paths)
            {
                // After a cancel the remaining paths are skipped rather than ending the loop, so
                // the pictures read so far are still returned.
                if (cancel.IsCancellationRequested || path == null)
                    continue;
                using (ConfigDescriptorState state = new ConfigDescriptorState(path))
                {
                    if (!state.IsOpened())
                        continue;
                    state.ReadTextFields();
                    state.ReadLyrics();
                    state.ReadAudioProperties();
                    state.ReadAllPictures();
                    // A file without pictures, or whose entry holds another type, gives no
                    // thumbnails instead of throwing.
                    foreach (ConfigDescriptorState.TestsRegistry picture in state["allpicturedata"] as List<ConfigDescriptorState.TestsRegistry> ?? new List<ConfigDescriptorState.TestsRegistry>())
                    {
                        Image image = ConfigDescriptorState.DecodePicture(picture);
                        // Pictures that fail to decode are left out; the caption puts the size
                        // under the file name, e.g. "a.mp3\n500x500".
                        if (image != null)
                            pictures.Add((image, Path.GetFileName(path) + "\n" + image.Width + "x" + image.Height, picture));
                    }
                }
            }
            return pictures;
        }

        protected override bool Accept(object row)
        {
            chosen = (ConfigDescriptorState.TestsRegistry)row;
            return true;
        }
    }
}
