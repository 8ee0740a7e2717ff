using System;
using System.IO;
using System.Linq;
using MimeKit;
using MSGWriter;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.SysMessagingHelper
{
    /// <summary>
    /// File name, path and space helpers of the MSG writer, and its EML to MSG conversion.
    /// </summary>
    public class Methods
    {
        #region Datamembers
        /// <summary>
        /// Paths of this length or longer do not open with the Windows file API.
        /// </summary>
        private const int MAX_PATH = 260;
        private static readonly char[] INVALID_FILE_NAME_CHARS = "\\/:*?\"<>|".ToCharArray().Union(Path.GetInvalidFileNameChars()).ToArray();

        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;
        #endregion

        #region Functions Definition
        /// <summary>
        /// Flags the export as failed for a full drive, and raises eDriveFullInfo, when the
        /// destination's drive has less free space than the item needs.
        /// </summary>
        public void checkIfMinimumSpaceAvailableAtDestination(string p_strDestinationFolder, int p_iSizeOfItem)
        {
            try
            {
                DriveInfo objDrive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(p_strDestinationFolder)));
                if (objDrive.AvailableFreeSpace < p_iSizeOfItem)
                {
                    MailToMSGConverter.m_ExportFaildDueToDriveFullError = true;
                    eDriveFullInfo?.Invoke();
                }
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("Methods->checkIfMinimumSpaceAvailableAtDestination :: ", exp);
            }
        }

        /// <summary>
        /// True when the destination folder exists, the file name is given and the item is a mail.
        /// </summary>
        public bool ValidateParameters(string p_strDestinationFolder, string p_strFileNameWithoutExtension, GenericMessageItem p_objItem)
        {
            return !string.IsNullOrEmpty(p_strDestinationFolder) && Directory.Exists(p_strDestinationFolder)
                && !string.IsNullOrEmpty(p_strFileNameWithoutExtension) && p_objItem is Mail;
        }

        /// <summary>
        /// Replaces every character that a Windows file name can't hold with '_'.
        /// </summary>
        public string RemoveInvalidCharsFromFileName(string p_strFileName)
        {
            string strName = p_strFileName;
            foreach (char chInvalid in INVALID_FILE_NAME_CHARS)
            {
                strName = strName.Replace(chInvalid, '_');
            }
            return strName;
        }

        public bool IsLongFilePath(string p_strFilePath)
        {
            return p_strFilePath != null && p_strFilePath.Length >= MAX_PATH;
        }

        /// <summary>
        /// Moves a file path that is too long (or any path, when forced) into the short folder,
        /// cutting the file name if the path is still too long. p_bPathChanged tells whether the
        /// path was moved.
        /// </summary>
        public string GetShortFilePathIfExceedsLongPath(string p_strShortFolderPath, string p_strFilePath, bool p_bForce, out bool p_bPathChanged)
        {
            p_bPathChanged = false;
            if ((!p_bForce && !IsLongFilePath(p_strFilePath)) || string.IsNullOrEmpty(p_strShortFolderPath))
                return p_strFilePath;

            Directory.CreateDirectory(p_strShortFolderPath);
            string strFileName = p_strFilePath.Substring(p_strFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            string strShortPath = p_strShortFolderPath.TrimEnd('\\') + "\\" + strFileName;
            if (IsLongFilePath(strShortPath))
            {
                string strExtension = Path.GetExtension(strFileName);
                strShortPath = strShortPath.Substring(0, MAX_PATH - 1 - strExtension.Length) + strExtension;
            }
            p_bPathChanged = true;
            return strShortPath;
        }

        /// <summary>
        /// Returns the path itself when no file is there, else the first free "name(n).ext".
        /// </summary>
        public string GetNewFilePathIfFileAlreadyExists(string p_strFilePath)
        {
            string strExtension = Path.GetExtension(p_strFilePath);
            string strWithoutExtension = p_strFilePath.Substring(0, p_strFilePath.Length - strExtension.Length);
            string strPath = p_strFilePath;
            for (int iCount = 1; File.Exists(strPath); iCount++)
            {
                strPath = strWithoutExtension + "(" + iCount + ")" + strExtension;
            }
            return strPath;
        }

        /// <summary>
        /// Converts an EML file that holds attached mails, which go into the .msg as attached
        /// .eml files. Returns false, converting nothing, when the EML holds no attached mail.
        /// </summary>
        public bool CheckEmbededAttachment(string p_strEmlPath, string p_strTempStorageFolder, string p_strDestinationFile, bool p_bDiskFullInfo)
        {
            try
            {
                using (MimeMessage objMessage = MimeMessage.Load(p_strEmlPath))
                {
                    if (!objMessage.BodyParts.Concat(objMessage.Attachments).OfType<MessagePart>().Any())
                        return false;
                }
                return ConvertEmlToMSG(p_strEmlPath, ref p_strDestinationFile, p_bDiskFullInfo);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("Methods->CheckEmbededAttachment :: ", exp);
                return false;
            }
        }

        /// <summary>
        /// Saves the EML file as a .msg under a free name, which p_strDestinationFile then holds.
        /// With p_bDiskFullInfo the free space is checked first.
        /// </summary>
        public bool ConvertEmlToMSG(string p_strEmlPath, ref string p_strDestinationFile, bool p_bDiskFullInfo)
        {
            try
            {
                if (p_bDiskFullInfo)
                {
                    checkIfMinimumSpaceAvailableAtDestination(Path.GetDirectoryName(p_strDestinationFile), (int)new FileInfo(p_strEmlPath).Length);
                    if (MailToMSGConverter.m_ExportFaildDueToDriveFullError)
                    {
                        MailToMSGConverter.m_ExportFaildDueToDriveFullError = false;
                        return false;
                    }
                }
                p_strDestinationFile = GetNewFilePathIfFileAlreadyExists(p_strDestinationFile);
                using (Aspose.Email.MailMessage objMail = Aspose.Email.MailMessage.Load(p_strEmlPath, new Aspose.Email.EmlLoadOptions()))
                {
                    objMail.Save(p_strDestinationFile, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                }
                return true;
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertEmlToMSG :: ", exp);
                return false;
            }
        }
        #endregion
    }
}
