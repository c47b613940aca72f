// Stand-in for the Windows Media Player control (AxWMPLib.AxWindowsMediaPlayer, WMPLib): plays nothing; it shows the name of the file it was given and keeps a play state that stop() ends.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPlaying = 3
    }

    public interface IWMPControls
    {
        void stop();
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, WMPLib.IWMPControls
    {
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        // Setting a file starts "playing" it, as the player does by default.
        public string URL
        {
            get { return url; }
            set
            {
                url = value ?? "";
                playState = url == "" ? WMPLib.WMPPlayState.wmppsUndefined : WMPLib.WMPPlayState.wmppsPlaying;
                Invalidate();
            }
        }

        public WMPLib.WMPPlayState playState { get; private set; }

        public WMPLib.IWMPControls Ctlcontrols
        {
            get { return this; }
        }

        void WMPLib.IWMPControls.stop()
        {
            if (url != "") playState = WMPLib.WMPPlayState.wmppsStopped;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            string text = url == "" ? "" : Path.GetFileName(url) + (playState == WMPLib.WMPPlayState.wmppsStopped ? " (stopped)" : "");
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
