using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PreviewHandlers.Interfaces;

namespace PreviewHandlers.PreviewControls
{
    /// <summary>
    /// Shows a picture scaled to fit the control.
    /// </summary>
    public class ImagePreview : UserControl, IPreviewControl
    {
        private PictureBox picPreview;

        public ImagePreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file shown, or null for an object.
        /// </summary>
        public string FilePath { get; private set; }

        public Image PreviewImage
        {
            get { return picPreview.Image; }
        }

        public void ShowFile(string p_strFilePath)
        {
            ShowBytes(File.ReadAllBytes(p_strFilePath));
            FilePath = p_strFilePath;
        }

        /// <summary>
        /// Shows an Image, or the bytes of a picture.
        /// </summary>
        public void ShowObject(PreviewParam p_objPreviewParam)
        {
            Image objImage = p_objPreviewParam.m_Preview_object as Image;
            if (objImage != null)
                picPreview.Image = new Bitmap(objImage);
            else
                ShowBytes((byte[])p_objPreviewParam.m_Preview_object);
        }

        /// <summary>
        /// Shows a 32-bit copy of the decoded picture (Mono's libgdiplus draws no 24-bit picture on
        /// screen) and releases the decoded one.
        /// </summary>
        private void ShowBytes(byte[] p_objBytes)
        {
            using (Image objDecoded = Image.FromStream(new MemoryStream(p_objBytes)))
            {
                picPreview.Image = new Bitmap(objDecoded);
            }
        }

        private void InitializeComponent()
        {
            this.picPreview = new PictureBox();
            this.picPreview.Dock = DockStyle.Fill;
            this.picPreview.Name = "picPreview";
            this.picPreview.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.picPreview);
            this.Name = "ImagePreview";
        }
    }
}
