/*
 * Paints a group box with its frame in a chosen colour, or leaves painting to GroupBox when that
 * colour is empty. Setting the colour repaints at once. The custom paint clears the background,
 * draws the frame, then blanks and redraws the caption over the frame's top line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysGroupBox
{
    /// <summary>
    /// A group box whose frame is drawn in GroupBoxBorderColor; an empty colour keeps the
    /// standard frame.
    /// </summary>
    public class SysGroupBox : GroupBox
    {
        private Color m_objGroupBoxBorderColor = Color.Empty;

        public Color GroupBoxBorderColor
        {
            get { return m_objGroupBoxBorderColor; }
            set { m_objGroupBoxBorderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_objGroupBoxBorderColor.IsEmpty)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.Clear(BackColor);
            Size objTextSize = TextRenderer.MeasureText(e.Graphics, Text, Font);
            // The top edge runs through the middle of the caption: a caption 15 pixels high gives
            // 7.
            int iTop = objTextSize.Height / 2;
            using (Pen objPen = new Pen(m_objGroupBoxBorderColor))
            {
                // Minus one keeps the right and bottom lines inside the control.
                e.Graphics.DrawRectangle(objPen, 0, iTop, Width - 1, Height - iTop - 1);
            }
            if (!string.IsNullOrEmpty(Text))
            {
                Rectangle objTextArea = new Rectangle(6, 0, objTextSize.Width, objTextSize.Height);
                using (SolidBrush objBack = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(objBack, objTextArea);
                }
                TextRenderer.DrawText(e.Graphics, Text, Font, objTextArea, ForeColor);
            }
        }
    }
}
