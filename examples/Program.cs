/*
 * Dispatches on the first command-line argument to small demonstrations of the library: a mail ID
 * key's round trip, reading a picture's properties, a tool strip with a custom renderer,
 * attachment and mail previews in a window, and exporting mails through the MBOX or MSG writer.
 * Both export paths build Mail items with ReadMail or from the arguments, add one folder to the
 * writer before its items, count failures through the writer's events and release the writer at
 * the end. The exit code is 0 on success, 1 when a check or an export fails and 2 for a missing or
 * unknown command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.Contacts;
using MailControl;
using SelriVel.UI.MailPreview.Forms;
using TORTEZA.MboxWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace Examples
{
    /// <summary>
    /// Runs the example that the first argument names; the README lists them.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms windows, and the ActiveX control that the preview command asks for, need a
        /// single-threaded apartment, so Main runs in one.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // With no arguments the empty string matches no case and falls to the usage text,
            // which returns 2; each command reads its further arguments by position, in the order
            // the usage line gives.
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "ids":
                    MailID objMailID = new MailID(args[1], args[2], args[3], args[4]);
                    string strKey = objMailID.GetUniqueID();
                    // The key built from the four parts is parsed back into a new MailID, so the
                    // printed fields and the Equals result show whether the round trip kept every
                    // part.
                    MailID objParsed = MailID.GetMailIDObject(strKey);
                    Console.WriteLine("key: " + strKey);
                    if (objParsed == null)
                    {
                        Console.WriteLine("the key does not parse back (an ID part holds '_')");
                        return 1;
                    }
                    Console.WriteLine("reader: " + objParsed.m_objFolderID.m_objMailboxId.m_strReaderID);
                    Console.WriteLine("mailbox: " + objParsed.m_objFolderID.m_objMailboxId.m_strMailboxID);
                    Console.WriteLine("folder: " + objParsed.m_objFolderID.m_strFolderID + " (type " + objParsed.m_objFolderID.m_FolderType + ")");
                    Console.WriteLine("mail: " + objParsed.m_strMailID);
                    Console.WriteLine("equal: " + objParsed.Equals(objMailID));
                    return 0;
                case "image":
                    ImageItem objOwner = new ImageItem();
                    // GetImageItem is called on a blank ImageItem and returns a separate item for
                    // the file, or null when it cannot read it.
                    ImageItem objImage = objOwner.GetImageItem(args[1]);
                    if (objImage == null)
                    {
                        Console.WriteLine("not a readable picture: " + args[1]);
                        return 1;
                    }
                    // These four values are read from objOwner, the item the call was made on, not
                    // from the returned objImage.
                    Console.WriteLine("Name: " + objOwner.Name + ", FolderPath: " + objOwner.FolderPath + ", Size: " + objOwner.Size + ", Created: " + objOwner.Created);
                    foreach (var objProperty in typeof(ImageItem).GetProperties())
                    {
                        object objValue = objProperty.GetValue(objImage, null);
                        // Only properties declared on ImageItem itself are listed, not inherited
                        // ones, and any whose value is null, prints as empty text or prints as -1
                        // is left out; a property holding the number -1 is therefore never shown.
                        if (objValue != null && objProperty.DeclaringType == typeof(ImageItem) && !string.IsNullOrEmpty(objValue.ToString()) && !"-1".Equals(objValue.ToString()))
                            Console.WriteLine(objProperty.Name + ": " + objValue);
                    }
                    return 0;
                case "toolstrip":
                    Form objForm = new Form { Text = "MySR tool strip", Width = 400, Height = 150 };
                    ToolStrip objStrip = new ToolStrip { Renderer = new MySR() };
                    // Three buttons and a separator give the MySR renderer items of both kinds to
                    // draw.
                    objStrip.Items.Add("New");
                    objStrip.Items.Add("Open");
                    objStrip.Items.Add(new ToolStripSeparator());
                    objStrip.Items.Add("Export");
                    objForm.Controls.Add(objStrip);
                    // Application.Run blocks until the form is closed; only then does Main return
                    // 0.
                    Application.Run(objForm);
                    return 0;
                case "preview":
                    // The whole file is read into memory and passed with its bare name and full
                    // path, asking for it to be shown in the ActiveX control.
                    Application.Run(new AttachmentPreview(Path.GetFileName(args[1]), Path.GetFullPath(args[1]),
                        SelriVel.UI.MailPreview.MailControl.PreviewAttachmentInControl.ActivexControl, File.ReadAllBytes(args[1])));
                    return 0;
                case "preview-mail":
                    // The mail is made from the arguments alone, with the current local time as
                    // its received time; the subject is also passed as the first value of the
                    // preview parameters.
                    Mail objMail = new Mail { SenderEmailAddress = args[1], To = args[2], Subject = args[3], Body = args[4], ReceivedDateTime = DateTime.Now };
                    Application.Run(new AttachmentPreview(new attachmentPreviewParams(args[3], objMail)));
                    return 0;
                case "msg":
                    return ExportMsg(args);
                case "mbox":
                // Both commands go to ExportMbox, which tells them apart by args[0].
                case "mbox-fields":
                    return ExportMbox(args);
                default:
                    Console.WriteLine("usage: Examples.exe ids <reader> <mailbox> <folder> <mailId> | image <file> | toolstrip | preview <file> | preview-mail <from> <to> <subject> <body>"
                        + " | msg <destFolder> <file.eml>... | mbox <destFolder> <file.eml>... | mbox-fields <destFolder> <from> <to> <subject> <body> [attachment...]");
                    return 2;
            }
        }
    
        /// <summary>
        /// Exports EML files, or one mail built from the values given, as one .mbox folder.
        /// </summary>
        private static int ExportMbox(string[] args)
        {
            // The handlers below capture and update these counters each time the writer raises a
            // success or failure event.
            int iExported = 0, iFailed = 0;
            // The destination is made absolute first, so a relative folder such as out resolves
            // against the current directory before export.mbox is appended.
            IWriter objWriter = new MboxWriterFactory().CreateInstance(new CreateWriterParams { p_strPath = Path.Combine(Path.GetFullPath(args[1]), "export.mbox"), objMode = Mode.CREATE });
            objWriter.OnExportSuccess += objInfo => { iExported++; Console.WriteLine("exported: " + objInfo.Subject); };
            objWriter.OnExportFailure += objInfo => { iFailed++; Console.WriteLine("failed: " + objInfo.Subject); };
            // The same Folder object, with fixed example values, is passed to AddFolder and to
            // every AddItem call.
            Folder objFolder = new Folder { m_strFolderName = "Export", m_folderPath = "Mailbox\\Export", m_objFolderID = new FolderID("R1", "M1", "Export") };
            // IWriter expects a folder to be added before any of its items, so AddFolder comes
            // first.
            objWriter.AddFolder(objFolder);
            List<Mail> objMails = new List<Mail>();
            // For mbox every argument after the destination is an EML path; for mbox-fields
            // arguments 2 to 5 are sender, To, subject and body, and any further ones are
            // attachment files.
            if (args[0] == "mbox")
            {
                foreach (string strEml in args.Skip(2))
                    objMails.Add(ReadMail(strEml));
            }
            else
            {
                Mail objMail = new Mail { SenderEmailAddress = args[2], To = args[3], Subject = args[4], Body = args[5], ReceivedDateTime = DateTime.Now };
                // Each attachment file is read whole, and its name without the directory becomes
                // the attachment's file name.
                foreach (string strFile in args.Skip(6))
                    objMail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = Path.GetFileName(strFile), AsArray = File.ReadAllBytes(strFile) });
                objMails.Add(objMail);
            }
            foreach (Mail objMail in objMails)
                objWriter.AddItem(objFolder, new TORTEZA.Writer.CreateParams { objGenericMsgItem = objMail });
            // Release comes after every item has been added; nothing is added to the writer after
            // it.
            objWriter.Release();
            // The printed path is built here from the destination, the folder's path parts and its
            // name plus .mbox, giving out\Mailbox\Export\Export.mbox for the destination out; it
            // is not read back from the writer.
            Console.WriteLine("exported " + iExported + ", failed " + iFailed + " into " + Path.Combine(Path.GetFullPath(args[1]), "Mailbox", "Export", "Export.mbox"));
            // A single failure makes the exit code 1, even when other items were exported.
            return iFailed == 0 ? 0 : 1;
        }
    
        /// <summary>
        /// Builds the Mail that a mail reader hands the writers for an EML file: its path, subject, sender,
        /// To and CC (joined with ';'), received date and attachments. A missing or unreadable EML gives
        /// a Mail with only its path and the file name as subject, for the writer to report.
        /// </summary>
        private static Mail ReadMail(string p_strEmlPath)
        {
            // Path and file-name subject are set before loading, so they remain as the fallback
            // when the load fails; a.eml gives the subject a.
            Mail objMail = new Mail { m_strEMLFilePath = Path.GetFullPath(p_strEmlPath), Subject = Path.GetFileNameWithoutExtension(p_strEmlPath) };
            MimeKit.MimeMessage objMessage;
            try
            {
                objMessage = MimeKit.MimeMessage.Load(p_strEmlPath);
            }
            catch (Exception ex) when (ex is IOException || ex is FormatException)
            {
                return objMail;
            }
            // Only the first From mailbox is used; with no From header the sender name and address
            // stay null.
            MimeKit.MailboxAddress objSender = objMessage.From.Mailboxes.FirstOrDefault();
            objMail.Subject = objMessage.Subject;
            objMail.SenderName = objSender?.Name;
            objMail.SenderEmailAddress = objSender?.Address;
            // Each address is written by MailboxAddress.ToString, so its display name stays with
            // it; an empty list gives an empty string, not null.
            objMail.To = string.Join(";", objMessage.To.Mailboxes.Select(objAddress => objAddress.ToString()));
            objMail.CC = string.Join(";", objMessage.Cc.Mailboxes.Select(objAddress => objAddress.ToString()));
            // The Date header, which carries its own offset, is converted to local time.
            objMail.ReceivedDateTime = objMessage.Date.LocalDateTime;
            // OfType keeps only MIME parts, so messages attached inside the mail are not copied as
            // attachments.
            foreach (MimeKit.MimePart objPart in objMessage.Attachments.OfType<MimeKit.MimePart>())
            {
                MemoryStream objBytes = new MemoryStream();
                // DecodeTo removes the transfer encoding, such as base64, so the attachment holds
                // the plain file bytes.
                objPart.Content.DecodeTo(objBytes);
                objMail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = objPart.FileName, AsArray = objBytes.ToArray() });
            }
            return objMail;
        }

        /// <summary>
        /// Writes one .msg per EML file through the MSG writer and prints each result.
        /// </summary>
        private static int ExportMsg(string[] args)
        {
            int iFailed = 0;
            // The cast to MsgWriter is needed for OnLongPathToExport, which IWriter does not
            // declare; objMode is left unset and so takes its default, Mode.CREATE.
            MSGWriter.MsgWriter objWriter = (MSGWriter.MsgWriter)new MSGWriter.MsgWriterFactory().CreateInstance(new CreateWriterParams { p_strPath = Path.Combine(Path.GetFullPath(args[1]), "export.msg") });
            objWriter.OnExportSuccess += objInfo => Console.WriteLine("exported: " + objInfo.Subject);
            // Only failures are counted; successes are just printed.
            objWriter.OnExportFailure += objInfo => { iFailed++; Console.WriteLine("failed: " + objInfo.Subject); };
            objWriter.OnLongPathToExport += objFileInfo => Console.WriteLine("written as " + objFileInfo.ChangedFileName + " instead of " + objFileInfo.OriginalFileName);
            // Unlike the MBOX example, the folder path is empty here.
            Folder objFolder = new Folder { m_strFolderName = "Export", m_folderPath = string.Empty, m_objFolderID = new FolderID("R1", "M1", "Export") };
            objWriter.AddFolder(objFolder);
            foreach (string strEml in args.Skip(2))
            {
                // Each EML is read just before it is added; a file that cannot be loaded still
                // reaches the writer as a bare Mail, which the writer reports.
                objWriter.AddItem(objFolder, new TORTEZA.Writer.CreateParams { objGenericMsgItem = ReadMail(strEml) });
            }
            objWriter.Release();
            return iFailed == 0 ? 0 : 1;
        }
    }
}
