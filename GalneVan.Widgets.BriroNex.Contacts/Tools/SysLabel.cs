using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysLabel
{
    /// <summary>
    /// A label that the user can drag when it is movable.
    /// </summary>
    public class SysLabel : Label
    {
        private Point m_objDragStart;

        /// <summary>
        /// When true, the user moves the label by dragging it with the left mouse button.
        /// </summary>
        public bool Movable { get; set; }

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
