/*
 * Exports mail items into mbox files, one file per source folder, under the directory that holds
 * the path given at construction. AddFolder and AddItem both turn a folder's path into a cleaned,
 * length-limited destination, create that directory and open oMBoxFile with MboxBinaryWriter on
 * the target file. AddItem then builds each EML item through Chilkat.Email, either from an .eml
 * file on disk (addEMLFromPath) or from the item's fields (addEMLFromMIME). It appends the item as
 * a "From " separator line followed by the MIME text. The stream and writer are shared fields: one
 * mbox file is open at a time, opening another closes the previous one, and AddItem flushes and
 * closes both when it finishes. Attachments pass through a temporary Attach folder under the
 * destination, and success, failure and drive-full outcomes are reported through the base class's
 * Raise events.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using TORTEZA.MessagingHelper;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using Microsoft.Win32.SafeHandles;

namespace TORTEZA.MboxWriter
{
    class MboxWriterExecution : MboxWriter
    {
        /// <summary>
        /// Tag passed to ExceptionLogger and to every LogError call in this class, so log entries
        /// from this writer carry this name.
        /// </summary>
        private const string CLASS_NAME = "SysFolderHierarchyView";
        /// <summary>
        /// Directory that receives the mbox files, the CDTPL fallback folder and the temporary
        /// Attach folder; the constructor sets it to the parent directory of the construction path,
        /// not to the path itself.
        /// </summary>
        private string m_DestinationFolder;
        private long m_Size;
        private bool m_IsHTML;
        private ExceptionLogger m_LogFileObj;
        Hashtable m_CreatedFolders;
        /// <summary>
        /// Identity returned by GetWriterID; generated once per instance in the constructor.
        /// </summary>
        private Guid m_guid;
        /// <summary>
        /// Chooses between create-or-truncate (Mode.CREATE) and append (Mode.APPEND) when
        /// createMboxFile opens a file that does not exist yet.
        /// </summary>
        private Mode m_Mode;
        /// <summary>
        /// Open mbox stream and the writer over it, shared by every write method; both are null
        /// between items because AddItem closes them in its finally block.
        /// </summary>
        internal FileStream oMBoxFile;
        internal BinaryWriter MboxBinaryWriter;
        /// <summary>
        /// When true, an mbox file is named after the folder with no extension and placed one
        /// directory higher, instead of &lt;folder directory&gt;\&lt;name&gt;.mbox.
        /// </summary>
        private bool m_blMboxWriterAsThunderbird;
        /// <summary>
        /// Set when the destination drive lacks room for the current item; AddItem reads it to skip
        /// the write and then resets it to false, so it affects only one item.
        /// </summary>
        private bool m_ExportFaildDueToDriveFullError_value = false;
        public bool m_ExportFaildDueToDriveFullError
        {
            get { return m_ExportFaildDueToDriveFullError_value; }
            set { m_ExportFaildDueToDriveFullError_value = value; }
        }
        /// <summary>
        /// Only stores settings; no file is opened until AddFolder or AddItem runs. For a path of
        /// D:\Out\export.mbox the destination folder becomes D:\Out. If reading the parameters
        /// throws, the error is logged and the remaining fields keep their defaults, including an
        /// empty destination folder.
        /// </summary>
        public MboxWriterExecution(CreateWriterParams p_objCreateParam)
        {
            m_DestinationFolder = string.Empty;
            m_LogFileObj = new ExceptionLogger(CLASS_NAME);
            m_CreatedFolders = new Hashtable();
            try
            {
                string strFilePath = Path.GetDirectoryName(p_objCreateParam.p_strPath);
                m_DestinationFolder = strFilePath;
                m_Mode = p_objCreateParam.objMode;
                m_Size = p_objCreateParam.SizeLimit;
                m_IsHTML = p_objCreateParam.IsHtml;
                m_guid = Guid.NewGuid();
                m_blMboxWriterAsThunderbird = p_objCreateParam.UseMboxWriterForThunderbird;
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "MboxWriter (constructor)", ex.Message);
            }
        }

        #region Private Methods

        /// <summary>
        /// Opens a new mbox file for the given path, first closing any stream left open. The writer
        /// is nulled before SaveMBox so nothing writes through a writer whose stream is closed.
        /// Mode.CREATE creates or truncates the file; Mode.APPEND opens it for appending. Callers
        /// reach this overload only when the file does not yet exist.
        /// </summary>
        private void createMboxFile(string p_FilePath)
        {
            try
            {
                MboxBinaryWriter = null;
                SaveMBox();
                if (m_Mode == Mode.CREATE)
                {
                    oMBoxFile = new FileStream(p_FilePath, FileMode .Create );
                }
                if (m_Mode == Mode.APPEND)
                {
                    oMBoxFile = new FileStream(p_FilePath, FileMode.Append, FileAccess.Write);
                }
                MboxBinaryWriter = new BinaryWriter(oMBoxFile );
            }
            catch (Exception)
            {
                // If the normal open fails, the open is retried with the extended-length \\?\
                // prefix, which lets Windows accept paths past the usual length limit. APPEND maps
                // to OpenAlways and CREATE to CreateAlways, with no sharing.
                try
                {
                    string filename = @"\\?\" + p_FilePath;
                    SafeFileHandle handleValue = FilePathCreation.CreateFile(filename, FilePathCreation.EFileAccess.GenericWrite, FilePathCreation.EFileShare.None, IntPtr.Zero, m_Mode == Mode.APPEND ? FilePathCreation.ECreationDisposition.OpenAlways : FilePathCreation.ECreationDisposition.CreateAlways, 0, IntPtr.Zero);
                    int lastError = Marshal.GetLastWin32Error();
                    // An invalid handle is only logged, leaving oMBoxFile and MboxBinaryWriter
                    // null; a later write then throws and the writing method catches it and
                    // reports failure.
                    if (handleValue.IsInvalid)
                    {
                        m_LogFileObj.LogError(CLASS_NAME, "createMboxFile", "File handle is invalid.");
                    }
                    else
                    {

                        if (m_Mode == Mode.CREATE)
                        {
                            oMBoxFile = new FileStream(handleValue, FileAccess.Write);
                        }
                        if (m_Mode == Mode.APPEND)
                        {
                            // A handle opened with OpenAlways starts at offset zero, so the stream
                            // is moved to the end to append rather than overwrite existing
                            // messages.
                            oMBoxFile = new FileStream(handleValue, FileAccess.Write);
                            oMBoxFile.Seek(0, SeekOrigin.End);
                        }
                        MboxBinaryWriter = new BinaryWriter(oMBoxFile);
                    }
                }
                catch (Exception ex2)
                {
                    m_LogFileObj.LogError(CLASS_NAME, "createMboxFile", ex2.Message);
                }
            }
        }
        #endregion Private Methods

        #region Public Method

        /// <summary>
        /// Prepares the mbox file for a folder and leaves it open for the AddItem calls that
        /// follow. Returns false for a null folder or an exception while building the path;
        /// directory or file-open errors are logged inside and still return true.
        /// </summary>
        public override bool AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            var retVal = false;
            string strFolderPath = string.Empty;
            try
            {
                if (p_objFolder != null)
                {
                    // Example: destination D:\Out and folder path \Inbox\Projects give
                    // D:\Out\Inbox\Projects; the leading backslash is trimmed so the separator is
                    // not doubled. Unlike AddItem, this does not pass the folder path through
                    // RemoveInvalidChar.
                    string destFolder = m_DestinationFolder + Path.DirectorySeparatorChar + p_objFolder.m_folderPath.TrimStart('\\');
                    if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                    {
                        // The folder name is cleaned and capped at 240 characters, and an empty or
                        // null name becomes LongPathMailStore, so the length checks below never
                        // see null. The result is written back into the folder object, so AddItem
                        // later starts from the cleaned name.
                        p_objFolder.m_strFolderName = RemoveInvalidCharsFromFileName(p_objFolder.m_strFolderName);
                    }
                    else
                    {
                        p_objFolder.m_strFolderName = "LongPathMailStore";
                    }
                    // A directory path longer than 248 characters is replaced by a flat folder
                    // <destination>\CDTPL\<first 20 characters of the folder name>.
                    if (destFolder.Length > 248)
                    {
                        if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                        {
                            if (p_objFolder.m_strFolderName.Length > 20)
                            {
                                p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20);
                            }
                            destFolder = m_DestinationFolder + @"\CDTPL\" + p_objFolder.m_strFolderName;
                        }
                        else
                        {
                            destFolder = m_DestinationFolder + @"\CDTPL\LongPathMailStore";
                        }
                    }

                    try
                    {
                        if (!Directory.Exists(destFolder))
                            Directory.CreateDirectory(destFolder);
                    }
                    catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "AddFolder", ex.Message); }

                    // A name still longer than 64 characters becomes its first 20 characters plus
                    // LongPathFile; for example, a 100-character name becomes a 32-character file
                    // name.
                    if (p_objFolder.m_strFolderName.Length > 64)
                    {
                        p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20) + "LongPathFile";
                    }
                    strFolderPath = string.Empty;
                    // In Thunderbird mode the last directory level is cut from destFolder and the
                    // file is the bare folder name in that parent directory; otherwise the file is
                    // <destFolder>\<name>.mbox inside the directory just created.
                    if (m_blMboxWriterAsThunderbird)
                    {
                        destFolder = destFolder.Substring(0, destFolder.LastIndexOf(@"\"));
                        strFolderPath = destFolder.TrimEnd('\\') + Path.DirectorySeparatorChar + p_objFolder.m_strFolderName;
                    }
                    else
                    {
                        strFolderPath = destFolder.TrimEnd('\\') + @"\" + p_objFolder.m_strFolderName + ".mbox";
                    }
                    // A new file goes through the creating overload, which follows m_Mode; an
                    // existing file always goes through the append overload, so existing mbox
                    // content is never truncated here.
                    if (!File.Exists(strFolderPath))
                    {
                        createMboxFile(strFolderPath);
                    }
                    else
                    {
                        createMboxFile(strFolderPath, true);
                    }
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "AddFolder", ex.Message); }
            return retVal;
        }

        /// <summary>
        /// Opens the folder's mbox file, then writes each item in order through AddItem. The result
        /// is the last item's result, so an empty array returns false. A null folder skips
        /// AddFolder but still reaches AddItem.
        /// </summary>
        public override bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams[] p_objCreateParamsItem)
        {
            var retVal = false;
            try
            {
                if (p_objFolder != null)
                {
                    AddFolder(p_objFolder);
                }
                foreach (TORTEZA.Writer.CreateParams p_Item in p_objCreateParamsItem)
                {
                    retVal = AddItem(p_objFolder, p_Item);

                }
            }
            catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "AddFolderItems", ex.Message); }
            return retVal;
        }


        // Raises the drive-full notification when the destination drive lacks space for the item.

        public void checkIfMinimumSpaceAvailableAtDestination(string DestinationFolderPath, int f_SizeOfOBJ)
        {
            // Compares the free space on the destination's root drive with the item size. Example:
            // 1,000 bytes free and a 5,000-byte item raise the drive-full event and set the flag.
            // An empty path leaves the root null, DriveInfo throws and the error is only logged,
            // so the flag is left unchanged.
            try
            {
                int sizeOfObjInBytes = f_SizeOfOBJ;
                string driveOfDestinationPath = null;
                System.IO.DriveInfo driveObj = null;
                if (!string.IsNullOrEmpty(DestinationFolderPath))
                {
                    driveOfDestinationPath = System.IO.Path.GetPathRoot(DestinationFolderPath);
                }
                driveObj = new System.IO.DriveInfo(driveOfDestinationPath);
                if (driveObj.AvailableFreeSpace < sizeOfObjInBytes)
                {
                    RaiseOnExportDriveFull();
                    m_ExportFaildDueToDriveFullError = true;
                }
            }
            catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "checkIfMinimumSpaceAvailableAtDestination", ex.Message); }
        }

        /// <summary>
        /// Writes one item into its folder's mbox file. It repeats AddFolder's path logic, with the
        /// folder path also passed through RemoveInvalidChar, then opens or reuses the stream. Only
        /// EML items are handled, and each raises one success or failure event. The method returns
        /// true whenever no exception escapes, whether or not the item was written. Its finally
        /// block closes the writer and stream, so every call ends with no file open.
        /// </summary>
        public override bool AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams p_objItems)
        {
            var retVal = false;
            TORTEZA.SysMessagingItems.Mail mail = null;
            TORTEZA.Writer.ItemInfo itemInfo = new TORTEZA.Writer.ItemInfo();
            var genericMessageItem = p_objItems.objGenericMsgItem;
            string strFolderPath = string.Empty;
            try
            {
                if (p_objFolder != null)
                {
                    // RemoveInvalidChar cleans each segment of the folder path and drops empty
                    // ones, so \Inbox\a:b becomes Inbox\a_b before it is joined to the
                    // destination.
                    string destFolder = m_DestinationFolder + @"\" + RemoveInvalidChar(p_objFolder.m_folderPath).TrimStart('\\');
                    if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                    {
                        p_objFolder.m_strFolderName = RemoveInvalidCharsFromFileName(p_objFolder.m_strFolderName);
                    }
                    else
                    {
                        p_objFolder.m_strFolderName = "LongPathMailStore";
                    }
                    // Same fallback as AddFolder: a path over 248 characters becomes
                    // <destination>\CDTPL\<first 20 characters of the name>.
                    if (destFolder.Length > 248)

                    {

                        if (!string.IsNullOrEmpty(p_objFolder.m_strFolderName))
                        {

                            if (p_objFolder.m_strFolderName.Length > 20)
                            {

                                p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20);

                            }

                            destFolder = m_DestinationFolder + @"\CDTPL\" + p_objFolder.m_strFolderName;

                        }

                        else

                        {

                            destFolder = m_DestinationFolder + @"\CDTPL\LongPathMailStore";

                        }

                    }

                    try
                    {
                        if (!Directory.Exists(destFolder))
                            Directory.CreateDirectory(destFolder);
                    }
                    catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "AddItem", ex.Message); }

                    if (p_objFolder.m_strFolderName.Length > 64)
                    {
                        p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.Substring(0, 20) + "LongPathFile";
                    }
                    strFolderPath = string.Empty;
                    if (m_blMboxWriterAsThunderbird)
                    {
                        destFolder = destFolder.Substring(0, destFolder.LastIndexOf(@"\"));
                        strFolderPath = destFolder.TrimEnd('\\') + Path.DirectorySeparatorChar + p_objFolder.m_strFolderName;
                    }
                    else
                    {
                        // Uses Path.DirectorySeparatorChar where AddFolder uses a literal
                        // backslash; on Windows both give the same file, so the append overload
                        // can keep the stream AddFolder opened.
                        strFolderPath = destFolder.TrimEnd('\\') + Path.DirectorySeparatorChar + p_objFolder.m_strFolderName + ".mbox";
                    }
                    if (!File.Exists(strFolderPath))
                    {
                        createMboxFile(strFolderPath);
                    }
                    else
                    {
                        createMboxFile(strFolderPath, true);
                    }
                }

                // ItemInfo carries the original, uncleaned folder path and the reader ID into the
                // success or failure event.
                retVal = false;
                mail = null;
                itemInfo = new TORTEZA.Writer.ItemInfo();
                itemInfo.FolderPath = p_objFolder.m_folderPath;
                itemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID.ToString();
                if (genericMessageItem != null)
                {
                    switch (genericMessageItem.m_objIPMClassType)
                    {
                        case TORTEZA.SysMessagingItems.IPMClassType.EML:

                            // The free-space check runs before anything is written. If space is
                            // short the write is skipped, retVal stays false and the failure event
                            // is raised.
                            checkIfMinimumSpaceAvailableAtDestination(m_DestinationFolder, ((TORTEZA.SysMessagingItems.Mail)p_objItems.objGenericMsgItem).Size);
                            if (!m_ExportFaildDueToDriveFullError)
                            {
                                mail = (TORTEZA.SysMessagingItems.Mail)genericMessageItem;
                                // Items without an EML file on disk are rebuilt from their fields;
                                // items with one are loaded from that file.
                                if (string.IsNullOrEmpty(mail.m_strEMLFilePath))
                                    retVal = addEMLFromMIME(mail);
                                else
                                    retVal = addEMLFromPath(mail.m_strEMLFilePath, mail);

                                itemInfo.Subject = mail.Subject;
                                itemInfo.Type = TORTEZA.Writer.ItemType.EML;
                            }
                            // Reset after every EML item so a full drive blocks only the current
                            // item; the next item is checked again.
                            m_ExportFaildDueToDriveFullError = false;
                         
                            if (retVal)
                            {
                                RaiseOnExportSuccess(itemInfo);
                            }
                            else
                            {
                                RaiseOnExportFailure(itemInfo);
                            }
                            break;
                    }
                }
                return true;
            }
            catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "AddItem", ex.Message); return false; }
            finally
            {
                // Flush before Close so buffered bytes reach the file. Closing the writer also
                // closes oMBoxFile, but the stream is still closed and nulled separately, leaving
                // both shared fields null for the next call.
                if (MboxBinaryWriter != null)
                {
                    MboxBinaryWriter.Flush();
                }
                if (MboxBinaryWriter != null)
                {
                    MboxBinaryWriter.Close();
                    MboxBinaryWriter = null;
                }
                if (oMBoxFile != null)
                {
                    oMBoxFile.Close();
                    oMBoxFile.Dispose();
                    oMBoxFile = null;
                }

            }
        }

        /// <summary>
        /// Splits a backslash path into segments, replaces every character invalid in file names
        /// with an underscore, skips empty segments and joins the rest with backslashes, with no
        /// leading one. Example: \Inbox\\Q?1\ becomes Inbox\Q_1. Null input throws inside the try,
        /// and the method then returns an empty string.
        /// </summary>
        public static string RemoveInvalidChar(string strString)
        {
            var newString = "";
            try
            {
                var arry = strString.Split('\\');

                for (var i = 0; i < arry.Length; i++)
                {
                    if (!string.IsNullOrEmpty(arry[i]))
                    {
                        foreach (var invalidChar in Path.GetInvalidFileNameChars())
                        {
                            arry[i] = arry[i].Replace(invalidChar, '_');
                        }
                        newString = newString + "\\" + arry[i];
                    }
                }
            }
            catch (Exception ex)
            {
            }
            
                return newString.TrimStart('\\');
            
        }

        /// <summary>
        /// Replaces slash, asterisk, question mark, double quote, angle brackets, pipe and space
        /// with underscores, so a b/c becomes a_b_c. Unlike RemoveInvalidCharsFromFileName it keeps
        /// colons and backslashes and has no length cap. On an exception, such as null input, it
        /// logs and returns null.
        /// </summary>
        private string removeInvalidChar(string strString)
        {
            try
            {
                if (strString.Contains("/"))
                {
                    strString = strString.Replace("/", "_");
                }
                if (strString.Contains("//"))
                {
                    strString = strString.Replace("//", "_");
                }
                if (strString.Contains("*"))
                {
                    strString = strString.Replace("*", "_");
                }
                if (strString.Contains("?"))
                {
                    strString = strString.Replace("?", "_");
                }
                if (strString.Contains("\""))
                {
                    strString = strString.Replace("\"", "_");
                }
                if (strString.Contains("<"))
                {
                    strString = strString.Replace("<", "_");
                }
                if (strString.Contains(">"))
                {
                    strString = strString.Replace(">", "_");
                }
                if (strString.Contains("|"))
                {
                    strString = strString.Replace("|", "_");
                }
                if (strString.Contains(" "))
                {
                    strString = strString.Replace(" ", "_");
                }
                return strString;
            }

            catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "removeInvalidChar()", ex.Message + ex.StackTrace); }
            return null;
        }

        /// <summary>
        /// Append-mode opener used when the file already exists. If the open stream already targets
        /// the same full path, it is kept with its writer; this is how AddItem continues the file
        /// AddFolder opened. A different path closes the old stream first.
        /// </summary>
        private void createMboxFile(string p_FilePath, bool p_AlreadyExistFlag)
        {
            try
            {
                if (oMBoxFile != null && oMBoxFile.Name != Path.GetFullPath(p_FilePath))
                {
                    // The writer is dropped before SaveMBox so that a new writer is built over the
                    // new stream below.
                    MboxBinaryWriter = null;
                    SaveMBox();
                }
                if (oMBoxFile == null)
                {
                    oMBoxFile = new FileStream(p_FilePath, FileMode.Append, FileAccess.Write);
                }
                if (MboxBinaryWriter == null)
                {
                    MboxBinaryWriter = new BinaryWriter(oMBoxFile);
                }
            }
            catch (Exception ex2)
            {
                m_LogFileObj.LogError(CLASS_NAME, "createMboxFile", ex2.Message + ex2.StackTrace);
            }
        }

        /// <summary>
        /// Appends an EML file from disk as one mbox message. It loads the file with Chilkat,
        /// builds the separator from the message's sender and local date, and replaces its
        /// attachments with those of the mail object. It then escapes body lines starting with From
        /// and writes the framed MIME text as UTF-8. If Chilkat cannot produce MIME, the file is
        /// copied through WriteBinary and the method returns false. Returns true otherwise, unless
        /// a load error or a failed fallback write returns false.
        /// </summary>
        public bool addEMLFromPath(string sEMLPath, TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            Chilkat.Email oEmail = null;
            string sbEmail = "";
            string sEmail = null;
            bool blSuccess = false;
            string strUser = "CDTPL";
            // Scratch folder under the roaming application-data directory; embedded messages are
            // converted to temporary .eml files here.
            string _tempFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + strUser + @"\" + "PrinoVex Exchange Recovery";
            MailManipulator mailManipulatorObj = new MailManipulator();
            TORTEZA.SysMessagingItems.Mail mymail = null;
            string EMLFileFullPath = null;
            try
            {
                oEmail = new Chilkat.Email();
                // A load that throws is retried once. A load that returns false raises an
                // exception carrying Chilkat's LastErrorText, which the outer catch logs before
                // returning false.
                try
                {
                    blSuccess = oEmail.LoadEml(sEMLPath);
                }
                catch (Exception ex)
                {
                    blSuccess = oEmail.LoadEml(sEMLPath);
                }
                if (!blSuccess)
                {
                    throw new Exception(oEmail.LastErrorText);
                }
                // The separator has the form From <sender> <Ddd> <Mmm> <day> <time of day> <year>,
                // with weekday and month names cut to three letters. If the date part throws, the
                // partial caption is kept and still used.
                StringBuilder sbCaption = new StringBuilder("From ");
                // formatSenderEmailAddress substitutes a placeholder when the sender has no @, so
                // the separator always has an address field.
                string strSenderAddress = formatSenderEmailAddress(oEmail.FromAddress);

                try
                {
                    sbCaption.Append(strSenderAddress).Append(" ");
                    sbCaption.Append(oEmail.LocalDate.DayOfWeek.ToString().Substring(0, 3)).Append(" ");
                    sbCaption.Append(oEmail.LocalDate.ToString("MMMM").Substring(0, 3)).Append(" ");
                    sbCaption.Append(oEmail.LocalDate.Day).Append(" ");
                    sbCaption.Append(oEmail.LocalDate.TimeOfDay.ToString()).Append(" ");
                    sbCaption.Append(oEmail.LocalDate.Year);
                }
                catch (Exception ex)
                {
                }

                // Attachments parsed from the file are dropped and rebuilt from
                // p_objMail.Attachments, so the written message carries the mail object's
                // attachments rather than the file's.
                oEmail.DropAttachments();
                try
                {
                    string strTempPath = null;
                    if (p_objMail.Attachments != null)
                    {
                        for (int i = 0; i < p_objMail.Attachments.Count; i++)
                        {
                            try
                            {
                                var currentAtchmnt = (TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[i];
                                // Each attachment is staged as a file under <destination>\Attach
                                // so Chilkat can add it by path. The staged file is deleted right
                                // after, and the whole Attach folder is deleted recursively once
                                // the loop ends.
                                strTempPath = m_DestinationFolder;
                                strTempPath = strTempPath + Path.DirectorySeparatorChar + "Attach";
                                if (!System.IO.Directory.Exists(strTempPath))
                                {
                                    System.IO.Directory.CreateDirectory(strTempPath);
                                }
                                currentAtchmnt.FileName = RemoveInvalidCharsFromFileName(currentAtchmnt.FileName);
                                // Names of 200 characters or more are cut to 100; shorter names
                                // keep up to the 240 characters RemoveInvalidCharsFromFileName
                                // allows.
                                if (currentAtchmnt.FileName.Length >= 200)
                                {
                                    currentAtchmnt.FileName = currentAtchmnt.FileName.Substring(0, 100);
                                }
                                strTempPath = strTempPath + Path.DirectorySeparatorChar + currentAtchmnt.FileName;
                                // An embedded message with no bytes is converted by
                                // MailManipulator to a temporary .eml in the scratch folder. That
                                // file is read back as the attachment's bytes and attached under
                                // the attachment name plus .eml. The temporary .eml is deleted
                                // afterwards.
                                if (currentAtchmnt.AsArray == null && currentAtchmnt.IsEmbeded == true && currentAtchmnt.EmbeddedMessage != null)
                                {
                                    mailManipulatorObj = new MailManipulator();
                                    mymail = (TORTEZA.SysMessagingItems.Mail)currentAtchmnt.EmbeddedMessage;
                                    string temp_mail_id = System.Guid.NewGuid().ToString();
                                    string MailPath = _tempFolder;
                                    EMLFileFullPath = MailPath + @"\" + temp_mail_id + ".eml";
                                    mailManipulatorObj.convertEmailItemToEml(ref mymail, EMLFileFullPath, MailPath);
                                    currentAtchmnt.AsArray = File.ReadAllBytes(EMLFileFullPath);
                                    strTempPath += ".eml";
                                }
                                var attchFileData = currentAtchmnt.AsArray;
                                try
                                {
                                    File.WriteAllBytes(strTempPath, attchFileData);
                                    oEmail.AddFileAttachment(strTempPath);
                                }
                                catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "test3", ex.Message); }
                                File.Delete(strTempPath);
                                if (File.Exists(EMLFileFullPath))
                                {
                                    File.Delete(EMLFileFullPath);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_LogFileObj.LogError(CLASS_NAME, "test2", ex.Message);
                                m_LogFileObj.LogError(CLASS_NAME, "addEMLFromPath", ex.Message);
                            }
                        }
                    }
                    System.IO.Directory.Delete(m_DestinationFolder + Path.DirectorySeparatorChar + "Attach", true);
                }
                catch (Exception ex)
                {

                }

                try
                {
                    // Lines beginning with From or from get a leading space so an mbox reader does
                    // not take them as the start of a new message. When an HTML body exists, only
                    // that body is escaped.
                    if (oEmail.HasHtmlBody() == true)
                    {
                        string sBody = oEmail.GetHtmlBody().Replace("\nFrom","\n From").Replace("\nfrom","\n from");
                        oEmail.SetHtmlBody(sBody);
                    }
                    else
                    {
                        oEmail.Body = oEmail.Body.Replace("\nFrom", "\n From").Replace("\nfrom", "\n from");
                    }
                   

                    try
                    {
                        sEmail = null;
                        sEmail = oEmail.GetMime();
                    }
                    catch (Exception exMime)
                    {
                        // If GetMime throws, the original file is written line by line under the
                        // caption instead, and the method reports false.
                        try
                        {
                            WriteBinary(sEMLPath, sbCaption);
                            return false;
                        }
                        catch (Exception ex)
                        {
                            m_LogFileObj.LogError(CLASS_NAME, "addEMLFromPath", exMime.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_LogFileObj.LogError(CLASS_NAME, "addEMLFromPath", ex.Message);
                }
                try
                {
                    // A trailing CRLF is removed so the message ends with exactly the CRLF CRLF
                    // added next, a blank line before the following separator. Example: caption C
                    // and MIME text M\r\n give C\r\nM\r\n\r\n.
                    if (sEmail.Substring(sEmail.Length - 2, 2) == "\r\n")
                    {
                        sEmail = sEmail.Substring(0, sEmail.Length - 2);
                    }
                    sbEmail = sbCaption.ToString() + "\r\n" + sEmail + "\r\n\r\n";
                    MboxBinaryWriter.Write(System.Text.Encoding.UTF8.GetBytes(sbEmail));
                }
                catch (Exception ex)
                {
                    // If this write fails, the raw file is written through WriteBinary; the method
                    // returns false only if that also fails.
                    try
                    {
                        WriteBinary(sEMLPath, sbCaption);
                    }
                    catch (Exception ex1)
                    {
                        m_LogFileObj.LogError(CLASS_NAME, "addEMLFromPath", ex1.Message);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "addEMLFromPath", ex.Message);
                return false;
            }
            finally
            {
                // The Chilkat message and the converted embedded mail are disposed on every path,
                // and a full garbage collection is forced after each message.
                if (oEmail != null)
                {
                    oEmail.Dispose();
                    oEmail = null;
                }
                if (mymail != null)
                {
                    mymail.Dispose();
                    mymail = null;
                }
                if (mailManipulatorObj != null)
                {
                    mailManipulatorObj = null;
                }
                sbEmail = null;
                sEmail = null;
                System.GC.Collect();
            }
            return true;
        }

        /// <summary>
        /// Writes the caption, a CRLF, every line of the source file ending in CRLF, and then a
        /// blank line, all as UTF-8, so any line ending in the file becomes CRLF. Errors are logged
        /// and rethrown for the caller to handle. The reader is disposed in finally even when
        /// reading stops part way.
        /// </summary>
        private void WriteBinary(string sEMLPath, StringBuilder sEML)
        {
            StreamReader strm_reader = null;
            try
            {
                StringBuilder sbMail = new StringBuilder();
                string strLine = null;
                MboxBinaryWriter.Write(System.Text.Encoding.UTF8.GetBytes(sEML.ToString()));
                MboxBinaryWriter.Write(System.Text.Encoding.UTF8.GetBytes("\r\n"));
                strm_reader = new StreamReader(sEMLPath);
                while ((strLine = strm_reader.ReadLine()) != null)
                {
                    MboxBinaryWriter.Write(System.Text.Encoding.UTF8.GetBytes(strLine + "\r\n"));
                }
                strm_reader.Close();
                strm_reader.Dispose();
                MboxBinaryWriter.Write(System.Text.Encoding.UTF8.GetBytes("\r\n\r\n"));
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "WriteBinary", ex.Message);
                throw;
            }
            finally
            {
                if (strm_reader != null)
                {
                    strm_reader.Dispose();
                }
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Builds a new message from the mail object's recipients, subject, sender, received date,
        /// body and attachments. It then appends the message with the same framing as
        /// addEMLFromPath, taking the separator date from ReceivedDateTime. Any exception,
        /// including a null writer, is logged and returns false; a written message returns true.
        /// </summary>
        private bool addEMLFromMIME(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            string sEMLData = string.Empty;
            StringBuilder sbEmail = null;
            string sbFinalMail = "";
            string sbBody = string.Empty;
            Chilkat.Email oEmail = null;
            try
            {
                oEmail = new Chilkat.Email();
                if (!string.IsNullOrEmpty(p_objMail.To))
                {
                    oEmail.AddMultipleTo(p_objMail.To);
                }
                if (!string.IsNullOrEmpty(p_objMail.CC))
                {
                    oEmail.AddMultipleCC(p_objMail.CC);
                }
                if (!string.IsNullOrEmpty(p_objMail.BCC))
                {
                    oEmail.AddMultipleBcc(p_objMail.BCC);
                }
                if (!string.IsNullOrEmpty(p_objMail.Subject))
                {
                    oEmail.Subject = p_objMail.Subject;
                }
                // The sender passes through formatSenderEmailAddress for both the From header and
                // the separator line, so both show the placeholder when the address lacks an @.
                oEmail.FromAddress = formatSenderEmailAddress(p_objMail.SenderEmailAddress);
                sbEmail = new StringBuilder("From ");
                sbEmail = sbEmail.Append(formatSenderEmailAddress(p_objMail.SenderEmailAddress)).Append(" ");
                sbEmail = sbEmail.Append(p_objMail.ReceivedDateTime.DayOfWeek.ToString().Substring(0, 3)).Append(" ");
                sbEmail = sbEmail.Append(p_objMail.ReceivedDateTime.ToString("MMMM").Substring(0, 3)).Append(" ");
                sbEmail = sbEmail.Append(p_objMail.ReceivedDateTime.Day).Append(" ");
                sbEmail = sbEmail.Append(p_objMail.ReceivedDateTime.TimeOfDay.ToString()).Append(" ");
                sbEmail = sbEmail.Append(p_objMail.ReceivedDateTime.Year);

                // The HTML body wins over the plain body; if both are empty the body stays empty
                // and formatBody sets nothing.
                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                {
                    sbBody = p_objMail.HTMLBody;
                }
                else if (!string.IsNullOrEmpty(p_objMail.Body))
                {
                    sbBody = p_objMail.Body;
                }
                oEmail.EmailDate = p_objMail.ReceivedDateTime;
                oEmail.LocalDate = p_objMail.ReceivedDateTime;
                if (p_objMail.Attachments != null)
                {
                    for (int i = 0; i < p_objMail.Attachments.Count; i++)
                    {
                        try
                        {
                            var currentAtchmnt = (TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[i];
                            string strTempPath = m_DestinationFolder;
                            strTempPath = strTempPath + Path.DirectorySeparatorChar + "Attach";
                            if (!System.IO.Directory.Exists(strTempPath))
                            {
                                System.IO.Directory.CreateDirectory(strTempPath);
                            }
                            strTempPath = strTempPath + Path.DirectorySeparatorChar + RemoveInvalidCharsFromFileName(currentAtchmnt.FileName);
                            var attchFileData = currentAtchmnt.AsArray;
                            // Hidden attachments are treated as inline images and linked into the
                            // body by content ID. Visible non-embedded ones become regular
                            // attachments. Visible embedded messages are not added to this
                            // message.
                            if (currentAtchmnt.Hidden)
                            {//if file is inline attachment (for including inline images in the converted file)
                                sbBody = processingInlineImages(sbBody, oEmail, currentAtchmnt, strTempPath, attchFileData);
                                //that is getting embedded in body content in case of reply or forward operation
                            }
                            else if (!currentAtchmnt.IsEmbeded)
                            {
                                try
                                {
                                    File.WriteAllBytes(strTempPath, attchFileData);
                                    oEmail.AddFileAttachment(strTempPath);
                                }
                                catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "test3", ex.Message); }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_LogFileObj.LogError(CLASS_NAME, "test2", ex.Message);
                            m_LogFileObj.LogError(CLASS_NAME, "addEMLFromMIME", ex.Message);
                        }
                    }
                    try
                    {
                        // Deletes the staging folder and every staged attachment in it after the
                        // loop; a failure here is ignored.
                        System.IO.Directory.Delete(m_DestinationFolder + Path.DirectorySeparatorChar + "Attach", true);
                    }
                    catch (Exception ex)
                    {
                    }
                }


                // Escapes From lines in the chosen body and stores it on the message before MIME
                // is generated, so the escaping appears in the written text.
                sbBody = formatBody(p_objMail, sbBody, oEmail);
                sEMLData = null;
                sEMLData = oEmail.GetMime();
                // Same trailing-CRLF trim as addEMLFromPath, so each message ends with exactly one
                // blank line before the next separator.
                if (sEMLData.Substring(sEMLData.Length - 2, 2) == "\r\n")
                {
                    sEMLData = sEMLData.Substring(0, sEMLData.Length - 2);
                }
                sbFinalMail = sbEmail.ToString() + "\r\n" + sEMLData + "\r\n\r\n";
                MboxBinaryWriter.Write(System.Text.Encoding.UTF8.GetBytes(sbFinalMail));
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "addEMLFromMIME", ex.Message);
                return false;
            }
            finally
            {
                if (oEmail != null)
                {
                    oEmail.Dispose();
                    oEmail = null;
                }
                sbEmail = null;
                sEMLData = null;
                sbFinalMail = null;
                sbBody = null;
                System.GC.Collect();
            }
            return true;
        }

        /// <summary>
        /// Concatenates three byte arrays in order into a new array; for example, lengths 3, 0 and
        /// 2 give a 5-byte result.
        /// </summary>
        private byte[] Combine(byte[] a1, byte[] a2, byte[] a3)
        {
            byte[] ret = new byte[a1.Length + a2.Length + a3.Length];
            Array.Copy(a1, 0, ret, 0, a1.Length);
            Array.Copy(a2, 0, ret, a1.Length, a2.Length);
            Array.Copy(a3, 0, ret, a1.Length + a2.Length, a3.Length);
            return ret;
        }

        /// <summary>
        /// Returns the address unchanged when it contains an @; otherwise it returns a fixed
        /// placeholder address, so an empty or name-only sender still gives a usable From field.
        /// Only an exception returns an empty string.
        /// </summary>
        private string formatSenderEmailAddress(string p_SenderEmailAddress)
        {
            try
            {
                string sFormattedEmailAddress = p_SenderEmailAddress;
                if (string.IsNullOrEmpty(p_SenderEmailAddress))
                {
                    sFormattedEmailAddress = "???@???.com";
                }
                else if (!p_SenderEmailAddress.Contains("@"))
                {
                    sFormattedEmailAddress = "???@???.com";
                }
                return sFormattedEmailAddress;
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "formatSenderEmailAddress", ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Applies the From escaping to the body and stores it on the message: as HTML when the
        /// mail object has an HTML body, otherwise as plain text. The branches follow the same
        /// order addEMLFromMIME used to pick the body, so the escaped text goes to the matching
        /// part. If both bodies are empty, nothing is set and the body is returned unchanged.
        /// </summary>
        private string formatBody(TORTEZA.SysMessagingItems.Mail p_objMail, string f_Body, Chilkat.Email oEmail)
        {
            try
            {
                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                {
                    f_Body = f_Body.Replace("\nFrom","\n From").Replace("\nfrom", "\n from");//Replacing startindg From from body 
                     oEmail.SetHtmlBody(f_Body);
                }
                else if (!string.IsNullOrEmpty(p_objMail.Body))
                {
                    f_Body = f_Body.Replace("\nFrom", "\n From").Replace("\nfrom", "\n from");//Replacing startindg From from body
                    oEmail.Body = f_Body;
                }
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "formatBody", ex.Message);
            }
            return f_Body;
        }

        /// <summary>
        /// Stages the inline image on disk, adds it to the message as a related file and rewrites
        /// matching src values in the HTML to cid: references using the content ID AddRelatedFile
        /// returns.
        /// </summary>
        private string processingInlineImages(string f_Body, Chilkat.Email oEmail, TORTEZA.SysMessagingItems.Attachment p_Attachmnt, string AttachPath, byte[] f_Data)
        {
            try
            {
                File.WriteAllBytes(AttachPath, f_Data);
            }
            catch (Exception ex) { }
            string strCidname = oEmail.AddRelatedFile(AttachPath); //getting cid name to set html body
            // The first count of src= matches fixes the number of passes. Each pass re-runs the
            // regex on the current body, because a replacement changes the body's length and
            // shifts later match positions.
            Regex objsrc = new Regex("src=");
            MatchCollection msc = objsrc.Matches(f_Body);
            if (msc.Count > 0)
            {
                int iFirstPos, iTemp, iSecondPos, OldLength;
                string bodystr;
                string NewVal; //new string 
                int iMatch = 0;
                foreach (Match objmsc in msc)//if it found the value at src move ahead for further process
                {
                    try
                    {
                        // The index arithmetic reads the text between the quotes after src=.
                        // Example: for src="a.png" at position 0, the value starts at 5 and the
                        // closing quote is at 10, so iSecondPos is 8, OldLength is 4 and the
                        // substring of length 5 is a.png.
                        iFirstPos = objsrc.Matches(f_Body)[iMatch++].Index;
                        iTemp = f_Body.IndexOf("\"", iFirstPos + 5);
                        iSecondPos = iTemp - 2;
                        OldLength = iSecondPos - (iFirstPos + 4);
                        bodystr = f_Body.Substring(iFirstPos + 5, OldLength + 1); //this will bring the name of file from the src
                        // When the value contains the attachment's file name, every occurrence of
                        // that value in the body becomes cid:<content id>, not only the one at
                        // this match.
                        if (bodystr.Contains(p_Attachmnt.FileName))
                        {
                            NewVal = f_Body.Replace(bodystr, "cid:" + strCidname);
                            f_Body = "";
                            f_Body = NewVal;
                        }
                    }
                    catch (Exception ex) { m_LogFileObj.LogError(CLASS_NAME, "processingInlineImages", ex.Message); }
                }
            }
            return f_Body;
        }

        #endregion Public Methods

        /// <summary>
        /// Returns the GUID made in the constructor, constant for the life of this writer.
        /// </summary>
        public override Guid GetWriterID()
        {
            return m_guid;
        }

        /// <summary>
        /// Closes the shared stream and clears the field, leaving MboxBinaryWriter as it is;
        /// callers that open a new file null the writer first. Does nothing when no file is open.
        /// </summary>
        public void SaveMBox()
        {
            try
            {
                if (this.oMBoxFile != null)
                {
                    this.oMBoxFile.Close();
                    this.oMBoxFile = null;
                }
            }
            catch (Exception ex)
            {
                m_LogFileObj.LogError(CLASS_NAME, "SaveMBox", ex.Message);
            }
        }

        /// <summary>
        /// End-of-export hook that closes any mbox stream still open.
        /// </summary>
        public override void Release()
        {
            SaveMBox();
        }
        /// <summary>
        /// Replaces every character that is invalid in a file name with an underscore and cuts the
        /// result to 240 characters; for example, Re: plan? becomes Re_ plan_. A null name throws,
        /// so folder callers replace empty names first and attachment callers run inside a try.
        /// </summary>
        private string RemoveInvalidCharsFromFileName(string filename)
        {
            string sanitisedNameString = filename;
            foreach (char invalidFileNameChar in System.IO.Path.GetInvalidFileNameChars())
            {
                sanitisedNameString = sanitisedNameString.Replace(invalidFileNameChar, '_');
            }

            if (sanitisedNameString.Length > 240)
            {
                sanitisedNameString = sanitisedNameString.Substring(0, 240);
            }

            return sanitisedNameString;
        }
    }
}
