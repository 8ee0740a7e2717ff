/*
 * Renders tool strips in the system style but draws no border, because the border override never
 * calls the base method.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace GalneVan.Widgets.BriroNex.Contacts
{
    public class MySR : ToolStripSystemRenderer
    {
        public MySR()
        {
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {

            //don't draw border
        }
    }
}
