using System;
using System.IO;
using System.Windows.Forms;
using MailControl;
using PreviewHandlers.PreviewControls;

namespace MailExaminer.UserControls
{
    /// <summary>
    /// Shows a PDF attachment: its bytes are written to a file in the preview folder, which the
    /// preview control's PdfPreview then shows.
    /// </summary>
    public class SysPDFPreview : UserControl
    {
        private const string CLASS_NAME = "SysPDFPreview";
        private PdfPreview m_objPdfPreview;

        public SysPDFPreview()
        {
            m_objPdfPreview = new PdfPreview();
            m_objPdfPreview.Dock = DockStyle.Fill;
            Controls.Add(m_objPdfPreview);
        }

        /// <summary>
        /// The attachment's path; its file name names the preview file.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// The folder the preview file is written to.
        /// </summary>
        public string PreviewFolderPath { get; set; }

        /// <summary>
        /// The PDF's bytes; setting them writes the preview file and shows it.
        /// </summary>
        public byte[] FileByteArray
        {
            set
            {
                try
                {
                    string strName = string.IsNullOrEmpty(FullPath) ? "preview.pdf" : FullPath.Substring(FullPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                    Directory.CreateDirectory(PreviewFolderPath);
                    string strPreviewFile = Path.Combine(PreviewFolderPath, strName);
                    File.WriteAllBytes(strPreviewFile, value);
                    m_objPdfPreview.ShowFile(strPreviewFile);
                }
                catch (Exception ex)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "FileByteArray", ex);
                }
            }
        }
    }
}
