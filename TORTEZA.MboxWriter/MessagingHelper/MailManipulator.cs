/*
 * Turns a Mail into a MimeKit MimeMessage and writes it out as an EML file. convertEmailItemToEml
 * creates the target folder, builds the message with ToMimeMessage, and logs any exception instead
 * of throwing it. ToMimeMessage copies the header fields and splits the address strings through
 * AddAddresses. It sorts attachments into inline resources, ordinary files or nested messages,
 * calling itself for each embedded Mail.
 */
using System;
using System.IO;
using Logger;
using MimeKit;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Converts mail items into other forms.
    /// </summary>
    public class MailManipulator
    {
        private const string CLASS_NAME = "MailManipulator";
        private readonly ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);

        /// <summary>
        /// Writes the mail (headers, bodies, attachments, inline images and embedded mails) as an
        /// EML file, creating its folder when missing. Returns false when writing fails.
        /// </summary>
        public bool convertEmailItemToEml(ref Mail p_objMail, string p_strEmlFileFullPath, string p_strFolder)
        {
            try
            {
                if (!Directory.Exists(p_strFolder))
                    Directory.CreateDirectory(p_strFolder);
                // Any failure from here on, including a bad path or a write error, is logged and
                // reported as false.
                using (MimeMessage objMessage = ToMimeMessage(p_objMail))
                {
                    objMessage.WriteTo(p_strEmlFileFullPath);
                }
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "convertEmailItemToEml", ex);
                return false;
            }
        }

        private static MimeMessage ToMimeMessage(Mail p_objMail)
        {
            MimeMessage objMessage = new MimeMessage();
            // A null sender name or address becomes empty so that the mailbox can still be built.
            objMessage.From.Add(new MailboxAddress(p_objMail.SenderName ?? string.Empty, p_objMail.SenderEmailAddress ?? string.Empty));
            AddAddresses(objMessage.To, p_objMail.To);
            AddAddresses(objMessage.Cc, p_objMail.CC);
            AddAddresses(objMessage.Bcc, p_objMail.BCC);
            objMessage.Subject = p_objMail.Subject ?? string.Empty;
            // DateTime.MinValue marks an unset receive time; in that case the message keeps the
            // Date the new MimeMessage already carries.
            if (p_objMail.ReceivedDateTime != DateTime.MinValue)
                objMessage.Date = p_objMail.ReceivedDateTime;

            BodyBuilder objBody = new BodyBuilder { TextBody = p_objMail.Body, HtmlBody = p_objMail.HTMLBody };
            if (p_objMail.Attachments != null)
            {
                foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in p_objMail.Attachments)
                {
                    // Bytes decide the branch first. Hidden items with bytes become linked
                    // resources whose ContentId lets the HTML body refer to them, and other items
                    // with bytes become ordinary attachments. Only items without bytes are checked
                    // for an embedded Mail, and anything else is dropped.
                    if (objAttachment.AsArray != null && objAttachment.Hidden)
                    {
                        MimeEntity objRelated = objBody.LinkedResources.Add(objAttachment.FileName, objAttachment.AsArray);
                        objRelated.ContentId = objAttachment.ContentID;
                    }
                    else if (objAttachment.AsArray != null)
                    {
                        objBody.Attachments.Add(objAttachment.FileName, objAttachment.AsArray);
                    }
                    else if (objAttachment.IsEmbeded && objAttachment.EmbeddedMessage is Mail)
                    {
                        objBody.Attachments.Add(new MessagePart { Message = ToMimeMessage((Mail)objAttachment.EmbeddedMessage) });
                    }
                }
            }
            objMessage.Body = objBody.ToMessageBody();
            return objMessage;
        }

        private static void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
        {
            if (string.IsNullOrEmpty(p_strAddresses))
                return;
            foreach (string strAddress in p_strAddresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                InternetAddress objAddress;
                if (InternetAddress.TryParse(strAddress.Trim(), out objAddress))
                    p_objList.Add(objAddress);
            }
        }
    }
}
