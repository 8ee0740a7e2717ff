/*
 * These checks run the writer from MboxWriterFactory the way an export does: AddFolder, then
 * AddItem or AddFolderItems, then Release, after which the files are read. The success and failure
 * events record subjects in order, so the lists show which mails went through. The export path
 * names a file under the destination, but each folder's mails go under that destination, in the
 * folder's backslash path, into a file named after the folder plus ".mbox". Create and append
 * modes, the thunderbird layout, mails built from fields and failing mails are all covered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TORTEZA.MboxWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Export.Tests
{
    public class MboxWriterTests
    {
        /// <summary>
        /// A new instance per test gives each test its own destination and empty result lists.
        /// </summary>
        private readonly string m_dest = TestPaths.NewTempFolder();
        private readonly List<string> m_exported = new List<string>();
        private readonly List<string> m_failed = new List<string>();

        private IWriter NewWriter(Mode mode = Mode.CREATE, bool thunderbird = false)
        {
            IWriter writer = new MboxWriterFactory().CreateInstance(new CreateWriterParams
            {
                p_strPath = Path.Combine(m_dest, "export.mbox"), objMode = mode, UseMboxWriterForThunderbird = thunderbird
            });
            writer.OnExportSuccess += info => m_exported.Add(info.Subject);
            writer.OnExportFailure += info => m_failed.Add(info.Subject);
            return writer;
        }

        private static Folder Inbox()
        {
            // This folder path becomes nested folders Mailbox/Archive, and its mails go into
            // Inbox.mbox there.
            return new Folder { m_strFolderName = "Inbox", m_folderPath = "Mailbox\\Archive", m_objFolderID = new FolderID("R1", "M1", "F1") };
        }

        private void Export(IWriter writer, params Mail[] mails)
        {
            Folder folder = Inbox();
            writer.AddFolder(folder);
            foreach (Mail mail in mails)
                writer.AddItem(folder, new CreateParams { objGenericMsgItem = mail });
            writer.Release();
        }

        private Mail EmlMail(string subject)
        {
            string path = Path.Combine(m_dest, subject + ".eml");
            File.WriteAllText(path, TestPaths.SampleEml.Replace("Quarterly figures", subject));
            var mail = new Mail { m_strEMLFilePath = path, Subject = subject };
            // Each mail carries its own attachment besides the one inside its EML file.
            mail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = subject + ".csv", AsArray = Encoding.ASCII.GetBytes("1,2") });
            return mail;
        }

        private string MboxText(string name = "Inbox.mbox")
        {
            return File.ReadAllText(Path.Combine(m_dest, "Mailbox", "Archive", name));
        }

        [Fact]
        public void MailsWithEmlFilesBecomeOneMboxFile()
        {
            Export(NewWriter(), EmlMail("First"), EmlMail("Second"));
            string mbox = MboxText();
            Assert.StartsWith("From ann@example.com ", mbox);
            // Splitting on a CRLF followed by the separator gives two pieces, one per message,
            // since the first message starts the file without a CRLF before it.
            Assert.Equal(2, mbox.Split(new[] { "\r\nFrom ann@example.com " }, StringSplitOptions.None).Length);
            Assert.Contains("Subject: First", mbox);
            Assert.Contains("Subject: Second", mbox);
            Assert.Contains("filename=First.csv", mbox);
            Assert.Contains("filename=Second.csv", mbox);
            // The Mail item's attachments replace the EML's own, so figures.txt is gone.
            Assert.DoesNotContain("figures.txt", mbox);
            // The body line that starts with "From " is written with a leading space, so it cannot
            // be taken for a separator.
            Assert.Contains("\n From here on all is fine.", mbox);
            Assert.Equal(new[] { "First", "Second" }, m_exported);
        }

        [Fact]
        public void MailFromFieldsCarriesAttachmentAndInlineImage()
        {
            // With no EML path, the message is built from these fields.
            var mail = new Mail
            {
                SenderEmailAddress = "ann@example.com", To = "bob@example.com; carl@example.com", CC = "dora@example.com",
                Subject = "Plan", HTMLBody = "<p>See</p><img src=\"logo.png\">", ReceivedDateTime = new DateTime(2024, 5, 6, 7, 8, 9)
            };
            mail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "plan.txt", AsArray = Encoding.ASCII.GetBytes("plan") });
            // A hidden attachment whose name the HTML uses as an img source becomes a related
            // part, and the source is rewritten to "cid:" plus its content id.
            mail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "logo.png", AsArray = File.ReadAllBytes(Path.Combine(TestPaths.DataFolder, "exif.jpg")), Hidden = true });
            Export(NewWriter(), mail);

            // The separator line is the sender, then the weekday, month, unpadded day, time and
            // year.
            Assert.StartsWith("From ann@example.com Mon May 6 07:08:09 2024\r\n", MboxText());
            // Everything after the separator line is parsed as MIME.
            var message = MimeKit.MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(MboxText().Substring(MboxText().IndexOf("\r\n") + 2))));
            Assert.Equal("Plan", message.Subject);
            Assert.Equal(2, message.To.Count);
            Assert.Equal("dora@example.com", message.Cc.ToString());
            Assert.Contains(message.Attachments, a => a.ContentDisposition.FileName == "plan.txt");
            var related = Assert.Single(message.BodyParts, p => !p.IsAttachment && p.ContentId != null);
            Assert.Contains("cid:" + related.ContentId, message.HtmlBody);
            Assert.Equal(new[] { "Plan" }, m_exported);
        }

        [Fact]
        public void ThunderbirdAppendAndUnreadableEmlBranches()
        {
            Export(NewWriter(thunderbird: true), EmlMail("Bird"));
            // In the thunderbird layout the mail lands in a file named Inbox, without an
            // extension, directly under Mailbox; Archive is not used.
            Assert.Contains("Subject: Bird", File.ReadAllText(Path.Combine(m_dest, "Mailbox", "Inbox")));

            Directory.CreateDirectory(Path.Combine(m_dest, "Mailbox", "Archive"));
            File.WriteAllText(Path.Combine(m_dest, "Mailbox", "Archive", "Inbox.mbox"), "EARLIER\r\n");
            // Append mode keeps the existing text. The mail whose EML file is missing is reported
            // failed, and the next mail is still written.
            Export(NewWriter(Mode.APPEND), EmlMail("Later"), new Mail { m_strEMLFilePath = Path.Combine(m_dest, "missing.eml"), Subject = "Lost" });
            Assert.StartsWith("EARLIER\r\nFrom ", MboxText());
            Assert.Contains("Subject: Later", MboxText());
            // Both writers report into the same lists, so results add up across the whole test.
            Assert.Equal(new[] { "Bird", "Later" }, m_exported);
            Assert.Equal(new[] { "Lost" }, m_failed);
        }

        [Fact]
        public void EachMailReachesItsFolderMboxOrIsReportedFailed()
        {
            Directory.CreateDirectory(Path.Combine(m_dest, "Mailbox", "Archive"));
            File.WriteAllText(Path.Combine(m_dest, "Mailbox", "Archive", "Inbox.mbox"), "EARLIER\r\n");
            File.WriteAllText(Path.Combine(m_dest, "Mailbox", "Archive", "Sent.mbox"), "SENT\r\n");
            var sent = new Folder { m_strFolderName = "Sent", m_folderPath = "Mailbox\\Archive", m_objFolderID = new FolderID("R1", "M1", "F2") };
            IWriter writer = NewWriter(Mode.APPEND);
            writer.AddFolder(sent);
            // Inbox was never added to this writer, yet its mails still reach Inbox.mbox. Each
            // mail goes to the folder passed with it, not to the last folder added.
            writer.AddItem(Inbox(), new CreateParams { objGenericMsgItem = EmlMail("Direct") });
            writer.AddFolder(sent);
            writer.AddFolderItems(Inbox(), new[] { new CreateParams { objGenericMsgItem = EmlMail("Filed") } });
            writer.Release();
            Assert.Contains("Subject: Direct", MboxText());
            Assert.Contains("Subject: Filed", MboxText());
            // Adding Sent twice in append mode leaves its file unchanged.
            Assert.Equal("SENT\r\n", MboxText("Sent.mbox"));
            Assert.False(File.Exists(Path.Combine(m_dest, "Inbox.mbox")));

            // A file named Blocked stops the Blocked folder from being created. The mail is
            // reported failed and Release still returns.
            File.WriteAllText(Path.Combine(m_dest, "Blocked"), "a file where the folder should be");
            var blocked = new Folder { m_strFolderName = "Inbox", m_folderPath = "Blocked\\Archive", m_objFolderID = new FolderID("R1", "M1", "F3") };
            writer = NewWriter();
            writer.AddFolder(blocked);
            writer.AddItem(blocked, new CreateParams { objGenericMsgItem = EmlMail("Unwritten") });
            writer.Release();
            Assert.Equal(new[] { "Direct", "Filed" }, m_exported);
            Assert.Equal(new[] { "Unwritten" }, m_failed);
        }
    }
}
