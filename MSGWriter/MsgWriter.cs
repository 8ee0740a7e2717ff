/*
 * Creates writers that save each mail as a .msg file under one destination directory. MsgWriter
 * maps each folder to a subdirectory. It fills each item's CreateParams with that directory, a
 * file name from the subject, a short fallback folder and a temp folder, then hands them to
 * MailToMSGConverter and raises success or failure with an ItemInfo. The converter's drive-full
 * and long-path events are passed on as the writer's own.
 */
using System;
using System.IO;
using TORTEZA.SysMessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace MSGWriter
{
    /// <summary>
    /// MSG writer factory
    /// </summary>
    public class MsgWriterFactory : IWriterFactory
    {
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            // Each call gives a new writer with its own identifier.
            return new MsgWriter(p_objCreateParam);
        }
    }

    /// <summary>
    /// Writes each mail as "subject.msg" into its folder's directory below the destination.
    /// </summary>
    public class MsgWriter : IWriter
    {
        #region Datamembers
        private const string SHORT_FOLDER_NAME = "LongPathMailsFolder";
        private const string NO_SUBJECT = "No Subject";
        private readonly string m_strDestinationFolder;
        private readonly Guid m_guid = Guid.NewGuid();
        private readonly MailToMSGConverter m_objConverter;

        /// <summary>
        /// Raised when a mail was written under a shorter path than its own, with both names.
        /// </summary>
        public event Action<ExportFileInfo> OnLongPathToExport;
        #endregion

        #region Functions Definition
        public MsgWriter(CreateWriterParams p_objCreateParam)
        {
            // Only the directory part of the path is kept: D:\Out\x.msg gives D:\Out.
            m_strDestinationFolder = Path.GetDirectoryName(p_objCreateParam.p_strPath);
            m_objConverter = new MailToMSGConverter();
            m_objConverter.eDriveFullInfo += RaiseOnExportDriveFull;
            // The null-conditional call skips the relay while nobody has subscribed.
            m_objConverter.eOnLongPathToExport += objFileInfo => OnLongPathToExport?.Invoke(objFileInfo);
        }

        private string GetFolderDirectory(Folder p_objFolder)
        {
            if (string.IsNullOrEmpty(p_objFolder.m_folderPath))
                return m_strDestinationFolder;
            // Trimming both sides avoids doubled separators: destination D:\Out\ and folder path
            // \Inbox\Sub\ give D:\Out\Inbox\Sub.
            return m_strDestinationFolder.TrimEnd('\\') + "\\" + p_objFolder.m_folderPath.Trim('\\');
        }

        public override bool AddFolder(Folder p_objFolder)
        {
            try
            {
                // CreateDirectory also makes missing parents and does nothing when the directory
                // already exists.
                Directory.CreateDirectory(GetFolderDirectory(p_objFolder));
                return true;
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MsgWriter->AddFolder :: ", exp);
                return false;
            }
        }

        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objCreateParamsItem)
        {
            bool bResult = AddFolder(p_objFolder);
            foreach (CreateParams objItem in p_objCreateParamsItem)
            {
                // Each item's result replaces the previous one, so the return value is that of the
                // final item, or that of AddFolder when the array is empty.
                bResult = AddItem(p_objFolder, objItem);
            }
            return bResult;
        }

        public override bool AddItem(Folder p_objFolder, CreateParams p_objCreateParams)
        {
            // A non-Mail item gives null here; the null-conditional reads then leave Subject null,
            // and the file name falls back to No Subject.
            Mail objMail = p_objCreateParams.objGenericMsgItem as Mail;
            ItemInfo objItemInfo = new ItemInfo
            {
                FolderPath = p_objFolder.m_folderPath,
                ReaderID = p_objFolder.m_objFolderID?.m_objMailboxId?.m_strReaderID,
                Subject = objMail?.Subject,
                Type = ItemType.EML
            };
            string strSavedFile, strOriginalPath;
            bool bFileNameChanged;
            p_objCreateParams.DestinationFolderPath = GetFolderDirectory(p_objFolder);
            p_objCreateParams.DestinationFileNameWithoutExtension = string.IsNullOrEmpty(objMail?.Subject) ? NO_SUBJECT : objMail.Subject;
            p_objCreateParams.ShortFolderPath = m_strDestinationFolder.TrimEnd('\\') + "\\" + SHORT_FOLDER_NAME;
            p_objCreateParams.TempStorageFolderPath = Path.Combine(Path.GetTempPath(), "MSGWriter");
            // Only the converter's return value decides which event is raised; its out values are
            // not used here.
            if (m_objConverter.SaveMailUsingAspose(p_objCreateParams, out strSavedFile, out bFileNameChanged, true, out strOriginalPath))
            {
                RaiseOnExportSuccess(objItemInfo);
                return true;
            }
            RaiseOnExportFailure(objItemInfo);
            return false;
        }

        public override Guid GetWriterID()
        {
            return m_guid;
        }

        public override void Release()
        {
        }
        #endregion
    }
}
