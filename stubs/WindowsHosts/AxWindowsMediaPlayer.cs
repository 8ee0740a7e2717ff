// STAND-IN for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer), which
// does not exist under Mono. It plays nothing: it only shows which file it was handed.
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control
    {
        private string m_strURL;

        /// <summary>
        /// The media file to play.
        /// </summary>
        public string URL
        {
            get { return m_strURL; }
            set { m_strURL = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, "Media player stand-in: " + m_strURL, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
