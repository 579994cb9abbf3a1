/*
 * Sets up the tag display control. The constructor connects the custom-tags control and the
 * fingerprinting service's cover-art callback to this control's handlers. It also shows the
 * placeholder artwork, creates empty data and tag lists, and builds a file path under the local
 * application data folder. Each of the five events keeps its subscribers in a backing field,
 * updated through lock-free compare-and-swap accessors. A window-level key handler for pasting
 * artwork is attached separately, and the connection flag is set from outside.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TagLib;

namespace MusicTag
{
    public partial class TaggedDataDisplayUserControl : UserControl
    {
        internal event TagDataEditedEventHandler TagDataEdited
        {
            // Reads the current delegate, builds a combined one and swaps it in only if the field
            // still holds what was read. If another thread changed the field meanwhile,
            // CompareExchange returns the newer value, which differs from handler2, so the loop
            // retries with that value.
            add { TagDataEditedEventHandler handler2; TagDataEditedEventHandler handler = this.tagDataEditedHandler; do { handler2 = handler; handler = Interlocked.CompareExchange<TagDataEditedEventHandler>(ref this.tagDataEditedHandler, (TagDataEditedEventHandler)Delegate.Combine((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
            // Same retry loop as add. Delegate.Remove leaves the list unchanged when value was
            // never subscribed, and yields null once the last handler is removed.
            remove { TagDataEditedEventHandler handler2; TagDataEditedEventHandler handler = this.tagDataEditedHandler; do { handler2 = handler; handler = Interlocked.CompareExchange<TagDataEditedEventHandler>(ref this.tagDataEditedHandler, (TagDataEditedEventHandler)Delegate.Remove((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
        }

        internal event EventHandler ConnectionChanged
        {
            add { EventHandler handler2; EventHandler handler = this.connectionChangedHandler; do { handler2 = handler; handler = Interlocked.CompareExchange<EventHandler>(ref this.connectionChangedHandler, (EventHandler)Delegate.Combine((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
            remove { EventHandler handler2; EventHandler handler = this.connectionChangedHandler; do { handler2 = handler; handler = Interlocked.CompareExchange<EventHandler>(ref this.connectionChangedHandler, (EventHandler)Delegate.Remove((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
        }

        internal event EventHandler TagsSaved
        {
            // Subscribers to TagsSaved are kept in the loadCompleted field, so anything invoking
            // that field reaches them.
            add { EventHandler handler2; EventHandler handler = this.loadCompleted; do { handler2 = handler; handler = Interlocked.CompareExchange<EventHandler>(ref this.loadCompleted, (EventHandler)Delegate.Combine((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
            remove { EventHandler handler2; EventHandler handler = this.loadCompleted; do { handler2 = handler; handler = Interlocked.CompareExchange<EventHandler>(ref this.loadCompleted, (EventHandler)Delegate.Remove((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
        }

        internal event ArtworkLoadTracker ProgressChanged
        {
            add { ArtworkLoadTracker handler2; ArtworkLoadTracker handler = this.artworkLoadTracker; do { handler2 = handler; handler = Interlocked.CompareExchange<ArtworkLoadTracker>(ref this.artworkLoadTracker, (ArtworkLoadTracker)Delegate.Combine((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
            remove { ArtworkLoadTracker handler2; ArtworkLoadTracker handler = this.artworkLoadTracker; do { handler2 = handler; handler = Interlocked.CompareExchange<ArtworkLoadTracker>(ref this.artworkLoadTracker, (ArtworkLoadTracker)Delegate.Remove((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
        }

        public event CoverArtImageReceivedEventHandler OnCoverArtImageReceived
        {
            add { CoverArtImageReceivedEventHandler handler2; CoverArtImageReceivedEventHandler handler = this.coverArtReceivedHandler; do { handler2 = handler; handler = Interlocked.CompareExchange<CoverArtImageReceivedEventHandler>(ref this.coverArtReceivedHandler, (CoverArtImageReceivedEventHandler)Delegate.Combine((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
            remove { CoverArtImageReceivedEventHandler handler2; CoverArtImageReceivedEventHandler handler = this.coverArtReceivedHandler; do { handler2 = handler; handler = Interlocked.CompareExchange<CoverArtImageReceivedEventHandler>(ref this.coverArtReceivedHandler, (CoverArtImageReceivedEventHandler)Delegate.Remove((Delegate)handler2, (Delegate)value), handler); } while (handler != handler2); }
        }

        public TaggedDataDisplayUserControl(was.fingerprint.Fingerprinting fingerprint)
        {
            InitializeComponent();

            customTagsUserControl.TagValueChanged += MarkFilesModified;

            customTagsUserControl.TagAdded += OnCustomTagChanged;

            customTagsUserControl.TagRemoved += OnCustomTagSelected;

            artworkPictureBox.Image = global::MusicTag.Properties.Resources.BitmapResourceK;

            imageConverter = new ImageToImageSourceConverter();

            fingerprintService = fingerprint;

            // The service must already be stored in fingerprintService, because the subscription
            // goes through that field.
            this.fingerprintService.OnCoverartObtained += HandleCoverArtObtained;

            this._showConfirmArtwork(false);

            // Both lists start empty rather than null, so later code can add to them without a
            // check.
            dataContainers = new List<TaggedMusicDataContainer>();

            this.currentTags = new List<Tag>();

            filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // At this point filePath is the local application data folder followed by a separator,
            // "MusicTag Songs" and another separator.
            this.filePath = filePath + System.IO.Path.DirectorySeparatorChar.ToString() + "MusicTag Songs" + System.IO.Path.DirectorySeparatorChar.ToString();

            // Creates the folder before a name is appended, so it exists for the path built next.
            // CreateDirectory does nothing when the folder is already there.
            System.IO.Directory.CreateDirectory(filePath);

            // From here on, filePath names an entry inside that folder rather than the folder
            // itself.
            this.filePath = filePath + System.IO.Path.DirectorySeparatorChar.ToString() + StatusText.bvb(3051);

            //remove the "no information found " when starting.
            stackPanelNoInformationFound.Visibility = Visibility.Hidden;
        }


        /// <summary>
        /// The RoutedEventArgs signature fits a routed event such as Loaded. Window.GetWindow needs
        /// the control to sit inside a window, and each call adds another subscription. Key presses
        /// anywhere in that window then reach OnArtworkPasteKeyDown.
        /// </summary>
        private void AttachKeyDownHandler(object obj, RoutedEventArgs obi)
        {
            Window.GetWindow(this).KeyDown += OnArtworkPasteKeyDown;
        }

        /// <summary>
        /// Only stores the flag and does not raise ConnectionChanged, so subscribers are not told
        /// by this call.
        /// </summary>
        public void SetConnectionStatus(bool status)
        {
            connectionStatus = status;
        }
    }
}
