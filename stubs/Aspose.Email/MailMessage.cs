// STAND-IN for Aspose.Email (a paid library that is not used here). Only the members that the
// MSG writer calls exist. MimeKit loads the EML; MapiMessage writes the .msg through MsgKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email
{
    public enum MailPriority { Low, Normal, High }

    public enum MailSensitivity { Normal = 0, Personal = 1, Private = 2, CompanyConfidential = 3 }

    public class EmlLoadOptions { }

    public class SaveOptions
    {
        public static readonly SaveOptions DefaultMsgUnicode = new SaveOptions();
    }

    /// <summary>
    /// An address with an optional display name. The bool constructor keeps any text, even one
    /// that is not a valid address.
    /// </summary>
    public class MailAddress
    {
        public MailAddress(string p_strAddress) : this(p_strAddress, false) { }

        public MailAddress(string p_strAddress, bool p_bIgnoreSyntaxErrors)
        {
            MailboxAddress objParsed;
            if (MailboxAddress.TryParse(p_strAddress, out objParsed))
            {
                Address = objParsed.Address;
                DisplayName = objParsed.Name ?? string.Empty;
            }
            else if (p_bIgnoreSyntaxErrors)
            {
                Address = p_strAddress.Trim();
                DisplayName = string.Empty;
            }
            else
            {
                throw new FormatException("Not a mail address: " + p_strAddress);
            }
        }

        public MailAddress(string p_strAddress, string p_strDisplayName)
        {
            Address = p_strAddress;
            DisplayName = p_strDisplayName ?? string.Empty;
        }

        public string Address { get; private set; }
        public string DisplayName { get; private set; }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        /// <summary>
        /// Adds the addresses of a list separated by commas or semicolons; blank text adds none.
        /// </summary>
        public void Add(string p_strAddresses)
        {
            foreach (string strAddress in p_strAddresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (strAddress.Trim().Length > 0)
                    Add(new MailAddress(strAddress, true));
        }
    }

    public class ContentType
    {
        public string Name { get; internal set; }
    }

    /// <summary>
    /// A part that the HTML body shows, found by its content id.
    /// </summary>
    public class LinkedResource
    {
        internal MimePart Part;
        public ContentType ContentType { get; internal set; }
        public string ContentId { get; set; }
    }

    public class MailMessage : IDisposable
    {
        public MailAddressCollection To { get; } = new MailAddressCollection();
        public MailAddressCollection CC { get; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; } = new MailAddressCollection();
        public MailAddressCollection ReplyToList { get; } = new MailAddressCollection();
        public MailAddress From { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public bool IsBodyHtml { get; set; }
        public MailPriority Priority { get; set; } = MailPriority.Normal;
        public MailSensitivity Sensitivity { get; set; } = MailSensitivity.Normal;
        public List<LinkedResource> LinkedResources { get; } = new List<LinkedResource>();
        /// <summary>The Date header of the mail.</summary>
        internal DateTimeOffset Date;
        /// <summary>The attachments, each a file name and its content.</summary>
        internal readonly List<KeyValuePair<string, byte[]>> Attachments = new List<KeyValuePair<string, byte[]>>();

        /// <summary>
        /// EmlLoadOptions is ignored in this stub and MimeKit parses the file the same way whatever
        /// it holds, whereas Aspose.Email applies the load options it is given.
        /// </summary>
        public static MailMessage Load(string p_strEmlPath, EmlLoadOptions p_objOptions)
        {
            MailMessage objMail = new MailMessage();
            using (MimeMessage objMime = MimeMessage.Load(p_strEmlPath))
            {
                Fill(objMail.To, objMime.To);
                Fill(objMail.CC, objMime.Cc);
                Fill(objMail.Bcc, objMime.Bcc);
                Fill(objMail.ReplyToList, objMime.ReplyTo);
                MailboxAddress objFrom = objMime.From.Mailboxes.FirstOrDefault();
                if (objFrom != null)
                    objMail.From = new MailAddress(objFrom.Address, objFrom.Name);
                objMail.Subject = objMime.Subject;
                objMail.Body = objMime.TextBody;
                objMail.HtmlBody = objMime.HtmlBody;
                objMail.IsBodyHtml = objMime.HtmlBody != null;
                objMail.Date = objMime.Date;
                objMail.Priority = objMime.Importance == MessageImportance.High ? MailPriority.High : objMime.Importance == MessageImportance.Low ? MailPriority.Low : MailPriority.Normal;
                foreach (MimeEntity objEntity in objMime.BodyParts.Concat(objMime.Attachments).Distinct())
                {
                    MimePart objPart = objEntity as MimePart;
                    if (objPart != null && !objPart.IsAttachment && objPart.ContentId != null)
                        objMail.LinkedResources.Add(new LinkedResource { Part = objPart, ContentId = objPart.ContentId, ContentType = new ContentType { Name = objPart.ContentType.Name ?? objPart.FileName } });
                    else if (objEntity.IsAttachment || objEntity is MessagePart)
                        objMail.Attachments.Add(new KeyValuePair<string, byte[]>(FileNameOf(objEntity), ContentOf(objEntity)));
                }
            }
            return objMail;
        }

        private static void Fill(MailAddressCollection p_objTarget, InternetAddressList p_objSource)
        {
            foreach (MailboxAddress objAddress in p_objSource.Mailboxes)
                p_objTarget.Add(new MailAddress(objAddress.Address, objAddress.Name));
        }

        private static string FileNameOf(MimeEntity p_objEntity)
        {
            MessagePart objMessage = p_objEntity as MessagePart;
            if (objMessage != null)
                return (p_objEntity.ContentDisposition?.FileName ?? objMessage.Message?.Subject ?? "message") + (p_objEntity.ContentDisposition?.FileName == null ? ".eml" : string.Empty);
            return ((MimePart)p_objEntity).FileName ?? "attachment";
        }

        internal static byte[] ContentOf(MimeEntity p_objEntity)
        {
            using (MemoryStream objBytes = new MemoryStream())
            {
                MessagePart objMessage = p_objEntity as MessagePart;
                if (objMessage != null)
                    objMessage.Message.WriteTo(objBytes);
                else
                    ((MimePart)p_objEntity).Content.DecodeTo(objBytes);
                return objBytes.ToArray();
            }
        }

        /// <summary>
        /// Saves the mail as it stands as a .msg file.
        /// </summary>
        public void Save(string p_strPath, SaveOptions p_objOptions)
        {
            // Both options are ignored in this stub, and MsgKit decides the file's format;
            // Aspose.Email uses DefaultMsgUnicode to save a Unicode .msg.
            using (Mapi.MapiMessage objMsg = Mapi.MapiMessage.FromMailMessage(this, Mapi.MapiConversionOptions.ASCIIFormat))
                objMsg.Save(p_strPath, p_objOptions);
        }

        public void Dispose()
        {
        }
    }
}
