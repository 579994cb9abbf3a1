// Stand-in for WMPLib/AxWMPLib, the COM interop of the Windows Media Player ActiveX control that
// the WPF program MusicTag hosts for its preview (made by aximp/tlbimp on Windows, not available
// here). It is a plain Windows Forms control that keeps the player's state: the URL, play/stop,
// the play position from the clock, the volume and the media length read from the file with TagLib.
// It makes no sound.
using System;
using System.Diagnostics;

namespace WMPLib
{
    public interface IWMPSettings
    {
        int volume { get; set; }
    }

    public interface IWMPControls
    {
        double currentPosition { get; set; }
        void play();
        void stop();
    }

    public interface IWMPMedia
    {
        double duration { get; }
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : System.Windows.Forms.Control, WMPLib.IWMPSettings, WMPLib.IWMPControls, WMPLib.IWMPMedia
    {
        private readonly Stopwatch clock = new Stopwatch();
        private double startPosition;
        private double mediaDuration;
        private string url = "";

        public string URL
        {
            get { return url; }
            set
            {
                url = value ?? "";
                clock.Reset();
                startPosition = 0;
                mediaDuration = 0;
                try
                {
                    using (TagLib.File file = TagLib.File.Create(url))
                        mediaDuration = file.Properties.Duration.TotalSeconds;
                }
                catch (Exception)
                {
                }
            }
        }

        public WMPLib.IWMPSettings settings { get { return this; } }
        public WMPLib.IWMPControls Ctlcontrols { get { return this; } }
        public WMPLib.IWMPMedia currentMedia { get { return url.Length == 0 ? null : this; } }

        public int volume { get; set; }

        public double duration { get { return mediaDuration; } }

        public double currentPosition
        {
            get { return Math.Min(startPosition + clock.Elapsed.TotalSeconds, mediaDuration); }
            set { startPosition = value; if (clock.IsRunning) clock.Restart(); else clock.Reset(); }
        }

        public void play()
        {
            if (url.Length != 0)
                clock.Start();
        }

        public void stop()
        {
            clock.Reset();
            startPosition = 0;
        }
    }
}
