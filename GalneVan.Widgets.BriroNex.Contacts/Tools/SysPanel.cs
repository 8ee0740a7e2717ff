using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysPanel
{
    /// <summary>
    /// A panel that can be double buffered, drawn with a curled lower-right corner, framed in a
    /// border colour and dragged by the user.
    /// </summary>
    public class SysPanel : Panel
    {
        /// <summary>
        /// Border colours of the panel; None draws no border.
        /// </summary>
        public enum MyEnum
        {
            None,
            Gray
        }

        private const int CURL_SIZE = 16;
        private bool m_bIsCurledEdge;
        private MyEnum m_objPanelBorderColor;
        private Point m_objDragStart;

        public bool DoubleBuffer
        {
            get { return DoubleBuffered; }
            set { DoubleBuffered = value; }
        }

        public bool IsCurledEdge
        {
            get { return m_bIsCurledEdge; }
            set { m_bIsCurledEdge = value; Invalidate(); }
        }

        /// <summary>
        /// When true, the user moves the panel by dragging it with the left mouse button.
        /// </summary>
        public bool Movable { get; set; }

        public MyEnum PanelBorderColor
        {
            get { return m_objPanelBorderColor; }
            set { m_objPanelBorderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_objPanelBorderColor == MyEnum.Gray)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
            if (m_bIsCurledEdge)
            {
                Point[] a_objCurl = { new Point(Width - CURL_SIZE, Height), new Point(Width, Height - CURL_SIZE), new Point(Width - CURL_SIZE, Height - CURL_SIZE) };
                e.Graphics.FillPolygon(SystemBrushes.ControlDark, a_objCurl);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_objDragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Movable && e.Button == MouseButtons.Left)
                Location = new Point(Left + e.X - m_objDragStart.X, Top + e.Y - m_objDragStart.Y);
        }
    }
}
