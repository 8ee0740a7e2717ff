/*
 * Checks that the MySR tool strip renderer draws no edge line by rendering a strip to a bitmap and
 * comparing its outer rows with the back colour.
 */
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.Contacts;
using Xunit;

namespace Export.Tests
{
    public class WidgetTests
    {
        [Fact]
        public void MySRRendersToolStripWithoutBorder()
        {
            // The plain system renderer draws a border line; MySR leaves the strip's edges in its
            // back colour.
            Assert.True(EdgeDiffersFromBackground(new ToolStripSystemRenderer()));
            Assert.False(EdgeDiffersFromBackground(new MySR()));
        }

        private static bool EdgeDiffersFromBackground(ToolStripRenderer renderer)
        {
            // Only the top and bottom pixel rows of the 120 by 30 strip are scanned, so a line on
            // the left or right edge would go unnoticed.
            Color background = Color.FromArgb(255, 10, 200, 30);
            using (var strip = new ToolStrip { Renderer = renderer, BackColor = background, AutoSize = false, Size = new Size(120, 30) })
            using (var bitmap = new Bitmap(strip.Width, strip.Height))
            {
                strip.DrawToBitmap(bitmap, new Rectangle(0, 0, strip.Width, strip.Height));
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, 0).ToArgb() != background.ToArgb() || bitmap.GetPixel(x, bitmap.Height - 1).ToArgb() != background.ToArgb())
                        return true;
                return false;
            }
        }
    }
}
