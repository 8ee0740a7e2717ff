/*
 * Drives a MainPreviewControl hosted in a shown form and checks which preview control it places
 * for a file or an in-memory mail. The Shown helper demands exactly one child in the pnlPreview
 * panel, so each successful preview must replace the previous one rather than add to it. Each test
 * gets a new form and temp folder, and the form is disposed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PreviewHandlers;
using PreviewHandlers.Interfaces;
using PreviewHandlers.PreviewControls;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Export.Tests
{
    public class PreviewControlTests : IDisposable
    {
        private readonly Form m_form = new Form();
        private readonly MainPreviewControl m_preview = new MainPreviewControl();
        private readonly string m_folder = TestPaths.NewTempFolder();

        public PreviewControlTests()
        {
            // The form is shown and pending messages are pumped so the preview control has its
            // window handles before any test calls it.
            m_form.Controls.Add(m_preview);
            m_form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        private Control Shown()
        {
            // Single throws if the panel holds zero or several controls, which fails the test.
            return m_preview.Controls["pnlPreview"].Controls.Cast<Control>().Single();
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void PreviewFilePutsTheMatchingControlHoldingTheFile()
        {
            string jpeg = Path.Combine(TestPaths.DataFolder, "exif.jpg");
            Assert.True(m_preview.Preview_File(jpeg));
            Assert.Equal(16, ((ImagePreview)Shown()).PreviewImage.Width);

            Assert.True(m_preview.Preview_File(Path.Combine(TestPaths.DataFolder, "sample.pdf")));
            var pdf = (PdfPreview)Shown();
            Assert.Equal(2, pdf.PageImages.Count);
            Assert.Equal(200, pdf.PageImages[0].Width);

            // The upper-case .EML extension still selects EMlPreview, so extension matching
            // ignores case.
            string eml = Write("mail.EML", TestPaths.SampleEml);
            Assert.True(m_preview.Preview_File(eml));
            var mail = (EMlPreview)Shown();
            Assert.Equal("Quarterly figures", mail.Subject);
            Assert.Contains("ann@example.com", mail.From);
            Assert.Equal(new[] { "figures.txt" }, mail.AttachmentNames);
            Assert.Contains("See the attachment.", mail.Body);

            string html = Write("page.html", "<html><body>Hi</body></html>");
            Assert.True(m_preview.Preview_File(html));
            Assert.Equal(html, ((HTMLPreview)Shown()).FilePath);
            // A .txt file is routed to the same HTMLPreview as an .html file.
            string text = Write("notes.txt", "notes");
            Assert.True(m_preview.Preview_File(text));
            Assert.Equal(text, ((HTMLPreview)Shown()).FilePath);

            string doc = Write("report.docx", "doc");
            Assert.True(m_preview.Preview_File(doc));
            Assert.Equal(doc, ((OfficeFilesPreviewControl)Shown()).FilePath);
            string song = Write("song.mp3", "mp3");
            Assert.True(m_preview.Preview_File(song));
            Assert.Equal(song, ((MediaPreview)Shown()).FilePath);
        }

        [Fact]
        public void PreviewObjectShowsAMailInEmlPreview()
        {
            var mail = new Mail { SenderName = "Ann", SenderEmailAddress = "ann@example.com", To = "bob@example.com", Subject = "Lunch", Body = "At noon." };
            mail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "menu.pdf" });
            Assert.True(m_preview.Preview_Object(new PreviewParam { m_Preview_object = mail, m_preview_extension = ".eml" }));
            var shown = (EMlPreview)Shown();
            Assert.Equal("Lunch", shown.Subject);
            // From joins SenderName and SenderEmailAddress, with the address in angle brackets
            // after the name.
            Assert.Equal("Ann <ann@example.com>", shown.From);
            Assert.Equal("At noon.", shown.Body);
            Assert.Equal(new[] { "menu.pdf" }, shown.AttachmentNames);
        }

        [Fact]
        public void UnknownExtensionFallsBackToHtmlAndUnreadableFileFails()
        {
            string odd = Write("data.qqq", "x");
            // An extension with no dedicated preview falls back to HTMLPreview instead of failing.
            Assert.True(m_preview.Preview_File(odd));
            Assert.Equal(odd, ((HTMLPreview)Shown()).FilePath);

            // A file that does not exist returns false, and the HTMLPreview from the previous call
            // stays in the panel.
            Assert.False(m_preview.Preview_File(Path.Combine(m_folder, "missing.png")));
            Assert.IsType<HTMLPreview>(Shown());
        }
    }
}
