using System.IO;
using Logger;

namespace MailControl
{
    /// <summary>
    /// Shared state and resources of the mail preview dialogs.
    /// </summary>
    public static class MessageClass
    {
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("MailPreview");

        /// <summary>
        /// Set to false while an attachment is being copied for preview, and to true once the
        /// dialog has shown it.
        /// </summary>
        public static bool obj_isCopyDone;

        /// <summary>
        /// The NoPreviewAvailable.gif picture embedded in this assembly.
        /// </summary>
        public static byte[] NoPreviewAvailableBytes
        {
            get
            {
                using (Stream objStream = typeof(MessageClass).Assembly.GetManifestResourceStream("NoPreviewAvailable.gif"))
                using (MemoryStream objBytes = new MemoryStream())
                {
                    objStream.CopyTo(objBytes);
                    return objBytes.ToArray();
                }
            }
        }

        /// <summary>
        /// The NoPreviewAvailable.gif file that the dialog writes beside this assembly.
        /// </summary>
        public static string str_Image_NoPreviewAvailableFilePath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(MessageClass).Assembly.Location), "NoPreviewAvailable.gif"); }
        }
    }

    /// <summary>
    /// What a mail view hands to the attachment dialog: the attachment's name and the object to
    /// preview.
    /// </summary>
    public class attachmentPreviewParams
    {
        public attachmentPreviewParams(string p_strSelectedAttachmentName, object p_objPreviewAttachmentObject)
        {
            _SelectedAttachmentName = p_strSelectedAttachmentName;
            _PreviewAttchmentObject = p_objPreviewAttachmentObject;
        }

        public string _SelectedAttachmentName { get; private set; }
        public object _PreviewAttchmentObject { get; private set; }
    }

    /// <summary>
    /// What the attachment dialog returns to the mail view.
    /// </summary>
    public class Event_Attachment_ReturnParams
    {
    }
}
