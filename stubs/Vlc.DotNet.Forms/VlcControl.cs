// Stand-in for the VlcControl of the Vlc.DotNet.Forms package, which NuGet does not serve. It holds
// only the members that JalneVo calls, under the package's own names, and hands the work on to the
// NuGet package LibVLCSharp and the system's libvlc, which decode the media and draw the video into
// this control's own window.
using System;
using System.Windows.Forms;
using LibVLCSharp.Shared;

namespace Vlc.DotNet.Forms
{
    public class VlcControl : Control
    {
        private LibVLC _libVlc;
        private MediaPlayer _player;

        /// <summary>
        /// Player-wide libvlc options ("--..."); they take effect when the control first plays.
        /// </summary>
        public string[] VlcMediaplayerOptions { get; set; }

        // libvlc raises these on its own threads.
        public event EventHandler EncounteredError;
        public event EventHandler EndReached;

        /// <summary>Playback time in milliseconds; -1 when nothing plays.</summary>
        public long Time
        {
            get { return _player == null ? -1 : _player.Time; }
        }

        public void Play(Uri uri, params string[] options)
        {
            if (_player == null)
            {
                Core.Initialize();
                _libVlc = new LibVLC(VlcMediaplayerOptions ?? new string[0]);
                // libvlc's own mouse and key handling would take the input from this control.
                _player = new MediaPlayer(_libVlc) { EnableMouseInput = false, EnableKeyInput = false };
                // Under Mono on X11 a control's Handle is its X window id.
                _player.XWindow = (uint)Handle.ToInt64();
                _player.EncounteredError += (s, e) => EncounteredError?.Invoke(this, EventArgs.Empty);
                _player.EndReached += (s, e) => EndReached?.Invoke(this, EventArgs.Empty);
            }
            using (var media = new Media(_libVlc, uri, options))
                _player.Play(media);
        }

        public void Stop()
        {
            _player?.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _player?.Stop();
                _player?.Dispose();
                _libVlc?.Dispose();
                _player = null;
                _libVlc = null;
            }
            base.Dispose(disposing);
        }
    }
}
