using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A folder of a mailbox, with its display name and its path below the mailbox root.
    /// </summary>
    public class Folder
    {
        public string m_strFolderName;
        public string m_folderPath;
        public FolderID m_objFolderID;
    }

    /// <summary>
    /// Base of every message item handed to a writer.
    /// </summary>
    public class GenericMessageItem
    {
        public IPMClassType m_objIPMClassType;
    }

    /// <summary>
    /// A mail message with its fields, its attachments and optionally the path of its EML file.
    /// </summary>
    public class Mail : GenericMessageItem, IDisposable
    {
        public string m_strEMLFilePath;
        public int Size;
        public string Subject;
        public string To;
        public string CC;
        public string BCC;
        public string SenderName;
        public string SenderEmailAddress;
        public string SentOnBehalfOfName;
        public string SentOnBehalfOfEmailAddress;
        public string Body;
        public string HTMLBody;
        public string TransportMessageHeader;
        public string Categories;
        public string FlagRequest;
        public DateTime? FlagStartBy;
        public DateTime FlagDueBy;
        public DateTime ReceivedDateTime;
        public DateTime SentOn;
        public DateTime CreationTime;
        public DateTime LastModificationTime;
        public bool UnRead;
        public OlImportance Importance = OlImportance.olImportanceNormal;
        public OlSensitivity Sensitivity = OlSensitivity.olNormal;
        /// <summary>
        /// Attachment objects of the mail.
        /// </summary>
        public ArrayList Attachments = new ArrayList();

        public Mail()
        {
            m_objIPMClassType = IPMClassType.EML;
        }

        public void Dispose()
        {
            Attachments = null;
        }
    }

    /// <summary>
    /// A file, inline image (Hidden, with ContentID) or embedded message of a mail.
    /// </summary>
    public class Attachment
    {
        public string FileName;
        public byte[] AsArray;
        public bool Hidden;
        public bool IsEmbeded;
        public string ContentID;
        public GenericMessageItem EmbeddedMessage;
    }
}
