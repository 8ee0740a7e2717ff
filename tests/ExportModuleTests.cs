/*
 * These checks cover the LiveExchange settings panel, built from the first "LiveExchange" element
 * of the basic export settings XML. Reflection reads its non-public controls by field name and
 * calls its private handlers directly, with the panel as sender. The panel writes its results into
 * static GeneralSettings and Constant flags, which every panel shares. Dispose clears the saved
 * credentials after each test. A status box is judged valid or invalid by the colour of one pixel
 * in its image.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ExportModule;
using ExportModule.Settings;
using ExportModule.UserControls;
using GalneVan.Tools.SysPictureBox;
using GalneVan.Tools.SysTextBox;
using Xunit;

namespace Export.Tests
{
    public class LiveExchangeTests : IDisposable
    {
        /// <summary>
        /// Each panel is added to this form, so disposing the form also disposes the panels.
        /// </summary>
        private readonly Form m_form = new Form();

        public void Dispose()
        {
            // The credentials are static and SavedCredentialsAreShown sets them. Clearing them
            // keeps panels in later tests from starting with saved values.
            GeneralSettings.m_objExchangeUserCredentials = null;
            m_form.Dispose();
        }

        private static T Field<T>(LiveExchange panel, string name)
        {
            // A wrong field name gives null from GetField, so the failure shows up as a
            // NullReferenceException rather than as a failed assert.
            return (T)typeof(LiveExchange).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(panel);
        }

        private static void Handle(LiveExchange panel, string handler, EventArgs args = null)
        {
            // The panel is passed as sender, as WinForms would pass it. A KeyPressEventArgs passed
            // in is the same object the handler sees, so the caller can read Handled afterwards.
            typeof(LiveExchange).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { panel, args ?? EventArgs.Empty });
        }

        private static bool Shows(PictureBox box, Color colour)
        {
            // Only pixel (8,8) is sampled. The cast throws if the image is not a Bitmap.
            return ((Bitmap)box.Image).GetPixel(8, 8).ToArgb() == colour.ToArgb();
        }

        /// <summary>
        /// The exact ARGB colours of the valid and invalid status marks.
        /// </summary>
        private static readonly Color GREEN = Color.FromArgb(0x2e, 0x9e, 0x3e), RED = Color.FromArgb(0xd0, 0x30, 0x30);

        private LiveExchange NewPanel()
        {
            var settings = new XmlDocument();
            settings.Load(XMLDoc.m_strBasicExportSettings);
            var panel = new LiveExchange(settings.GetElementsByTagName("LiveExchange")[0]);
            m_form.Controls.Add(panel);
            return panel;
        }

        [Fact]
        public void ViewStartsWithThePanelFromTheSettingsFile()
        {
            using (var view = new ExportOptionView(false, true))
            {
                view.Show();
                Application.DoEvents();
                LiveExchange panel = Assert.Single(view.Controls.Cast<Control>().OfType<LiveExchange>());
                Assert.Equal("Server IP", Field<Label>(panel, "sysLblServerIP").Text);
                Assert.Equal(Color.FromArgb(0, 0, 128).ToArgb(), Field<Label>(panel, "sysLblServerIP").ForeColor.ToArgb());
                Assert.Equal("Segoe UI", Field<Label>(panel, "sysLblAdminName").Font.OriginalFontName);
                Assert.Equal("Use admin credentials (impersonation)", Field<CheckBox>(panel, "sysChkUseAdminCredential").Text);
                var versions = Field<ComboBox>(panel, "comBxExchangeVersion");
                // Seven version entries, with index 0 selected at start; index 1 is the entry
                // VersionAdminSubdomainAndKeyRules picks to set the 2003 flag.
                Assert.Equal(7, versions.Items.Count);
                Assert.Equal("Exchange Server 2003", versions.Items[1]);
                Assert.Equal(0, versions.SelectedIndex);
                Assert.True(Field<SysTextBox>(panel, "sysTxtServerIP").Controls[0].Visible);
            }
        }

        [Fact]
        public void AddressesAreCheckedOnLeaveAndLinkedBySameAsAbove()
        {
            LiveExchange panel = NewPanel();
            var server = Field<SysTextBox>(panel, "sysTxtServerIP");
            var directory = Field<SysTextBox>(panel, "sysTxtActDirIP");
            var same = Field<CheckBox>(panel, "sysChkBxSame");

            // The first part, 300, is above 255. Leaving the box marks it red and sets both static
            // invalid flags.
            server.Text = "300.1.1.1";
            Handle(panel, "sysTxtServerIP_Leave");
            Assert.True(Shows(Field<SysPictureBox>(panel, "sysServerIPPicBx"), RED));
            Assert.True(Constant.m_IsExchangeSettingsInvalid && Constant.m_IsInvalidSettings);
            // While the server address is invalid, ticking "same" is undone.
            same.Checked = true;
            Assert.False(same.Checked);

            directory.Text = "10.0.0.2";
            Handle(panel, "sysTxtActDirIP_Leave");
            Assert.True(Shows(Field<SysPictureBox>(panel, "sysADIPPicBx"), GREEN));
            // The directory address turns green, but both flags stay set because the server
            // address is still invalid.
            Assert.True(Constant.m_IsExchangeSettingsInvalid && Constant.m_IsInvalidSettings);

            server.Text = "10.0.0.1";
            // With a valid server address the tick holds. The directory box copies the address,
            // becomes read-only and follows later server edits.
            same.Checked = true;
            Assert.Equal("10.0.0.1", directory.Text);
            Assert.True(directory.ReadOnly);
            server.Text = "10.0.0.9";
            Assert.Equal("10.0.0.9", directory.Text);
        }

        [Fact]
        public void VersionAdminSubdomainAndKeyRules()
        {
            LiveExchange panel = NewPanel();
            Label error = Field<Label>(panel, "syslblErrorServerVersion");
            // Index 1 sets the 2003 flag and shows a configuration message. Index 3 clears that
            // flag and the invalid flag. Index 0 sets the invalid flag again with its own message.
            Field<ComboBox>(panel, "comBxExchangeVersion").SelectedIndex = 1;
            Assert.True(GeneralSettings.ExportToExchangServer2003);
            Assert.Equal("Outlook needs to be configured with Exchange server.", error.Text);
            Field<ComboBox>(panel, "comBxExchangeVersion").SelectedIndex = 3;
            Assert.False(GeneralSettings.ExportToExchangServer2003);
            Assert.False(Constant.m_IsInvalidSettings);
            Field<ComboBox>(panel, "comBxExchangeVersion").SelectedIndex = 0;
            Assert.Equal("Invalid server version.", error.Text);
            Assert.True(Constant.m_IsInvalidSettings);

            var admin = Field<CheckBox>(panel, "sysChkUseAdminCredential");
            // Both admin boxes start disabled. Ticking the check box enables them and turns
            // impersonation on, and unticking turns it off.
            Assert.False(Field<SysTextBox>(panel, "sysTxtBxAdminName").Enabled);
            admin.Checked = true;
            Assert.True(Field<SysTextBox>(panel, "sysTxtBxAdminName").Enabled && Field<SysTextBox>(panel, "sysTxtBxAdminPass").Enabled && GeneralSettings.m_useImpersonationExch);
            admin.Checked = false;
            Assert.False(GeneralSettings.m_useImpersonationExch);

            Field<CheckBox>(panel, "sysChkSubdomain").Checked = true;
            Assert.True(GeneralSettings.m_boolSearchInSubdomain);

            // Only 'a' is swallowed. A digit, a dot and backspace ('\b') all pass with Handled
            // false.
            foreach (char key in new[] { 'a', '7', '.', '\b' })
            {
                var press = new KeyPressEventArgs(key);
                Handle(panel, "sysTxtServerIP_KeyPress", press);
                Assert.Equal(key == 'a', press.Handled);
            }
        }

        [Fact]
        public void SavedCredentialsAreShown()
        {
            // The saved server and directory addresses are equal, so the panel should start with
            // "same" ticked and a green mark.
            GeneralSettings.m_objExchangeUserCredentials = new ExchangeUserCredentials
            {
                ExchangeServerIP = "10.1.1.1", ExchangeActDirIP = "10.1.1.1", SearchInSubDomain = true,
                UserAdmin = new UserCredential { UserName = "admin@corp.example", Password = "secret" }
            };
            LiveExchange panel = NewPanel();
            Assert.Equal("10.1.1.1", Field<SysTextBox>(panel, "sysTxtServerIP").Text);
            Assert.True(Field<CheckBox>(panel, "sysChkBxSame").Checked);
            Assert.True(Shows(Field<SysPictureBox>(panel, "sysServerIPPicBx"), GREEN));
            Assert.True(Field<CheckBox>(panel, "sysChkSubdomain").Checked);
            Assert.Equal("admin@corp.example", Field<SysTextBox>(panel, "sysTxtBxAdminName").Text);
            Assert.Equal("secret", Field<SysTextBox>(panel, "sysTxtBxAdminPass").Text);
            // With these credentials, which name no version, the panel selects "Exchange Server
            // 2010" and still lists all seven entries.
            Assert.Equal("Exchange Server 2010", Field<ComboBox>(panel, "comBxExchangeVersion").SelectedItem);
            Assert.Equal(7, Field<ComboBox>(panel, "comBxExchangeVersion").Items.Count);
        }
    }
}
