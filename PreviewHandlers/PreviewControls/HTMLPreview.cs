using System;
using System.IO;
using System.Windows.Forms;
using PreviewHandlers.Interfaces;

namespace PreviewHandlers.PreviewControls
{
    /// <summary>
    /// Shows a file in a web browser: HTML pages, text and any type without a preview of its own.
    /// Under Mono there is no browser engine, so the browser draws nothing.
    /// </summary>
    public class HTMLPreview : UserControl, IPreviewControl
    {
        private WebBrowser webPreview;

        public HTMLPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file shown.
        /// </summary>
        public string FilePath { get; private set; }

        public void ShowFile(string p_strFilePath)
        {
            string strFullPath = new FileInfo(p_strFilePath).FullName;
            using (File.OpenRead(strFullPath))
            {
                //The file must be readable before the browser is pointed at it
            }
            FilePath = strFullPath;
            webPreview.Navigate(new Uri(strFullPath));
        }

        /// <summary>
        /// Shows the file whose path the object holds.
        /// </summary>
        public void ShowObject(PreviewParam p_objPreviewParam)
        {
            ShowFile(Convert.ToString(p_objPreviewParam.m_Preview_object));
        }

        private void InitializeComponent()
        {
            this.webPreview = new WebBrowser();
            this.webPreview.Dock = DockStyle.Fill;
            this.webPreview.Name = "webPreview";
            this.Controls.Add(this.webPreview);
            this.Name = "HTMLPreview";
        }
    }
}
