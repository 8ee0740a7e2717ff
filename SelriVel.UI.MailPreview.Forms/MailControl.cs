using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// Settings of the mail view that its attachment dialog reads.
    /// </summary>
    public class MailControl
    {
        #region Datamembers
        private const string CLASS_NAME = "MailControl";

        /// <summary>
        /// Where an attachment is shown.
        /// </summary>
        public enum PreviewAttachmentInControl
        {
            ActivexControl,
            ExternalApplication
        }

        /// <summary>
        /// Upper-case extensions with their dot (".PDF") that the preview control shows, read from
        /// the preview control's XML\PreviewFileTypes.xml.
        /// </summary>
        public static List<string> m_objSupportedExtention = ReadSupportedExtensions();

        /// <summary>
        /// Folder under the user's temp folder where attachments are written for preview.
        /// </summary>
        public static string m_strPreViewFolderPath = Path.Combine(Path.GetTempPath(), "MailPreview");
        #endregion

        #region Functions Definition
        private static List<string> ReadSupportedExtensions()
        {
            try
            {
                string strXmlPath = Path.Combine(Path.GetDirectoryName(typeof(PreviewHandlers.MainPreviewControl).Assembly.Location), "XML", "PreviewFileTypes.xml");
                return XDocument.Load(strXmlPath).Descendants("FileTypeGroup").Descendants()
                    .Select(objType => ((string)objType.Attribute("SearchCriteria") ?? string.Empty).TrimStart('*').ToUpper())
                    .Where(strExt => strExt.StartsWith("."))
                    .Distinct().ToList();
            }
            catch (Exception ex)
            {
                global::MailControl.MessageClass.m_objLogFile.LogError(CLASS_NAME, "ReadSupportedExtensions", ex);
                return new List<string>();
            }
        }
        #endregion
    }
}
