/*
 * Turns a mail item, backed by an EML file on disk, into an MSG file in a destination folder, by
 * one of two routes. The route through SaveMailUsingAspose checks free space and loads the EML
 * with Aspose. SetProperties then overwrites recipients, body, sender and other fields from the
 * Mail item, converts to a MapiMessage, adds MAPI properties, and the result is saved. On a
 * disk-full IOException that route raises eDriveFullInfo, waits, tries once more and then falls
 * back to RetryIfIOError. The route through SaveMail hands the work to the Methods helper, and
 * tries again with a forced short path when the first attempt fails on a long path. Both routes
 * clean the file name, may shorten the path and raise eOnLongPathToExport when the written path is
 * not the one built from folder and name; shared state is the static drive-full flag and an
 * instance lock around choosing a file name and saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;
using System.IO;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections;
using TORTEZA.Writer;
using TORTEZA.SysMessagingHelper;
using System.Threading;
using TORTEZA.SysMessagingItems;
using Aspose.Email;
using MailBee.Outlook;
using log4net;
using log4net.Config;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
namespace MSGWriter
{
    // CONVERTS FROM EML TO MSG
    class MailToMSGConverter
    {        
        public const string CLASS_NAME = "MailToMSGConverter";
        #region Members
        /// <summary>
        /// Helper that both routes rely on for validation, name cleaning, path shortening and
        /// free-name selection, and on the SaveMail route for the conversion itself; created in the
        /// constructor.
        /// </summary>
        Methods objMethods;
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Receives the path built from folder and name together with the path actually written,
        /// when shortening made them differ.
        /// </summary>
        public delegate void ExportFileNameChanged(TORTEZA.Writer.ExportFileInfo p_objEptFileInfo);
        /// <summary>
        /// Raised from the helper's own drive-full event through objMethods_eDriveFullInfo, and
        /// raised directly before the drive-full retry in convertMailToMSGUsingAspose.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;
        public event ExportFileNameChanged eOnLongPathToExport;
        /// <summary>
        /// Set by SaveMail from its argument and passed to the helper's conversion calls; as an
        /// instance field, the most recent SaveMail call on this instance decides the value.
        /// </summary>
        public bool m_diskFullInfo = true;
        /// <summary>
        /// Static, so one value is shared by every instance and thread. Set to true just before the
        /// single drive-full retry and reset by SaveMailUsingAspose after each call; while it is
        /// true, SaveMailUsingAspose attempts no conversion and a further disk-full error does not
        /// retry.
        /// </summary>
        internal static bool m_ExportFaildDueToDriveFullError;
        /// <summary>
        /// Instance lock that keeps choosing a free file name and writing to it together as one
        /// step for threads using this same object.
        /// </summary>
        object _LockExport = new object();
        internal static string m_CreateParam_DestPath = null;
        #endregion

        #region Constructor
        /// <summary>
        /// This is the constructor for this class.
        /// </summary>
        public  MailToMSGConverter()
        {   
          
            // Constructor work: any exception here is logged and swallowed, so the object is
            // created even if setup fails partway.
            try
            {
                // Loads log4net settings from the application configuration before anything in
                // this class logs.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Routes the helper's drive-full notification to this class's subscribers.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                // The MailBee converter used by ModifyMSGProperties needs this license key set
                // before it is used.
                MailBee.Outlook.MsgConvert.LicenseKey = MessageClass.RegKey;
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->MailToMSGConverter :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Relay for the helper's drive-full notification; the null check covers the case with no
        /// subscribers, and a subscriber's exception is logged instead of reaching the helper.
        /// </summary>
        void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null)
                    eDriveFullInfo();
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->objMethods_eDriveFullInfo :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
        }
        internal bool SaveMailUsingAspose(CreateParams ObjParams, out string SavedFilePath,out bool FileNameChanged ,bool p_DiskFullInfo,out string OriginalPath)
        {
            // Entry point for the Aspose route. Returns true only when the conversion ran and
            // succeeded; the out values come from convertMailToMSGUsingAspose and stay null or
            // false when it is skipped or throws.
            bool convertedStatus = false;
            FileNameChanged = false;
            p_DiskFullInfo = false;
            SavedFilePath = null;
            OriginalPath = null;
            try
            {
                // Space check sized by the mail's Size; if the static drive-full flag is set when
                // it returns, no conversion is attempted.
                objMethods.checkIfMinimumSpaceAvailableAtDestination(ObjParams.DestinationFolderPath, ((Mail)ObjParams.objGenericMsgItem).Size);

                if (!m_ExportFaildDueToDriveFullError)
                {
                    convertedStatus = convertMailToMSGUsingAspose(ObjParams, out SavedFilePath, out FileNameChanged, out OriginalPath);
                }
                // Reset whether or not the conversion ran, so the next call starts with the flag
                // off, including after a drive-full retry inside the conversion.
                m_ExportFaildDueToDriveFullError = false;
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->SaveMailUsingAspose :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }

            return convertedStatus;
        }

        private bool convertMailToMSGUsingAspose(CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged, out string OriginalPath)
        {
            // Aspose conversion: validate, clean the name, build and maybe shorten the path, then
            // under the lock pick a free name, load the EML, apply SetProperties and save. Its
            // IOException handler calls it once more recursively.
            bool blnConvertedMail = false;
            string strTempSavedFile = null;
            bool PathChanged = false;
            SavedFilePath = null;
            FileNameChanged = false;
            Aspose.Email.MailMessage MailMsg = null;
            OriginalPath = null;
            MapiMessage mapiMsg = null;
            bool IsParentOK;
            try
            {
                // When the helper rejects folder, name or item, false is returned with the out
                // values still at their defaults.
                IsParentOK = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (IsParentOK == false)
                {
                    return false;
                    
                }
                // Written back into ObjParams so the recursive retry, the event and the
                // numbered-name fallback below all use the cleaned name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                // Copies demo settings into static MessageClass fields, so they persist for later
                // exports in the process, not only this one.
                if (ObjParams.demoLimitationDetails != null)
                {
                    MessageClass.DEMO_HTML_TEXT = ObjParams.demoLimitationDetails.HTMLDEMOTEXT;
                    MessageClass.IsDemoVersion = ObjParams.demoLimitationDetails.IS_DEMO_VERSION;
                }
                // Example: folder "C:\Out\" and name "Report" give "C:\Out\Report" plus
                // MessageClass.FileExtension; TrimEnd stops a doubled backslash when the folder
                // already ends with one.
                strTempSavedFile = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                // OriginalPath keeps the full path from before any shortening or free-name change,
                // for the caller.
                OriginalPath = strTempSavedFile;
                // With false as the third argument the helper decides whether to shorten;
                // PathChanged reports whether it did and controls the event below.
                strTempSavedFile = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, strTempSavedFile, false, out PathChanged);
                FileNameChanged = PathChanged;

                lock (_LockExport)
                {
                    // The name check and the Save below must stay inside the same lock, otherwise
                    // another export on this instance could take the same name in between.
                    strTempSavedFile = objMethods.GetNewFilePathIfFileAlreadyExists(strTempSavedFile);
                    // The item's EML file is the starting content; SetProperties then overrides
                    // fields with values from the item.
                    MailMsg = Aspose.Email.MailMessage.Load(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, new EmlLoadOptions());
                    // Returns null if SetProperties fails before its conversion step; Save then
                    // throws and the general catch below logs it.
                    mapiMsg = SetProperties(ref MailMsg, ObjParams.objGenericMsgItem);
                    // Saved as Unicode MSG; SavedFilePath and the success flag are set only after
                    // Save returns, so a failed write leaves them null and false.
                    mapiMsg.Save(strTempSavedFile, SaveOptions.DefaultMsgUnicode);
                    SavedFilePath = strTempSavedFile;
                    blnConvertedMail = true;
                }
                // Fires only when shortening changed the path; a name changed only by the
                // free-name step raises nothing. ChangedFileName is the final written path,
                // including any free-name change.
                if (PathChanged == true)
                {
                    if (blnConvertedMail == true)
                    {
                        TORTEZA.Writer.ExportFileInfo objEptFileInfo = new TORTEZA.Writer.ExportFileInfo();
                        objEptFileInfo.OriginalFileName = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                        objEptFileInfo.ChangedFileName = strTempSavedFile;
                        if (eOnLongPathToExport != null)
                        eOnLongPathToExport(objEptFileInfo);
                    }
                }

            }
            catch (System.IO.IOException exp)
            {
                // Stays true unless the drive-full retry ran, so other IOExceptions, and disk-full
                // errors while the flag is already set, skip the fallback and return false.
                bool isDriveFull = true;
                // GetHRForException gives an HRESULT whose low 16 bits hold the Win32 error, e.g.
                // 0x80070070 & 0xFFFF = 0x70 = 112; 39 and 112 are the Win32 disk-full errors.
                int errorCode = System.Runtime.InteropServices.Marshal.GetHRForException(exp) & 0xFFFF;
                if ((errorCode == 39 || errorCode == 112) && !m_ExportFaildDueToDriveFullError)
                {   
                    if (eDriveFullInfo != null)
                    {
                        eDriveFullInfo();
                    }
                    // After raising the drive-full event, the code waits 30 seconds and then runs
                    // the whole conversion again from the start, once: the drive-full flag stops a
                    // second disk-full error from recursing again, and the caller clears it.
                    m_ExportFaildDueToDriveFullError = true;
                    System.Threading.Thread.Sleep(30000);
                    // The recursive call overwrites all three out values, and with the flag now
                    // true it cannot recurse again; its own finally disposes its own Aspose
                    // objects.
                    blnConvertedMail = convertMailToMSGUsingAspose(ObjParams, out SavedFilePath, out FileNameChanged, out OriginalPath);
                    isDriveFull = false;
                }
                if (!isDriveFull && !blnConvertedMail)
                {
                    // Reached only when the attempt after the wait failed. RetryIfIOError saves the
                    // mail as loaded, not the MapiMessage built by SetProperties, so recipients,
                    // flags, categories and read state set there are not applied on this path.
                    blnConvertedMail = RetryIfIOError(strTempSavedFile, (Mail)ObjParams.objGenericMsgItem, out SavedFilePath);
                }
            }
            catch (Exception exp)
            {
                // Counter for numbered names. When the failure is FileStream's refusal to open a
                // device path, the built MapiMessage is saved under the first numbered name not
                // yet on disk; any other exception is only logged and false returned.
                int fileExist = 1;
                if (exp.Message.Contains("FileStream will not open Win32 devices such as disk partitions and tape drives. Avoid use of"))
                {
                    do
                    {
                        // Example: if Report(1) exists and Report(2) does not, the loop stops at
                        // Report(2). This name uses the unshortened folder and does not trim a
                        // trailing backslash.
                        strTempSavedFile = ObjParams.DestinationFolderPath + "\\" + ObjParams.DestinationFileNameWithoutExtension + "(" + fileExist + ")" + MessageClass.FileExtension;
                        fileExist = fileExist + 1;
                    } while (File.Exists(strTempSavedFile));
                    try
                    {
                        mapiMsg.Save(strTempSavedFile, SaveOptions.DefaultMsgUnicode);                        
                        SavedFilePath = strTempSavedFile;
                        blnConvertedMail = true;
                    }
                    catch (Exception exp1)
                    {
                        MessageClass.ObjLogger.Error("MailToMSGConverter->convertMailToMSGUsingAspose :: ", exp1);
                    }
                }
                else
                {
                    MessageClass.ObjLogger.Error("MailToMSGConverter->convertMailToMSGUsingAspose :: ", exp);
                    MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
                }
            }
            finally
            {
                // Runs on every exit, including the early return and the path through the
                // recursive retry; each call frame disposes only the objects it created.
                if (MailMsg != null)
                    MailMsg.Dispose();

                if (mapiMsg != null)
                    mapiMsg.Dispose();
            }

            return blnConvertedMail;
        }

        internal bool RetryIfIOError(string DestinationFilePath, Mail pGenericMsgItem, out string pPath)
        {
            // Fallback after a failed drive-full retry: reloads the EML and makes up to 10
            // attempts to save it directly from the MailMessage, picking a free name under the
            // lock each time. Returns true with pPath set to the written file, or false with pPath
            // empty.
            bool blnSaved = false;
            pPath = "";
            try
            {

                try
                {
                    Aspose.Email.MailMessage MailMsg = Aspose.Email.MailMessage.Load(pGenericMsgItem.m_strEMLFilePath, new EmlLoadOptions());
                    // Attempts follow each other with no delay; an IOException is ignored silently
                    // and other exceptions are logged, and in both cases the next attempt is made.
                    for (int i = 0; i < 10; i += 1)
                    {
                        try
                        {
                            lock (_LockExport)
                            {
                                // Check if directory has same file name. If yes, rename.
                                DestinationFilePath = objMethods.GetNewFilePathIfFileAlreadyExists(DestinationFilePath);

                                MailMsg.Save(DestinationFilePath, SaveOptions.DefaultMsgUnicode);

                                pPath = DestinationFilePath;

                                blnSaved = true;
                                // Leaving the loop from inside the lock block releases the lock as
                                // the block exits.
                                break;
                            }

                        }
                        catch (System.IO.IOException)
                        {
                        }
                        catch (Exception exp)
                        {
                            MessageClass.ObjLogger.Error("MailToMSGConverter->RetryIfIOError :: ", exp);
                            MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
                        }
                    }
                    // Reached only when no exception escapes the loop; a failed Load goes straight
                    // to the catch below.
                    MailMsg.Dispose();
                    if (blnSaved == false)
                    {
                        // After all attempts fail, the last path tried is logged.
                        MessageClass.ObjLogger.Error("*** Failed Export : Mail***** " + DestinationFilePath);
                    }
                }
                catch (Exception exp)
                {
                    MessageClass.ObjLogger.Error("MailToMSGConverter->RetryIfIOError :: ", exp);
                    MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
                }
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->RetryIfIOError :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
            return blnSaved;
        }
        

        private MapiMessage SetProperties(ref Aspose.Email.MailMessage mailMsg, TORTEZA.SysMessagingItems.GenericMessageItem genericMessageItem)
        {
            // Builds the MapiMessage for the Aspose route: first overrides fields of the loaded
            // MailMessage from the Mail item, then converts it and sets MAPI properties on the
            // result. An exception outside the inner try blocks is logged and msg is returned as
            // it stands, which is null when the failure comes before the conversion step.
            string[] separators = { ";" };
            MapiMessage msg = null;
            MapiProperty mapiProperty = null;
            MailAddress objMailAddress = null;
            try
            {
                #region "TO Address"
                try
                {
                    mailMsg.To.Clear();
                    if (!String.IsNullOrEmpty(((Mail)genericMessageItem).To))
                    {
                        string[] splitString = ((Mail)genericMessageItem).To.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in splitString)
                        {
                            mailMsg.To.Add(new MailAddress(str, true));
                        }
                    }
                    else
                        mailMsg.To.Add(" ");
                }
                catch (Exception)
                {
                } 
                #endregion

                #region "CC Address"
                try
                {
                    // Same rules as To: existing CC entries are cleared, the field is split on
                    // ';', and a single space is added when it is empty.
                    mailMsg.CC.Clear();
                    if (!String.IsNullOrEmpty(((Mail)genericMessageItem).CC))
                    {
                        string[] splitString = ((Mail)genericMessageItem).CC.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in splitString)
                        {
                            mailMsg.CC.Add(new MailAddress(str, true));
                        }
                    }
                    else
                        mailMsg.CC.Add(" ");
                }
                catch (Exception)
                {
                } 
                #endregion

                #region "BCC Address"
                try
                {
                    // Same rules as To and CC, applied to the Bcc list.
                    mailMsg.Bcc.Clear();
                    if (!String.IsNullOrEmpty(((Mail)genericMessageItem).BCC))
                    {
                        string[] splitString = ((Mail)genericMessageItem).BCC.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in splitString)
                        {
                            mailMsg.Bcc.Add(new MailAddress(str, true));
                        }
                    }
                    else
                        mailMsg.Bcc.Add(" ");
                }
                catch (Exception)
                {
                } 
                #endregion

                #region "Importance"
                try
                {
                    // Any value other than these three leaves the priority that was loaded from
                    // the EML.
                    switch (((Mail)genericMessageItem).Importance)
                    {
                        case OlImportance.olImportanceLow:
                            mailMsg.Priority = Aspose.Email.MailPriority.Low;
                            break;
                        case OlImportance.olImportanceNormal:
                            mailMsg.Priority = Aspose.Email.MailPriority.Normal;
                            break;
                        case OlImportance.olImportanceHigh:
                            mailMsg.Priority = Aspose.Email.MailPriority.High;
                            break;
                    }
                }
                catch (Exception exp)
                {
                    MessageClass.ObjLogger.Error("MailToMSGConverter->set Importance  :: ", exp);
                }

                #endregion
                #region "Sensitivity"
                try
                {
                    // Unmatched values keep the EML's sensitivity; olConfidential maps to
                    // CompanyConfidential.
                    switch (((Mail)genericMessageItem).Sensitivity)
                    {
                        case OlSensitivity.olNormal:
                            mailMsg.Sensitivity = Aspose.Email.MailSensitivity.Normal;
                            break;
                        case OlSensitivity.olPersonal:
                            mailMsg.Sensitivity = Aspose.Email.MailSensitivity.Personal;
                            break;
                        case OlSensitivity.olPrivate:
                            mailMsg.Sensitivity = Aspose.Email.MailSensitivity.Private;
                            break;
                        case OlSensitivity.olConfidential:
                            mailMsg.Sensitivity = Aspose.Email.MailSensitivity.CompanyConfidential;
                            break;
                    }
                }
                catch (Exception exp)
                {
                    MessageClass.ObjLogger.Error("MailToMSGConverter->set Importance  :: ", exp);
                }
                #endregion

                #region "From Address"
                try
                {
                    // An address containing '@' is used, with SenderName as display name unless it
                    // is the empty string; otherwise a non-null SenderName is used as the address
                    // text. If neither case applies, From stays as loaded from the EML.
                    if (!string.IsNullOrEmpty(((Mail)genericMessageItem).SenderEmailAddress) && ((Mail)genericMessageItem).SenderEmailAddress.Contains("@"))
                    {
                        if (((Mail)genericMessageItem).SenderName != "" && ((Mail)genericMessageItem).SenderEmailAddress != "")
                        {
                            objMailAddress = new MailAddress(((Mail)genericMessageItem).SenderEmailAddress, ((Mail)genericMessageItem).SenderName);
                        }
                        else
                        {
                            objMailAddress = new MailAddress(((Mail)genericMessageItem).SenderEmailAddress);
                        }
                    }
                    else if (((Mail)genericMessageItem).SenderName != null)
                    {
                        objMailAddress = new MailAddress(((Mail)genericMessageItem).SenderName, true);
                    }
                    if (objMailAddress != null)
                    {
                        mailMsg.From = objMailAddress;
                    }
                }
                catch (Exception exp)
                {
                    MessageClass.ObjLogger.Error(exp + "Problem while setting FROM in Messaging Helper");
                }
                #endregion

                #region "Message Body and Format"
                try
                {
                    // HTML takes precedence: a non-empty HTMLBody is written to both HtmlBody and
                    // Body. Otherwise a non-empty plain Body is used with IsBodyHtml false. Both
                    // fields are blanked before the new text is set, and when both item bodies are
                    // empty the EML body is kept.
                    if (!String.IsNullOrEmpty(((Mail)genericMessageItem).HTMLBody))
                    {
                        mailMsg.Body = String.Empty;
                        mailMsg.HtmlBody = String.Empty;
                        mailMsg.IsBodyHtml = true;
                        mailMsg.HtmlBody = ((Mail)genericMessageItem).HTMLBody;
                        mailMsg.Body = ((Mail)genericMessageItem).HTMLBody;
                    }
                    else if (!String.IsNullOrEmpty(((Mail)genericMessageItem).Body))
                    {
                        mailMsg.Body = String.Empty;
                        mailMsg.HtmlBody = String.Empty;
                        mailMsg.IsBodyHtml = false;
                        mailMsg.Body = ((Mail)genericMessageItem).Body;
                    }
                }
                catch (Exception exp)
                {
                    MessageClass.ObjLogger.Error("MailToMSGConverter-> SetProperties  :: ", exp);
                    MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
                }
                #endregion

                // The item's subject is only a fallback, used when the loaded EML has no subject.
                if (!String.IsNullOrEmpty(((Mail)genericMessageItem).Subject) && String.IsNullOrEmpty(mailMsg.Subject))
                    mailMsg.Subject = ((Mail)genericMessageItem).Subject;

                #region "Reply to Address"
                try
                {
                    string Separator = "\r\n";
                    string SeparatorReply = "Reply-To:";
                    string SeparatorInReply = "In-Reply-To:";

                    char[] Separatorseperator = Separator.ToCharArray();
                    if (!String.IsNullOrEmpty(((Mail)genericMessageItem).TransportMessageHeader))
                    {
                        String[] strHeaders = ((Mail)genericMessageItem).TransportMessageHeader.Split(Separatorseperator, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < strHeaders.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(strHeaders[i]))
                            {
                                // "In-Reply-To:" contains "Reply-To:", so it is excluded
                                // explicitly. The list is cleared on every match, which means the
                                // last Reply-To line wins, and the value after the header name is
                                // added.
                                if (strHeaders[i].ToLower().Contains(SeparatorReply.ToLower()) && !strHeaders[i].ToLower().Contains(SeparatorInReply.ToLower()))
                                {
                                    mailMsg.ReplyToList.Clear();
                                    mailMsg.ReplyToList.Add(strHeaders[i].Substring(strHeaders[i].ToLower().IndexOf(SeparatorReply.ToLower()) + SeparatorReply.Length));
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region "Attachments"
                // For hidden attachments not marked embedded, the first linked resource whose
                // content-type name equals the file name is found, and the item's ContentID in
                // HtmlBody is replaced with that resource's ContentId. Any failure on one
                // attachment is ignored and the loop moves on.
                if (((Mail)genericMessageItem).Attachments != null && ((Mail)genericMessageItem).Attachments.Count > 0)
                {
                    for (int i = 0; i < ((Mail)genericMessageItem).Attachments.Count; i++)
                    {
                        try
                        {
                            var attach = (TORTEZA.SysMessagingItems.Attachment)((Mail)genericMessageItem).Attachments[i];
                            if (attach.Hidden == true && attach.IsEmbeded == false)
                            {
                                for (int j = 0; j < mailMsg.LinkedResources.Count; j++)
                                {
                                    var mailMsgLinkeResources = mailMsg.LinkedResources[j];
                                    if (attach.FileName.Equals(mailMsgLinkeResources.ContentType.Name))
                                    {
                                        mailMsg.LinkedResources[j].ContentId = mailMsgLinkeResources.ContentId;
                                        mailMsg.HtmlBody = mailMsg.HtmlBody.Replace(attach.ContentID, mailMsg.LinkedResources[j].ContentId);
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                #endregion

                // From here on the MapiMessage is the target, and later MailMessage changes do not
                // reach it. The steps below have no try blocks of their own, so an error in one
                // skips all the ones after it.
                msg = MapiMessage.FromMailMessage(mailMsg, MapiConversionOptions.ASCIIFormat);

                #region "Transport Headers"
                if (!String.IsNullOrEmpty(((Mail)genericMessageItem).TransportMessageHeader))
                {
                    // The header text is stored as UTF-16 bytes through Encoding.Unicode.
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS, Encoding.Unicode.GetBytes(((Mail)genericMessageItem).TransportMessageHeader));
                    msg.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion

                #region "Sent on Behalf of Information"
                // Address and name are each set only when present, so either can be set without
                // the other.
                if (!String.IsNullOrEmpty(((Mail)genericMessageItem).SentOnBehalfOfEmailAddress))
                {
                    msg.SentRepresentingEmailAddress = ((Mail)genericMessageItem).SentOnBehalfOfEmailAddress;
                }
                if (!String.IsNullOrEmpty(((Mail)genericMessageItem).SentOnBehalfOfName))
                {
                    msg.SentRepresentingName = ((Mail)genericMessageItem).SentOnBehalfOfName;
                }
                #endregion

                #region "Created and Modification Time"
                // MinValue and MaxValue are treated as no known time; other values become FILETIME
                // bytes through convertDateTime.
                if (((Mail)genericMessageItem).CreationTime != DateTime.MinValue && ((Mail)genericMessageItem).CreationTime != DateTime.MaxValue)
                {
                    MapiProperty mapiProperty1 = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, convertDateTime(((Mail)genericMessageItem).CreationTime));
                    msg.SetProperty(mapiProperty1);
                    mapiProperty1 = null;
                }
                if (((Mail)genericMessageItem).LastModificationTime != DateTime.MinValue && ((Mail)genericMessageItem).LastModificationTime != DateTime.MaxValue)
                {
                    MapiProperty mapiProperty2 = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(((Mail)genericMessageItem).LastModificationTime));
                    msg.SetProperty(mapiProperty2);
                    mapiProperty2 = null;
                }
                #endregion

                #region "Set Categories"
                // The category string, semicolons included, goes into PR_KEYWORD as UTF-16 bytes.
                if (!String.IsNullOrEmpty(((Mail)genericMessageItem).Categories))
                {
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(((Mail)genericMessageItem).Categories));
                    msg.SetProperty(mapiProperty);
                    mapiProperty = null;
                }

                if (!String.IsNullOrEmpty(((Mail)genericMessageItem).Categories))
                {
                    // The categories are also stored as a multi-valued Unicode named property
                    // called Keywords under the GUID below, using the next free property id.
                    // Splitting on ';' keeps empty entries, so "Red;Blue" gives two values and
                    // "Red;" gives "Red" and an empty string.
                    MapiNamedPropertyMappingStorage mappingsStorage = msg.NamedPropertyMapping;
                    Guid guid = new Guid("00020329-0000-0000-C000-000000000046");
                    long tagid = mappingsStorage.GetNextAvailablePropertyId(MapiPropertyType.PT_MV_UNICODE);
                    string[] strCategories = ((Mail)genericMessageItem).Categories.Split(';');
                    MapiProperty mp = new MapiProperty(tagid, strCategories);
                    msg.SetProperty(mp);
                    mappingsStorage.AddNamedPropertyMapping(mp, "Keywords", guid);
                    mp = null;
                    mappingsStorage = null;
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(((Mail)genericMessageItem).Categories));

                    msg.SetProperty(mapiProperty);
                    mapiProperty = null;

                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(((Mail)genericMessageItem).Categories));

                    msg.SetProperty(mapiProperty);
                    mapiProperty = null;

                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(((Mail)genericMessageItem).Categories));

                    msg.SetProperty(mapiProperty);
                    mapiProperty = null;

                    // The wide-string keyword tag receives the same UTF-16 bytes.
                    mapiProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD_W, Encoding.Unicode.GetBytes(((Mail)genericMessageItem).Categories));

                    msg.SetProperty(mapiProperty);
                    mapiProperty = null;
                }
                #endregion

                #region "Set the Follow up Flag"
                // Follow-up is set only when FlagRequest is not null. A missing FlagStartBy leaves
                // the start as default(DateTime); FlagDueBy is passed unchanged.
                if (((Mail)genericMessageItem).FlagRequest != null)
                {
                    DateTime dtmStartBy = new DateTime();
                    DateTime dtmDueBy = new DateTime();
                    if (((Mail)genericMessageItem).FlagStartBy != null)
                    {
                        dtmStartBy = ((Mail)genericMessageItem).FlagStartBy.Value;
                    }
                    dtmDueBy = ((Mail)genericMessageItem).FlagDueBy;
                    FollowUpOptions FolloUPOption = new FollowUpOptions(((Mail)genericMessageItem).FlagRequest, dtmStartBy, dtmDueBy);
                    FollowUpManager.SetOptions(msg, FolloUPOption);
                }

                #endregion

                #region Mail is Read or Unread
                try
                {
                    // Only the read bit changes and the other flags are kept: UnRead true clears
                    // the bit, anything else sets it. Errors here are ignored.
                    if (((Mail)genericMessageItem).UnRead == true)
                        msg.SetMessageFlags(msg.Flags & ~(MapiMessageFlags.MSGFLAG_READ));
                    else
                        msg.SetMessageFlags(msg.Flags | (MapiMessageFlags.MSGFLAG_READ));
                }
                catch
                {}
                #endregion
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter-> SetProperties  :: ", exp);
                MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
            }
            return msg;
        }


        private static byte[] convertDateTime(DateTime dateTime)
        {
            // Turns a local DateTime into the 8 bytes of a Windows FILETIME, least significant
            // byte first, the layout the time properties above take. ToFileTime converts to UTC
            // 100-nanosecond ticks and throws for times before the FILETIME epoch. Example: a tick
            // value of 0x0102 gives bytes 0x02, 0x01 and then six zero bytes. The last mask needs
            // unchecked because 0xFF00000000000000 does not fit in a signed long.
            long lFileTime = dateTime.ToFileTime();
            return new byte[]
			{
				(byte)(lFileTime & 0xFFL),
				(byte)((lFileTime & 0xFF00L) >> 8),
				(byte)((lFileTime & 0xFF0000L) >> 16),
				(byte)((lFileTime & 0xFF000000L) >> 24),
				(byte)((lFileTime & 0xFF00000000L) >> 32),
				(byte)((lFileTime & 0xFF0000000000L) >> 40),
				(byte)((lFileTime & 0xFF000000000000L) >> 48),
				(byte)((lFileTime & unchecked((long)0xFF00000000000000UL)) >> 56)
			};
        }
        internal bool SaveMail(CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged, bool p_DiskFullInfo)
        {
            // Entry point for the helper route. Stores p_DiskFullInfo in m_diskFullInfo for the
            // helper calls, then returns convertMailToMSG's result; any exception is logged and
            // gives false.
            bool status = false;
            SavedFilePath = null;
            FileNameChanged = false;
            m_diskFullInfo = p_DiskFullInfo;
            try
            {
                status = convertMailToMSG(ObjParams, out SavedFilePath, out FileNameChanged);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->SaveMail :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }            
            return status;
        }

        private void ModifyMSGProperties(string SavedFilePath, CreateParams ObjParams)
        {
            // Rewrites an MSG through MailBee: it reads the file into a MailBee message, sets the
            // Received header to ReceivedDateTime as text and DateSent to SentOn, then deletes the
            // file and writes it again at the same path. Relies on the license key set in the
            // constructor, and Convert.ToString formats the date in the current culture.
            MailBee.Mime.MailMessage objMessage = new MailBee.Mime.MailMessage();
            TORTEZA.SysMessagingItems.Mail objMail = null;
            MailBee.Outlook.MsgConvert objMessageconvert = new MailBee.Outlook.MsgConvert();
            try
            {
                objMail = (TORTEZA.SysMessagingItems.Mail)ObjParams.objGenericMsgItem;
                objMessage = objMessageconvert.MsgToMailMessage(SavedFilePath);
                objMessage.Headers["Received"] = Convert.ToString(objMail.ReceivedDateTime);
                objMessage.DateSent = objMail.SentOn;
                if (File.Exists(SavedFilePath))
                    File.Delete(SavedFilePath);
                objMessageconvert.MailMessageToMsg(objMessage, SavedFilePath);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter-> == ModifyMSGProperties  :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
        }
        // Convert to MSG
        private bool convertMailToMSG(CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged)
        {
            // Helper route: the Methods helper does the conversion itself, with no lock and no
            // drive-full retry in this class. CheckEmbededAttachment is tried first, then
            // ConvertEmlToMSG if it returns false, and both are tried again with forced shortening
            // when the first pass fails.
            bool blnConvertedMail = false;
            string strTempSavedFile = null;
            bool PathChanged = false;
            SavedFilePath = null;
            FileNameChanged = false;
            try
            {
                bool IsParentOK = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (IsParentOK == false)
                    return false;
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                if (ObjParams.demoLimitationDetails != null)
                {
                    MessageClass.DEMO_HTML_TEXT = ObjParams.demoLimitationDetails.HTMLDEMOTEXT; 
                    MessageClass.IsDemoVersion = ObjParams.demoLimitationDetails.IS_DEMO_VERSION;
                }
                strTempSavedFile = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                // First pass lets the helper decide whether to shorten, since the third argument
                // is false.
                strTempSavedFile = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, strTempSavedFile, false, out PathChanged);
                FileNameChanged = PathChanged;
                blnConvertedMail = objMethods.CheckEmbededAttachment(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams.TempStorageFolderPath, strTempSavedFile, m_diskFullInfo);
                if (blnConvertedMail == false)
                {
                    // ConvertEmlToMSG takes the path by ref and may change it; the changed value
                    // is the one reported and returned.
                    blnConvertedMail = objMethods.ConvertEmlToMSG(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ref strTempSavedFile, m_diskFullInfo);
                }
                // Second pass runs only when conversion failed, the path still counts as long and
                // ShortFolderPath is set; true forces shortening.
                if (blnConvertedMail == false && objMethods.IsLongFilePath(strTempSavedFile) && !String.IsNullOrEmpty(ObjParams.ShortFolderPath))
                {
                    strTempSavedFile = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, strTempSavedFile, true, out PathChanged);
                    FileNameChanged = PathChanged;
                    blnConvertedMail = objMethods.CheckEmbededAttachment(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams.TempStorageFolderPath, strTempSavedFile, m_diskFullInfo);
                    if (blnConvertedMail == false)
                    {
                        blnConvertedMail = objMethods.ConvertEmlToMSG(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ref strTempSavedFile, m_diskFullInfo);
                    }
                }
                // As on the Aspose route, the event fires only after a successful save on a
                // shortened path.
                if (PathChanged == true)
                {
                    if (blnConvertedMail == true)
                    {
                       TORTEZA.Writer.ExportFileInfo objEptFileInfo = new TORTEZA.Writer.ExportFileInfo();
                        objEptFileInfo.OriginalFileName = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                        objEptFileInfo.ChangedFileName = strTempSavedFile;
                        if (eOnLongPathToExport != null)
                            eOnLongPathToExport(objEptFileInfo);
                    }
                }
                // Set even when conversion failed, so callers must check the return value rather
                // than this path; it stays null only after a failed validation or an exception.
                SavedFilePath = strTempSavedFile;

            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->convertMailToMSG :: ", exp);
                MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strTempSavedFile = null;
            }
            return blnConvertedMail;
        }
        #endregion
    }
}
