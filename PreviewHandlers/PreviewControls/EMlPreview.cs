/*
 * Shows a mail read by MimeKit from an .eml file or taken from a Mail object. Both paths reduce
 * the mail to strings and pass them to ShowMail. ShowMail stores them in the public properties,
 * writes a six-line header label, and shows the body in either a read-only text box or a
 * WebBrowser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using PreviewHandlers.Interfaces;
using TORTEZA.SysMessagingItems;

namespace PreviewHandlers.PreviewControls
{
    /// <summary>
    /// Shows a mail, from an .eml file or a Mail object: its header fields, the names of its
    /// attachments and its body, plain text as text and HTML in a web browser.
    /// </summary>
    public class EMlPreview : UserControl, IPreviewControl
    {
        private Label lblHeader;
        private TextBox txtBody;
        private WebBrowser webBody;

        public EMlPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file shown, or null for a Mail object.
        /// </summary>
        public string FilePath { get; private set; }

        public string From { get; private set; }
        public string To { get; private set; }
        public string Cc { get; private set; }
        public string Subject { get; private set; }
        public string Date { get; private set; }
        public List<string> AttachmentNames { get; private set; } = new List<string>();
        /// <summary>
        /// The body shown: the HTML body when the mail has one, else the text body.
        /// </summary>
        public string Body { get; private set; }

        /// <summary>
        /// Load errors are not caught and reach the caller; FilePath is set only after the mail has
        /// been shown.
        /// </summary>
        public void ShowFile(string p_strFilePath)
        {
            MimeMessage objMessage = MimeMessage.Load(p_strFilePath);
            // Each address list becomes one string, and the date is converted to local time. An
            // attachment's name comes from its Content-Disposition, else from its Content-Type.
            ShowMail(objMessage.From.ToString(), objMessage.To.ToString(), objMessage.Cc.ToString(), objMessage.Subject,
                objMessage.Date.LocalDateTime.ToString(), objMessage.Attachments.Select(a => a.ContentDisposition?.FileName ?? a.ContentType.Name),
                objMessage.TextBody, objMessage.HtmlBody);
            FilePath = p_strFilePath;
        }

        /// <summary>
        /// Shows the Mail object that the parameters hold.
        /// </summary>
        public void ShowObject(PreviewParam p_objPreviewParam)
        {
            // The cast throws when the object is not a Mail.
            Mail objMail = (Mail)p_objPreviewParam.m_Preview_object;
            // With a sender name the line reads Name <address>; without one, it is just the
            // address.
            string strFrom = string.IsNullOrEmpty(objMail.SenderName) ? objMail.SenderEmailAddress : objMail.SenderName + " <" + objMail.SenderEmailAddress + ">";
            // A null Attachments list gives no names.
            IEnumerable<string> objNames = objMail.Attachments == null ? new string[0] : objMail.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>().Select(a => a.FileName);
            ShowMail(strFrom, objMail.To, objMail.CC, objMail.Subject, objMail.ReceivedDateTime.ToString(), objNames, objMail.Body, objMail.HTMLBody);
        }

        private void ShowMail(string p_strFrom, string p_strTo, string p_strCc, string p_strSubject, string p_strDate, IEnumerable<string> p_objAttachmentNames, string p_strText, string p_strHtml)
        {
            From = p_strFrom;
            To = p_strTo;
            Cc = p_strCc;
            Subject = p_strSubject;
            Date = p_strDate;
            // Empty or null names are dropped: a.pdf, null and an empty name leave only a.pdf.
            AttachmentNames = p_objAttachmentNames.Where(n => !string.IsNullOrEmpty(n)).ToList();
            lblHeader.Text = "From: " + From + Environment.NewLine + "To: " + To + Environment.NewLine + "Cc: " + Cc + Environment.NewLine +
                "Subject: " + Subject + Environment.NewLine + "Date: " + Date + Environment.NewLine + "Attachments: " + string.Join("; ", AttachmentNames);

            // A non-empty HTML body wins even when a text body also exists.
            bool bIsHtml = !string.IsNullOrEmpty(p_strHtml);
            Body = bIsHtml ? p_strHtml : p_strText;
            // Both body controls fill the same space, so only one of them is visible at a time.
            txtBody.Visible = !bIsHtml;
            webBody.Visible = bIsHtml;
            if (bIsHtml)
                webBody.DocumentText = p_strHtml;
            else
                txtBody.Text = p_strText;
        }

        /// <summary>
        /// The header label is added last, so it docks to the top first and the body controls fill
        /// the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new Label();
            this.txtBody = new TextBox();
            this.webBody = new WebBrowser();
            this.SuspendLayout();
            this.lblHeader.AutoSize = true;
            this.lblHeader.Dock = DockStyle.Top;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new Padding(4);
            this.txtBody.Dock = DockStyle.Fill;
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ReadOnly = true;
            this.txtBody.ScrollBars = ScrollBars.Both;
            this.webBody.Dock = DockStyle.Fill;
            this.webBody.Name = "webBody";
            this.webBody.Visible = false;
            this.Controls.Add(this.webBody);
            this.Controls.Add(this.txtBody);
            this.Controls.Add(this.lblHeader);
            this.Name = "EMlPreview";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
