// STAND-IN for the Windows shell preview handler host (the COM IPreviewHandler that Office
// registers for its documents), which does not exist under Mono. It renders nothing: it only
// shows which file it was handed.
using System.Drawing;
using System.Windows.Forms;

namespace ShellPreview
{
    public class PreviewHandlerHost : Control
    {
        /// <summary>
        /// The file last opened.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Hands the file to the preview handler registered for its extension.
        /// </summary>
        public void Open(string p_strFilePath)
        {
            FilePath = p_strFilePath;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, "Office preview handler stand-in: " + FilePath, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
