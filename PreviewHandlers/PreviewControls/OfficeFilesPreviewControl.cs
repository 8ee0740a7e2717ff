using System;
using System.IO;
using System.Windows.Forms;
using PreviewHandlers.Interfaces;
using ShellPreview;

namespace PreviewHandlers.PreviewControls
{
    /// <summary>
    /// Shows an Office document through the preview handler that Office registers for it.
    /// </summary>
    public class OfficeFilesPreviewControl : UserControl, IPreviewControl
    {
        private PreviewHandlerHost objPreviewHost;

        public OfficeFilesPreviewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file handed to the preview handler.
        /// </summary>
        public string FilePath
        {
            get { return objPreviewHost.FilePath; }
        }

        public void ShowFile(string p_strFilePath)
        {
            objPreviewHost.Open(new FileInfo(p_strFilePath).FullName);
        }

        /// <summary>
        /// Shows the document whose path the object holds.
        /// </summary>
        public void ShowObject(PreviewParam p_objPreviewParam)
        {
            ShowFile(Convert.ToString(p_objPreviewParam.m_Preview_object));
        }

        private void InitializeComponent()
        {
            this.objPreviewHost = new PreviewHandlerHost();
            this.objPreviewHost.Dock = DockStyle.Fill;
            this.objPreviewHost.Name = "objPreviewHost";
            this.Controls.Add(this.objPreviewHost);
            this.Name = "OfficeFilesPreviewControl";
        }
    }
}
