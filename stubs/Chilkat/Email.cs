// STAND-IN for Chilkat.Email of the Chilkat e-mail library, which is not available here. Only
// the members the MBOX writer calls exist; MimeKit parses and writes the MIME.
using System;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.Utils;

namespace Chilkat
{
    public class Email : IDisposable
    {
        private MimeMessage m_objMessage = new MimeMessage();
        private BodyBuilder m_objBody = new BodyBuilder();

        /// <summary>
        /// Set only by a failed LoadEml and never cleared, whereas Chilkat's LastErrorText
        /// describes whichever method ran last.
        /// </summary>
        public string LastErrorText { get; private set; } = string.Empty;

        public string Subject
        {
            get { return m_objMessage.Subject; }
            set { m_objMessage.Subject = value; }
        }

        /// <summary>
        /// The sender's address alone.
        /// </summary>
        public string FromAddress
        {
            get { MailboxAddress objFrom = m_objMessage.From.Mailboxes.FirstOrDefault(); return objFrom == null ? string.Empty : objFrom.Address; }
            set { m_objMessage.From.Clear(); m_objMessage.From.Add(new MailboxAddress(string.Empty, value)); }
        }

        /// <summary>
        /// The plain-text body.
        /// </summary>
        public string Body
        {
            get { return m_objBody.TextBody ?? string.Empty; }
            set { m_objBody.TextBody = value; }
        }

        /// <summary>
        /// The Date header in local time.
        /// </summary>
        public DateTime LocalDate
        {
            get { return m_objMessage.Date.LocalDateTime; }
            set { m_objMessage.Date = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Local)); }
        }

        /// <summary>
        /// The Date header, given in UTC.
        /// </summary>
        public DateTime EmailDate
        {
            // EmailDate has only a setter here, whereas Chilkat's EmailDate can also be read.
            set { m_objMessage.Date = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Utc)); }
        }

        public bool LoadEml(string p_strPath)
        {
            try
            {
                MimeMessage objMessage = MimeMessage.Load(p_strPath);
                BodyBuilder objBody = new BodyBuilder { TextBody = objMessage.TextBody, HtmlBody = objMessage.HtmlBody };
                foreach (MimeEntity objAttachment in objMessage.Attachments)
                    objBody.Attachments.Add(objAttachment);
                foreach (MimeEntity objPart in objMessage.BodyParts)
                    if (!objPart.IsAttachment && !string.IsNullOrEmpty(objPart.ContentId))
                        objBody.LinkedResources.Add(objPart);
                m_objMessage = objMessage;
                m_objBody = objBody;
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public void AddMultipleTo(string p_strAddresses) { AddAddresses(m_objMessage.To, p_strAddresses); }
        public void AddMultipleCC(string p_strAddresses) { AddAddresses(m_objMessage.Cc, p_strAddresses); }
        public void AddMultipleBcc(string p_strAddresses) { AddAddresses(m_objMessage.Bcc, p_strAddresses); }

        /// <summary>
        /// Adds addresses separated by commas or semicolons.
        /// </summary>
        private static void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
        {
            foreach (string strAddress in p_strAddresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                InternetAddress objAddress;
                if (InternetAddress.TryParse(strAddress.Trim(), out objAddress))
                    p_objList.Add(objAddress);
            }
        }

        public void DropAttachments() { m_objBody.Attachments.Clear(); }

        public bool AddFileAttachment(string p_strPath)
        {
            m_objBody.Attachments.Add(p_strPath);
            return true;
        }

        /// <summary>
        /// Adds a file that the HTML body shows, and returns its content id.
        /// </summary>
        public string AddRelatedFile(string p_strPath)
        {
            MimeEntity objRelated = m_objBody.LinkedResources.Add(p_strPath);
            objRelated.ContentId = MimeUtils.GenerateMessageId();
            return objRelated.ContentId;
        }

        public bool HasHtmlBody() { return !string.IsNullOrEmpty(m_objBody.HtmlBody); }
        public string GetHtmlBody() { return m_objBody.HtmlBody; }
        public void SetHtmlBody(string p_strHtml) { m_objBody.HtmlBody = p_strHtml; }

        /// <summary>
        /// The whole message as MIME text with CRLF line ends.
        /// </summary>
        public string GetMime()
        {
            m_objMessage.Body = m_objBody.ToMessageBody();
            using (MemoryStream objStream = new MemoryStream())
            {
                m_objMessage.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Dos }, objStream);
                return Encoding.UTF8.GetString(objStream.ToArray());
            }
        }

        public void Dispose()
        {
            m_objMessage.Dispose();
        }
    }
}
