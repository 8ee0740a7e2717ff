/*
 * Each attachment preview check shows the dialog, pumps messages so its Shown handler runs, and
 * then inspects what that handler put into the dialog's "pnlBack" panel. A PDF gets a
 * SysPDFPreview that holds a PdfPreview. Pictures, text and mail files get one viewer inside
 * MainPreviewControl's "pnlPreview" panel. Unsupported files, or missing bytes, leave the panel
 * empty with a background picture. The object constructor previews a Mail item and puts its name
 * in the title, and RemoveInvalidCharsFromFileName is checked on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailControl;
using MailExaminer.UserControls;
using PreviewHandlers;
using PreviewHandlers.PreviewControls;
using SelriVel.UI.MailPreview.Forms;
using TORTEZA.SysMessagingItems;
using Xunit;
using PreviewIn = SelriVel.UI.MailPreview.MailControl.PreviewAttachmentInControl;

namespace Export.Tests
{
    public class AttachmentPreviewTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own fresh temp folder.
        /// </summary>
        private readonly string m_folder = TestPaths.NewTempFolder();

        /// <summary>Shows the dialog as a mail view does, runs its Shown handler and returns its panel.</summary>
        private static Control ShowDialog(AttachmentPreview dialog)
        {
            // The flag is static and shared by every dialog, so it is cleared first. The assert
            // after DoEvents then shows that this dialog's Shown handler set it, not one from an
            // earlier test.
            MessageClass.obj_isCopyDone = false;
            dialog.Show();
            // Show only queues the Shown event; DoEvents runs it before the panel is read.
            Application.DoEvents();
            Assert.True(MessageClass.obj_isCopyDone);
            return dialog.Controls["pnlBack"];
        }

        private static Control PreviewShown(Control panel)
        {
            var main = panel.Controls.OfType<MainPreviewControl>().Single();
            Assert.True(main.Visible);
            // Single fails when the preview panel holds no control or more than one, so every
            // caller also checks that exactly one viewer was placed.
            return main.Controls["pnlPreview"].Controls.Cast<Control>().Single();
        }

        private static AttachmentPreview ForFile(string path)
        {
            // The bytes are read here, so a missing data file fails before the dialog exists.
            return new AttachmentPreview(Path.GetFileName(path), path, PreviewIn.ActivexControl, File.ReadAllBytes(path));
        }

        [Fact]
        public void PdfAttachmentShowsItsPagesInSysPdfPreview()
        {
            using (var dialog = ForFile(Path.Combine(TestPaths.DataFolder, "sample.pdf")))
            {
                var pdf = ShowDialog(dialog).Controls.OfType<SysPDFPreview>().Single().Controls.OfType<PdfPreview>().Single();
                // The sample PDF has two pages, and the viewer's file sits under the preview
                // folder path rather than in the data folder.
                Assert.Equal(2, pdf.PageImages.Count);
                Assert.StartsWith(SelriVel.UI.MailPreview.MailControl.m_strPreViewFolderPath, pdf.FilePath);
            }
        }

        [Fact]
        public void PictureTextAndMailAreShownByThePreviewControl()
        {
            using (var dialog = ForFile(Path.Combine(TestPaths.DataFolder, "exif.jpg")))
                Assert.NotNull(((ImagePreview)PreviewShown(ShowDialog(dialog))).PreviewImage);

            string text = Path.Combine(m_folder, "notes.txt");
            File.WriteAllText(text, "notes");
            using (var dialog = ForFile(text))
                Assert.Equal(text, ((HTMLPreview)PreviewShown(ShowDialog(dialog))).FilePath);

            string eml = Path.Combine(m_folder, "mail.eml");
            File.WriteAllText(eml, TestPaths.SampleEml);
            using (var dialog = ForFile(eml))
                Assert.Equal("Quarterly figures", ((EMlPreview)PreviewShown(ShowDialog(dialog))).Subject);
        }

        [Fact]
        public void UnsupportedExtensionOrNoBytesShowTheNoPreviewPicture()
        {
            string odd = Path.Combine(m_folder, "data.xyz");
            File.WriteAllText(odd, "x");
            using (var dialog = ForFile(odd))
            {
                Control panel = ShowDialog(dialog);
                Assert.NotNull(panel.BackgroundImage);
                Assert.Empty(panel.Controls);
            }
            // A name with a supported extension still shows the no-preview picture when the bytes
            // are null.
            using (var dialog = new AttachmentPreview("a.pdf", odd, PreviewIn.ActivexControl, null))
            {
                Assert.NotNull(ShowDialog(dialog).BackgroundImage);
            }
            // The no-preview picture is read from the file at this static path, so that file has
            // to exist.
            Assert.True(File.Exists(MessageClass.str_Image_NoPreviewAvailableFilePath));
        }

        [Fact]
        public void ObjectConstructorPreviewsAMailAndNamesTheTitle()
        {
            var mail = new Mail { SenderEmailAddress = "ann@example.com", To = "bob@example.com", Subject = "Invoice", Body = "Attached." };
            // This constructor gets a name and a Mail item rather than a path and bytes; the title
            // ends with the name in parentheses.
            using (var dialog = new AttachmentPreview(new attachmentPreviewParams("invoice.msg", mail)))
            {
                Assert.EndsWith("(invoice.msg)", dialog.Text);
                Assert.Equal("Invoice", ((EMlPreview)PreviewShown(ShowDialog(dialog))).Subject);
            }
            using (var dialog = new AttachmentPreview(new attachmentPreviewParams(null, mail)))
                Assert.EndsWith("(untitled)", dialog.Text);
        }

        [Fact]
        public void RemoveInvalidCharsReplacesThemAndCutsLongNames()
        {
            // A null item is enough here, because the dialog is never shown.
            var dialog = new AttachmentPreview(new attachmentPreviewParams("x", null));
            Assert.Equal("a_b.txt", dialog.RemoveInvalidCharsFromFileName("a/b.txt"));
            // 300 'n' plus ".docx" is 305 characters; the result is 249 characters that still end
            // in the extension, so 244 'n' are kept.
            string cut = dialog.RemoveInvalidCharsFromFileName(new string('n', 300) + ".docx");
            Assert.Equal(249, cut.Length);
            Assert.EndsWith("n.docx", cut);
            // A 250-character name with no extension comes back whole.
            Assert.Equal(new string('n', 250), dialog.RemoveInvalidCharsFromFileName(new string('n', 250)));
        }
    }
}
