/*
 * These checks cover two kinds of model code. ID classes write their values as an
 * underscore-joined key and parse that key back. ImageItem reads EXIF tags from a file path, from
 * bytes or from an Image. TestPaths gives every test class the sample EML text, a new temp folder
 * per call and the data folder beside the test assembly.
 */
using System;
using System.Drawing;
using System.IO;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Export.Tests
{
    public class ItemIdTests
    {
        [Fact]
        public void MailContactAndAppointmentKeysRoundTrip()
        {
            var mail = new MailID("R1", "M7", "F3", "X9");
            // The key is the four constructor values joined by underscores, with a type number put
            // before the last value: 0 for mail, 7 for contact and 1 for appointment.
            Assert.Equal("R1_M7_F3_0_X9", mail.GetUniqueID());
            // Assert.Equal uses the type's own equality, so the parsed object must match the
            // original by value and not by reference.
            Assert.Equal(mail, MailID.GetMailIDObject(mail.GetUniqueID()));

            var contact = new ContactID("R1", "M7", "F3", "C1");
            Assert.Equal("R1_M7_F3_7_C1", contact.GetUniqueID());
            ContactID contactBack = ContactID.GetContactIDObject(contact.GetUniqueID());
            // Contacts are compared through their key and folder ID rather than as whole objects.
            Assert.Equal(contact.GetUniqueID(), contactBack.GetUniqueID());
            Assert.Equal(contact.m_objFolderID, contactBack.m_objFolderID);

            var appointment = new AppointmentID("R1", "M7", "F3", "A1");
            Assert.Equal("R1_M7_F3_1_A1", appointment.GetUniqueID());
            Assert.Equal(appointment, AppointmentID.GetAppointmentIDObject(appointment.GetUniqueID()));
        }

        [Fact]
        public void FolderKeyRoundTripsAndWrongPartCountGivesNull()
        {
            var folder = new FolderID("R1", "M7", "F3") { m_FolderType = 4 };
            // A folder key is the three values plus m_FolderType, giving four parts.
            Assert.Equal("R1_M7_F3_4", folder.GetUniqueFolderID());
            Assert.Equal(folder, FolderID.GetFolderObject(folder.GetUniqueFolderID()));
            // A change in the third value alone makes the folders unequal.
            Assert.NotEqual(folder, new FolderID("R1", "M7", "F4") { m_FolderType = 4 });

            // Three parts is one short of a folder key, so parsing gives null.
            Assert.Null(FolderID.GetFolderObject("R1_M7_F3"));
            // The last value holds an underscore, which splits the key into six parts instead of
            // five, so parsing gives null.
            Assert.Null(MailID.GetMailIDObject("R1_M7_F3_0_X_9"));
            Assert.Null(ContactID.GetContactIDObject("R1_M7_F3_7"));
            Assert.Null(AppointmentID.GetAppointmentIDObject("nokey"));
        }
    }

    public class ImageItemTests
    {
        private static readonly string JPEG = Path.Combine(TestPaths.DataFolder, "exif.jpg");

        private static void AssertTags(ImageItem item)
        {
            Assert.Equal("TestMake", item.CameraMake);
            Assert.Equal("TestModel X1", item.CameraModel);
            Assert.Equal("Jane Doe", item.Artist);
            Assert.Equal("2024:05:06 07:08:09", item.DateTime);
            // Rational tags come back as "numerator / denominator" with spaces, and FNumber starts
            // with "f / 2.8".
            Assert.Equal("1 / 250", item.ExposureTime);
            Assert.StartsWith("f / 2.8", item.FNumber);
            Assert.Equal("400", item.ISOSpeedRatings);
            Assert.False(string.IsNullOrEmpty(item.FlashStatus));
            // Reference tags come back as descriptive text rather than as raw codes.
            Assert.Equal("North latitude", item.GPSLatitudeRef);
            Assert.Equal("East longitude", item.GpsLongitudeRef);
            Assert.Equal("Above sea level", item.GPSAltitudeRef);
        }

        private static System.Drawing.Imaging.PropertyItem Rational(Image image, int id, short type, int numerator, int denominator)
        {
            // PropertyItem has no public constructor, so an existing item is taken and
            // overwritten.
            System.Drawing.Imaging.PropertyItem item = image.PropertyItems[0];
            item.Id = id;
            item.Type = type;
            // A rational value is 8 bytes: the numerator, then the denominator, as 32-bit integers
            // in machine byte order. Type 5 is the unsigned rational and type 10 the signed one.
            item.Len = 8;
            item.Value = new byte[8];
            BitConverter.GetBytes(numerator).CopyTo(item.Value, 0);
            BitConverter.GetBytes(denominator).CopyTo(item.Value, 4);
            return item;
        }

        [Fact]
        public void PathOverloadReadsTagsAndFillsFileDetails()
        {
            var owner = new ImageItem();
            AssertTags(owner.GetImageItem(JPEG));
            Assert.Equal("exif.jpg", owner.Name);
            Assert.Equal(Path.GetDirectoryName(JPEG), owner.FolderPath);
            Assert.Equal(new FileInfo(JPEG).Length, owner.Size);
            // Created equals the EXIF date text rather than a file-system time.
            Assert.Equal("2024:05:06 07:08:09", owner.Created);
            Assert.Equal(DocumentType.Image, owner.Type);
        }

        [Fact]
        public void BytesAndImageOverloadsReadTagsAndRejectEmptyInput()
        {
            // Mono's libgdiplus drops the EXIF block of images decoded from a stream, so here the
            // byte overload yields an item without tags; the size is measured on this instance.
            var owner = new ImageItem();
            Assert.NotNull(owner.GetImageItem(File.ReadAllBytes(JPEG)));
            Assert.True(owner.Size > 0);
            Assert.Equal(DocumentType.Image, owner.Type);
            using (var image = new Bitmap(JPEG))
            {
                AssertTags(new ImageItem().GetImageItem(image));
                // 400/1 is read as "400" for ExposureIndex, but 4000/1 stays "4000 / 1" for
                // FocalPlaneXResolution. The signed -2/3 keeps its minus sign on the numerator.
                image.SetPropertyItem(Rational(image, 0x9215, 5, 400, 1));
                image.SetPropertyItem(Rational(image, 0xA20E, 5, 4000, 1));
                image.SetPropertyItem(Rational(image, 0x9204, 10, -2, 3));
                ImageItem rationals = new ImageItem().GetImageItem(image);
                Assert.Equal("400", rationals.ExposureIndex);
                Assert.Equal("4000 / 1", rationals.FocalPlaneXResolution);
                Assert.Equal("-2 / 3", rationals.ExposureBiasValue);
            }
            // Empty bytes, three bytes that are not an image, and a null Image each give null
            // rather than an exception.
            Assert.Null(new ImageItem().GetImageItem(new byte[0]));
            Assert.Null(new ImageItem().GetImageItem(new byte[] { 1, 2, 3 }));
            Assert.Null(new ImageItem().GetImageItem((Image)null));
        }
    }

    internal static class TestPaths
    {
        /// <summary>
        /// The plain-text body has a line starting with "From ", and the one attachment is named
        /// figures.txt. MBOX checks look for both.
        /// </summary>
        public const string SampleEml = "From: Ann <ann@example.com>\r\nTo: bob@example.com\r\nSubject: Quarterly figures\r\n" +
            "Date: Mon, 6 May 2024 07:08:09 +0000\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n" +
            "--b1\r\nContent-Type: text/plain\r\n\r\nSee the attachment.\r\nFrom here on all is fine.\r\n--b1\r\n" +
            "Content-Type: text/plain; name=\"figures.txt\"\r\nContent-Disposition: attachment; filename=\"figures.txt\"\r\n\r\n1,2,3\r\n--b1--\r\n";

        public static string NewTempFolder()
        {
            // The GUID makes every call unique. The folders are not deleted afterwards.
            string strFolder = Path.Combine(Path.GetTempPath(), "export-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        public static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(TestPaths).Assembly.Location), "Data"); }
        }
    }
}
