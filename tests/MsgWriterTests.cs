/*
 * Exercises the MSG writer end to end. Each test builds mails backed by small EML files in a fresh
 * temp folder and pushes them through a writer into one folder. It then inspects the written .msg
 * files, either with MsgReader or directly through OpenMcdf, where the helpers pull single
 * properties out of the compound file's streams. Writer events are collected into three lists that
 * persist across every Export call within one test, so a test that exports twice sees the combined
 * results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MSGWriter;
using OpenMcdf;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Export.Tests
{
    public class MsgWriterTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own output folder and
        /// empty event lists.
        /// </summary>
        private readonly string m_dest = TestPaths.NewTempFolder();
        private readonly List<string> m_exported = new List<string>();
        private readonly List<string> m_failed = new List<string>();
        private readonly List<ExportFileInfo> m_moved = new List<ExportFileInfo>();

        /// <summary>
        /// The tests expect the written files under m_dest joined with folderPath, each named after
        /// the mail's subject; an empty folderPath places them directly in m_dest. Release is
        /// called last, after every item has been added.
        /// </summary>
        private void Export(string folderPath, params Mail[] mails)
        {
            var writer = (MsgWriter)new MsgWriterFactory().CreateInstance(new CreateWriterParams { p_strPath = Path.Combine(m_dest, "export.msg") });
            writer.OnExportSuccess += info => m_exported.Add(info.Subject);
            writer.OnExportFailure += info => m_failed.Add(info.Subject);
            writer.OnLongPathToExport += info => m_moved.Add(info);
            var folder = new Folder { m_strFolderName = "Inbox", m_folderPath = folderPath, m_objFolderID = new FolderID("R1", "M1", "F1") };
            writer.AddFolder(folder);
            foreach (Mail mail in mails)
                writer.AddItem(folder, new CreateParams { objGenericMsgItem = mail });
            writer.Release();
        }

        private Mail EmlMail(string subject)
        {
            // The N format gives 32 hex digits without dashes, so each mail gets its own EML file
            // even when subjects repeat.
            string eml = Path.Combine(m_dest, Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(eml, "From: someone@example.com\r\nTo: x@example.com\r\nMIME-Version: 1.0\r\nContent-Type: text/plain\r\n\r\nold body\r\n");
            return new Mail { m_strEMLFilePath = eml, Subject = subject };
        }

        /// <summary>The 8-byte value of a fixed-size top-level property, or null.</summary>
        private static long? FixedProperty(string msg, uint tag)
        {
            using (var root = RootStorage.OpenRead(msg))
            using (var stream = root.OpenStream("__properties_version1.0"))
            {
                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                // In the MSG format, a top-level property stream starts with a 32-byte header
                // followed by 16-byte entries: a 4-byte tag, 4 bytes of flags, then the 8-byte
                // value at offset 8. The first entry whose tag matches wins.
                for (int i = 32; i + 16 <= data.Length; i += 16)
                    if (BitConverter.ToUInt32(data, i) == tag) return BitConverter.ToInt64(data, i + 8);
                return null;
            }
        }

        /// <summary>
        /// Reads a variable-length property from its own stream, e.g. tag 3A0B001F opens
        /// __substg1.0_3A0B001F. The text is UTF-16 little-endian, and trailing null characters are
        /// dropped.
        /// </summary>
        private static string StringProperty(string msg, string tag)
        {
            using (var root = RootStorage.OpenRead(msg))
            using (var stream = root.OpenStream("__substg1.0_" + tag))
            {
                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                return Encoding.Unicode.GetString(data).TrimEnd('\0');
            }
        }

        [Fact]
        public void MailWithFieldsBecomesMsgCarryingThem()
        {
            var created = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            Mail mail = EmlMail("Budget");
            mail.To = "bob@example.com"; mail.CC = "carl@example.com"; mail.BCC = "dora@example.com";
            mail.SenderName = "Ann"; mail.SenderEmailAddress = "ann@example.com"; mail.HTMLBody = "<p>Numbers</p>";
            mail.Importance = OlImportance.olImportanceHigh; mail.Sensitivity = OlSensitivity.olPrivate;
            mail.Categories = "A;B"; mail.FlagRequest = "Follow up"; mail.FlagDueBy = new DateTime(2021, 4, 1);
            mail.UnRead = false; mail.CreationTime = created;
            Export("", mail);

            string path = Path.Combine(m_dest, "Budget.msg");
            using (var msg = new MsgReader.Outlook.Storage.Message(path))
            {
                Assert.Equal("Budget", msg.Subject);
                Assert.Equal("ann@example.com", msg.Sender.Email);
                Assert.Equal("Ann", msg.Sender.DisplayName);
                Assert.Contains("bob@example.com", msg.GetEmailRecipients(MsgReader.Outlook.RecipientType.To, false, false));
                Assert.Contains("carl@example.com", msg.GetEmailRecipients(MsgReader.Outlook.RecipientType.Cc, false, false));
                Assert.Contains("dora@example.com", msg.GetEmailRecipients(MsgReader.Outlook.RecipientType.Bcc, false, false));
                Assert.Contains("<p>Numbers</p>", msg.BodyHtml);
                Assert.Equal("High", msg.Importance.ToString());
                Assert.Equal("Follow up", msg.Flag.Request);
            }
            Assert.Equal(2L, FixedProperty(path, 0x00360003));            // PR_SENSITIVITY: private
            // Only the lowest bit is compared, so other message flags set by the writer do not
            // affect the check.
            Assert.Equal(1L, FixedProperty(path, 0x0E070003) & 1);        // PR_MESSAGE_FLAGS: read
            // CreationTime is built with DateTimeKind.Utc, so ToFileTimeUtc applies no local
            // offset and must equal the stored FILETIME exactly.
            Assert.Equal(created.ToFileTimeUtc(), FixedProperty(path, 0x30070040)); // PR_CREATION_TIME
            Assert.Equal("A;B", StringProperty(path, "3A0B001F"));        // keywords
            Assert.Equal(new[] { "Budget" }, m_exported);
        }

        [Fact]
        public void NamesAreMadeUniqueCleanedAndShortened()
        {
            // Of the two mails titled Same, the second gets a (1) suffix, and the colon and
            // question mark in a:b?c each become an underscore.
            Export("Inbox", EmlMail("Same"), EmlMail("Same"), EmlMail("a:b?c"));
            Assert.True(File.Exists(Path.Combine(m_dest, "Inbox", "Same.msg")));
            Assert.True(File.Exists(Path.Combine(m_dest, "Inbox", "Same(1).msg")));
            Assert.True(File.Exists(Path.Combine(m_dest, "Inbox", "a_b_c.msg")));

            // Four 60-character folder names joined by three separators make 243 characters before
            // m_dest and the file name are added. That pushes the full path to at least 260, so
            // the writer puts the file in LongPathMailsFolder and reports it through
            // OnLongPathToExport.
            string deep = string.Join("\\", new[] { new string('d', 60), new string('e', 60), new string('f', 60), new string('g', 60) });
            Export(deep, EmlMail("Far"));
            // m_moved also holds the results from the first Export call above, so Single confirms
            // that none of those short paths were diverted.
            var moved = Assert.Single(m_moved);
            Assert.EndsWith("Far.msg", moved.OriginalFileName);
            Assert.True(moved.OriginalFileName.Length >= 260);
            Assert.True(File.Exists(Path.Combine(m_dest, "LongPathMailsFolder", "Far.msg")));
            Assert.Equal(moved.ChangedFileName.Replace('\\', '/'), Path.Combine(m_dest, "LongPathMailsFolder", "Far.msg"));
        }

        [Fact]
        public void MissingEmlRaisesFailure()
        {
            // The EML path points at a file that is never created; the failure event carries the
            // subject, and no success event fires.
            Export("", new Mail { m_strEMLFilePath = Path.Combine(m_dest, "gone.eml"), Subject = "Gone" });
            Assert.Equal(new[] { "Gone" }, m_failed);
            Assert.Empty(m_exported);
        }
    }
}
