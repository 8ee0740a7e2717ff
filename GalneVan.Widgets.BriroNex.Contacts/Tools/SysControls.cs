using System.Windows.Forms;

namespace GalneVan.Tools.SysCheckBox
{
    /// <summary>
    /// The widget library's check box.
    /// </summary>
    public class SysCheckBox : CheckBox
    {
    }
}

namespace GalneVan.Tools.SysPictureBox
{
    /// <summary>
    /// The widget library's picture box.
    /// </summary>
    public class SysPictureBox : PictureBox
    {
    }
}

namespace GalneVan.Tools.SysTableLayout
{
    /// <summary>
    /// The widget library's table layout panel.
    /// </summary>
    public class SysTableLayoutPanel : TableLayoutPanel
    {
    }
}
