/*
 * A Windows Forms user control collects Exchange export settings: whether admin impersonation is
 * used, the admin name and password, the server and directory IP addresses, the server version and
 * whether to search subdomains. The XmlNode constructor styles the checkbox and labels from
 * attributes of the node and its children, fills the version list and, when stored credentials
 * exist in Settings.GeneralSettings, copies them into the fields. After that, event handlers check
 * the IP text and version choice and write the results into static flags in Settings.Constant and
 * Settings.GeneralSettings. Several handlers set the same flag, m_IsInvalidSettings, so the
 * handler that ran last decides its value.
 */
using System;
using System.Windows.Forms;
using GalneVan.Tools;
using System.Xml;
using System.Drawing;
using System.Text.RegularExpressions;
using System.ComponentModel;
using ExportModule.Properties;
using Logger;

namespace ExportModule.UserControls
{
    /// <summary>
    /// CLASS to Manage Live Exchange Form Setting.
    /// </summary>
    public class LiveExchange : UserControl
    {
        #region Datamembers
        private const string CLASS_NAME = "Live Exchange Control";
        private const string m_strIP_Regx = @"^([01]?\d\d?|2[0-4]\d|25[0-5])\." +
                                            @"([01]?\d\d?|2[0-4]\d|25[0-5])\." +
                                            @"([01]?\d\d?|2[0-4]\d|25[0-5])\." +
                                            @"([01]?\d\d?|2[0-4]\d|25[0-5])$";
        /// <summary>
        /// Scratch values reused by every fore-colour parse in the constructor; they hold only the
        /// most recent attribute parsed.
        /// </summary>
        private Color objColor;
        private string[] f_colorCode;
        /// <summary>
        /// Holds the result of whichever IP check ran last: leaving the server box, leaving the
        /// directory box, or ticking "same as above".
        /// </summary>
        public bool m_bisValidIP;

        /// <summary>
        /// Static, so all instances share one logger, and only the XmlNode constructor assigns it.
        /// A control built with the parameterless constructor alone leaves it null or set by an
        /// earlier instance.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;
        #endregion

        #region Functions Definition

        /// <summary>
        /// Constructor to initialize component.
        /// </summary>
        public LiveExchange()
        {
            // Builds the designer layout only; no XML styling, stored values or logger are
            // applied.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor to initialize component.
        /// </summary>
        /// <param name="objXmlNode">To get values from xml.</param>
        public LiveExchange(XmlNode objXmlNode)
        {
            // The logger is created first because every catch block below writes to it.
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            // One try covers the whole setup. A missing attribute (the indexer returns null), a
            // bad number or a bad boolean stops the remaining initialisation, and the exception is
            // logged, not rethrown, so the control is left partly configured.
            try
            {
                #region "Intialisation Of GroupBox"
                // The fore colour is either "R,G,B", for example "0,0,128", which becomes
                // Color.FromArgb(0, 0, 128), or a colour name passed to Color.FromName. Only the
                // first three comma parts are read, so fewer than three throws and is caught
                // below.
                if (objXmlNode.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Contains(","))
                {
                    f_colorCode = objXmlNode.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Split(',');
                    objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                }
                else
                {
                    objColor = Color.FromName(objXmlNode.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value);
                }
                sysChkUseAdminCredential.ForeColor = objColor;

                // The font family comes from the attribute; the size is fixed at 8.25 and the
                // style is bold here, while the labels below use regular.
                sysChkUseAdminCredential.Font = new Font(objXmlNode.Attributes[Settings.XMLDoc.m_strAttribFont].Value,
                                           8.25F,
                                           FontStyle.Bold);
                sysChkUseAdminCredential.Text = objXmlNode.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value;

                // bool.Parse accepts "true" or "false" in any letter case; any other text throws
                // into the outer catch.
                sysChkUseAdminCredential.Checked = bool.Parse(objXmlNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                // Called directly because assigning Checked its current value raises no
                // CheckedChanged event. With a "false" attribute on the default unchecked box, the
                // credential boxes would otherwise stay enabled and m_useImpersonationExch would
                // keep its old value.
                sysChkUseAdminCredential_CheckedChanged(sysChkUseAdminCredential, new EventArgs());
                #endregion

                // Children are dispatched by element name. Unknown names, including comment nodes,
                // fall through the switch and are ignored, and a repeated name is processed again.
                foreach (XmlNode objXmlChild in objXmlNode.ChildNodes)
                {
                    switch (objXmlChild.Name)
                    {
                        #region "Intialisation Of Label's"
                        // Label children take their text from m_strAttribName, unlike the checkbox
                        // above, which used m_strAttribDisplayName.
                        case "AdminName":
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Contains(","))
                            {
                                f_colorCode = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Split(',');
                                objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                            }
                            else
                            {
                                objColor = Color.FromName(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value);
                            }
                            sysLblAdminName.ForeColor = objColor;
                            sysLblAdminName.Font = new Font(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribFont].Value,
                                                 8.25F,
                                                 FontStyle.Regular);
                            sysLblAdminName.Text = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value;
                            break;

                        case "AdminPassword":
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Contains(","))
                            {
                                f_colorCode = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Split(',');
                                objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                            }
                            else
                            {
                                objColor = Color.FromName(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value);
                            }
                            sysLblAdminPass.ForeColor = objColor;
                            sysLblAdminPass.Font = new Font(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribFont].Value,
                                                 8.25F,
                                                 FontStyle.Regular);
                            sysLblAdminPass.Text = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value;
                            break;

                        case "ServerIP":
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Contains(","))
                            {
                                f_colorCode = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Split(',');
                                objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                            }
                            else
                            {
                                objColor = Color.FromName(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value);
                            }
                            sysLblServerIP.ForeColor = objColor;
                            sysLblServerIP.Font = new Font(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribFont].Value,
                                                 8.25F,
                                                 FontStyle.Regular);
                            sysLblServerIP.Text = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value;
                            // Moves the red star next to the server IP label. This happens only
                            // when a ServerIP child exists; otherwise the star keeps its designer
                            // position (91, 18).
                            Mandatory.Location = new System.Drawing.Point(65, 40);
                            break;

                        case "ActiveDirectory":
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Contains(","))
                            {
                                f_colorCode = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Split(',');
                                objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                            }
                            else
                            {
                                objColor = Color.FromName(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value);
                            }
                            sysLblActDirIP.ForeColor = objColor;
                            sysLblActDirIP.Font = new Font(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribFont].Value,
                                                 8.25F,
                                                 FontStyle.Regular);
                            sysLblActDirIP.Text = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value;
                            // Moves the second star beside the directory label, under the same
                            // rule as the server star.
                            Mandatory_2.Location = new System.Drawing.Point(95, 78);
                            break;

                        // Besides styling its label, this child supplies the version list and
                        // triggers restoring the stored credentials.
                        case "ServerVersion":
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Contains(","))
                            {
                                f_colorCode = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.Split(',');
                                objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                            }
                            else
                            {
                                objColor = Color.FromName(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value);
                            }
                            sysLblServerVersion.ForeColor = objColor;
                            sysLblServerVersion.Font = new Font(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribFont].Value,
                                                 8.25F,
                                                 FontStyle.Regular);
                            sysLblServerVersion.Text = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value;
                            #region "Adding Combo Box Items"
                            // Inline children become items in document order. Setting index 0
                            // raises the selection handler, which treats index 0 as the "invalid
                            // version" placeholder, so the first listed item must be that
                            // placeholder.
                            if (objXmlChild.HasChildNodes)
                            {
                                foreach (XmlNode objComboBoxItem in objXmlChild.ChildNodes)
                                {
                                    object strDisplayValue = objComboBoxItem.Attributes[Settings.XMLDoc.m_strAttribDisplyValue].Value;
                                    comBxExchangeVersion.Items.Add(strDisplayValue);
                                }
                                comBxExchangeVersion.SelectedIndex = 0;
                            }
                            else
                            {
                                int intIndex = 0;
                                XmlDocument objDoc = new XmlDocument();
                                XmlNodeList objXmlNodeList = null;
                                // Without inline items, every child of every ServerVersion element
                                // in the basic export settings file becomes an item. A load
                                // failure throws into the outer catch.
                                objDoc.Load(Settings.XMLDoc.m_strBasicExportSettings);

                                objXmlNodeList = objDoc.GetElementsByTagName("ServerVersion");
                                foreach (XmlNode node in objXmlNodeList)
                                {
                                    foreach (XmlNode objSubXmlNode in node)
                                    {
                                        comBxExchangeVersion.Items.Add(objSubXmlNode.Attributes[Settings.XMLDoc.m_strAttribDisplayValue].Value);
                                        intIndex++;
                                    }
                                }
                            }
                            #endregion
                            if (Settings.GeneralSettings.m_objExchangeUserCredentials != null)
                            {
                                // With stored credentials, the saved version is chosen by matching
                                // the node's value attribute against the item strings.
                                comBxExchangeVersion.SelectedItem = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                            }
                            else
                            {
                                // Selecting the placeholder runs the handler, which sets
                                // m_IsInvalidSettings and shows the red message; the message is
                                // then hidden so an untouched form opens without an error, while
                                // the flag stays set. An empty list makes this assignment throw
                                // into the outer catch.
                                comBxExchangeVersion.SelectedIndex = 0;
                                if (syslblErrorServerVersion.Visible)
                                {
                                    syslblErrorServerVersion.Visible = false;
                                }
                            }
                            // The inner try means a failure while copying stored credentials is
                            // logged, and the loop still goes on to any later children.
                            try
                            {
                                if (Settings.GeneralSettings.m_objExchangeUserCredentials != null)
                                {
                                    // Both stored addresses are shown with the valid icon without
                                    // being checked against the IP pattern.
                                    sysTxtActDirIP.Text = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeActDirIP;
                                    sysADIPPicBx.Image = Resources.valid;
                                    sysTxtServerIP.Text = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeServerIP;
                                    sysServerIPPicBx.Image = Resources.valid;
                                    // Ticking raises sysChkBxSame_CheckedChanged. That handler
                                    // clears the directory box and copies the server text back
                                    // only if it matches the pattern. For example, equal stored
                                    // values "10.1" leave the box unticked and the directory field
                                    // empty.
                                    if (String.Equals(sysTxtServerIP.Text, sysTxtActDirIP.Text))
                                    {
                                        sysChkBxSame.Checked = true;
                                    }
                                    else
                                    {
                                        sysChkBxSame.Checked = false;
                                    }
                                    // A change here raises sysChkSubdomain_CheckedChanged, which
                                    // copies the value into m_boolSearchInSubdomain.
                                    sysChkSubdomain.Checked = Settings.GeneralSettings.m_objExchangeUserCredentials.SearchInSubDomain;
                                    // When UserAdmin is null, the name and password boxes keep
                                    // their current text.
                                    if (Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin != null)
                                    {
                                        sysTxtBxAdminName.Text = Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin.UserName;
                                        sysTxtBxAdminPass.Text = Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin.Password;
                                    }
                                }
                            }
                            catch (Exception objEx)
                            {
                                m_objLogFile.LogDebug(CLASS_NAME, "LiveExchange", objEx);
                            }
                            break;
                        #endregion
                    }
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogDebug(CLASS_NAME, "LiveExchange", objExp);
            }
        }

        private void sysTxtServerIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through control characters (backspace, and Ctrl+V, which is a control
            // character), digits and '.' (46) and swallows every other key. Pasted text can still
            // hold anything, so the check on leaving the box is the real test.
            if (!(Char.IsControl(e.KeyChar)) && !(Char.IsDigit(e.KeyChar)) && e.KeyChar != (char)46)
            {
                e.Handled = true;
            }
        }

        internal void sysTxtServerIP_Leave(object sender, EventArgs e)
        {
            // An invalid address sets both global flags; a valid one only changes the icon and
            // never clears the flags. Clearing happens in the directory Leave handler or when
            // "same as above" is ticked.
            m_bisValidIP = Regex.IsMatch(sysTxtServerIP.Text, m_strIP_Regx);
            if (m_bisValidIP == false)
            {
                sysServerIPPicBx.Image = Resources.Invalid;
                if (sysChkBxSame.Checked)
                {
                    // While "same as above" is ticked, the directory box mirrors this text, so its
                    // icon is marked invalid too.
                    sysADIPPicBx.Image = Resources.Invalid;
                }
                Settings.Constant.m_IsExchangeSettingsInvalid = true;
                Settings.Constant.m_IsInvalidSettings = true;
            }
            else
            {
                sysServerIPPicBx.Image = Resources.valid;
            }

        }

        internal void sysTxtActDirIP_Leave(object sender, EventArgs e)
        {
            // An invalid directory address sets the global flags. A valid one clears them only as
            // far as the server address and the version are valid too.
            m_bisValidIP = Regex.IsMatch(sysTxtActDirIP.Text, m_strIP_Regx);

            if (m_bisValidIP == false || !Regex.IsMatch(sysTxtActDirIP.Text, m_strIP_Regx))
            {
                sysADIPPicBx.Image = Resources.Invalid;
                Settings.Constant.m_IsExchangeSettingsInvalid = true;
                Settings.Constant.m_IsInvalidSettings = true;
            }
            else
            {
                sysADIPPicBx.Image = Resources.valid;

                sysLblInvalidIP.Visible = false;
                Settings.Constant.m_IsExchangeSettingsInvalid = !Regex.IsMatch(sysTxtServerIP.Text, m_strIP_Regx);
                Settings.Constant.m_IsInvalidSettings = Settings.Constant.m_IsExchangeSettingsInvalid || comBxExchangeVersion.SelectedIndex == 0;
            }
        }

        private void sysTxtServerIP_Enter(object sender, EventArgs e)
        {
            if (sysLblInvalidIP.Visible)
            {
                sysLblInvalidIP.Visible = false;
            }
        }

        private void sysTxtActDirIP_Enter(object sender, EventArgs e)
        {
            if (sysLblInvalidIP.Visible)
            {
                sysLblInvalidIP.Visible = false;
            }
        }

        private void sysChkBxSame_CheckedChanged(object sender, EventArgs e)
        {
            // Cleared first, so unticking leaves the directory field empty for fresh input, and
            // ticking always refills it from the server box.
            sysTxtActDirIP.Text = "";
            if (sysChkBxSame.Checked)
            {
                if (Regex.IsMatch(sysTxtServerIP.Text, m_strIP_Regx))
                {
                    sysTxtActDirIP.Text = sysTxtServerIP.Text;
                    sysADIPPicBx.Image = Resources.valid;
                    // Clears m_IsInvalidSettings whatever the version selection is.
                    Settings.Constant.m_IsInvalidSettings = false;
                    if (Settings.Constant.m_IsExchangeSettingsInvalid)
                    {
                        Settings.Constant.m_IsExchangeSettingsInvalid = false;
                    }
                    m_bisValidIP = true;
                    // Read-only while mirroring. sysTxtServerIP_TextChanged still assigns the
                    // text, because ReadOnly only blocks editing by the user.
                    sysTxtActDirIP.ReadOnly = true;
                    if (sysLblInvalidIP.Visible)
                    {
                        sysLblInvalidIP.Visible = false;
                    }
                }
                else
                {
                    // Unticking raises this handler again, which takes the else branch. For
                    // example, server "10.1" makes the box spring back unticked, with the
                    // directory field empty, an invalid icon and m_IsInvalidSettings set to true.
                    sysChkBxSame.Checked = false;
                }
            }
            else
            {
                // Marked invalid because the directory text was cleared above.
                sysADIPPicBx.Image = Resources.Invalid;
                Settings.Constant.m_IsInvalidSettings = true;
                sysTxtActDirIP.ReadOnly = false;

            }
        }

        private void comBxExchangeVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder. It shows a red error, sets the flag, and returns before
            // the flag is cleared at the end of the method.
            if (comBxExchangeVersion.SelectedIndex == 0)
            {
                syslblErrorServerVersion.Text = "Invalid server version.";
                syslblErrorServerVersion.Font = new System.Drawing.Font("Segoe UI", 8.25F,
                                                                                   System.Drawing.FontStyle.Regular);

                syslblErrorServerVersion.ForeColor = Color.Red;
                syslblErrorServerVersion.Location = new Point(450, 95);
                syslblErrorServerVersion.Visible = true;
                Settings.Constant.m_IsInvalidSettings = true;
                return;
            }
            else if (comBxExchangeVersion.SelectedIndex == 1)
            {
                syslblErrorServerVersion.Location = new Point(329, 95);
                syslblErrorServerVersion.Text = "Outlook needs to be configured with Exchange server.";
                syslblErrorServerVersion.Font = new System.Drawing.Font("Segoe UI", 8.25F,
                                                                                   System.Drawing.FontStyle.Regular);

                syslblErrorServerVersion.ForeColor = Color.Blue;
                syslblErrorServerVersion.Visible = true;
                Settings.GeneralSettings.ExportToExchangServer2003 = true;
            }
            else
            {
                // Reached for index 2 and above, and also for -1 when nothing is selected, because
                // -1 matches neither test above. The label ends hidden whatever its text becomes.
                syslblErrorServerVersion.Location = new Point(503, 95);
                if (syslblErrorServerVersion.Text == "Invalid server version.")
                {
                    syslblErrorServerVersion.Text = comBxExchangeVersion.SelectedText;
                }
                else
                {
                    syslblErrorServerVersion.Text = "Invalid server version.";
                }
                syslblErrorServerVersion.Visible = false;
                Settings.GeneralSettings.ExportToExchangServer2003 = false;
            }
            // Reached for every index except 0. It clears m_IsInvalidSettings even if an IP
            // address was flagged invalid earlier.
            Settings.Constant.m_IsInvalidSettings = false;
        }

        /// <summary>
        /// Links the impersonation setting to whether the admin name and password boxes can be
        /// edited.
        /// </summary>
        private void sysChkUseAdminCredential_CheckedChanged(object sender, EventArgs e)
        {
            if (sysChkUseAdminCredential.Checked)
            {
                Settings.GeneralSettings.m_useImpersonationExch = true;
                EnableAllControls();
            }
            else
            {
                Settings.GeneralSettings.m_useImpersonationExch = false;
                DisableAllControls();
            }
        }
        /// <summary>
        /// Despite the name, only the two credential text boxes are disabled; the other controls
        /// are untouched.
        /// </summary>
        private void DisableAllControls()
        {
            sysTxtBxAdminName.Enabled = false;
            sysTxtBxAdminPass.Enabled = false;
        }
        private void EnableAllControls()
        {
            sysTxtBxAdminName.Enabled = true;
            sysTxtBxAdminPass.Enabled = true;

        }

        private void sysChkSubdomain_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the tick state straight into the shared subdomain setting; the empty
                // catch swallows any failure.
                if (sysChkSubdomain.Checked)
                    Settings.GeneralSettings.m_boolSearchInSubdomain = true;
                else
                    Settings.GeneralSettings.m_boolSearchInSubdomain = false;
            }
            catch (Exception)
            {

            }

        }

        private void sysTxtActDirIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same key filter as the server box: control keys, digits and '.' only.
            if (!(Char.IsControl(e.KeyChar)) && !(Char.IsDigit(e.KeyChar)) && e.KeyChar != (char)46)
            {
                e.Handled = true;
            }
        }

        private void sysTxtServerIP_Validated(object sender, EventArgs e)
        {

        }

        private void sysTxtServerIP_Validating(object sender, CancelEventArgs e)
        {
        }

        private void sysTxtServerIP_TextChanged(object sender, EventArgs e)
        {
            // While mirroring is on, every change to the server text is copied into the directory
            // box. The copy is not checked here, so the directory icon keeps whatever state it
            // last had.
            if (sysChkBxSame.Checked)
            {
                sysTxtActDirIP.Text = sysTxtServerIP.Text;
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the help page with the system's default handler for the address; any
                // failure to start it is swallowed.
                System.Diagnostics.Process.Start("http://support.vendor.example/exchange-server/how-to-apply-impersonation.html");
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private GalneVan.Tools.SysPanel.SysPanel sysExchangePanel;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblPnlLiveExchange;
        private GalneVan.Tools.SysPanel.SysPanel sysPnlAdmin;
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGrpBxAdmin;
        private GalneVan.Tools.SysLabel.SysLabel sysLblServerVersion;
        private GalneVan.Tools.SysLabel.SysLabel sysLblAdminName;
        private GalneVan.Tools.SysLabel.SysLabel sysLblAdminPass;
        internal System.Windows.Forms.ComboBox comBxExchangeVersion;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtBxAdminName;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtBxAdminPass;
        internal GalneVan.Tools.SysLabel.SysLabel syslblErrorServerVersion;
        internal GalneVan.Tools.SysCheckBox.SysCheckBox sysChkUseAdminCredential;
        private GalneVan.Tools.SysPanel.SysPanel sysPnlIpAddress;
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGroupBox1;
        private GalneVan.Tools.SysLabel.SysLabel sysLblInvalidIP;
        private GalneVan.Tools.SysLabel.SysLabel sysLblServerIP;
        private GalneVan.Tools.SysLabel.SysLabel sysLblActDirIP;
        internal GalneVan.Tools.SysCheckBox.SysCheckBox sysChkBxSame;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtServerIP;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtActDirIP;
        private GalneVan.Tools.SysCheckBox.SysCheckBox sysChkSubdomain;
        private System.Windows.Forms.Label Mandatory;
        private System.Windows.Forms.Label Mandatory_2;
        private GalneVan.Tools.SysPictureBox.SysPictureBox sysADIPPicBx;
        private GalneVan.Tools.SysPictureBox.SysPictureBox sysServerIPPicBx;
        internal GalneVan.Tools.SysLabel.SysLabel sysLabel1;
        private System.Windows.Forms.LinkLabel linkLabel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A fill-docked panel holds a one-column table whose two rows each take
        /// 50% of the height: the admin group on top and the IP group below. The impersonation
        /// checkbox sits at (14, 1) over the admin group's title, which is why that title starts
        /// with spaces. Label texts set here are overwritten by the XML constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysExchangePanel = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysTblPnlLiveExchange = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPnlAdmin = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGrpBxAdmin = new GalneVan.Tools.SysGroupBox.SysGroupBox();
            this.sysChkUseAdminCredential = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.syslblErrorServerVersion = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblServerVersion = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblAdminName = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblAdminPass = new GalneVan.Tools.SysLabel.SysLabel();
            this.comBxExchangeVersion = new System.Windows.Forms.ComboBox();
            this.sysTxtBxAdminName = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.sysTxtBxAdminPass = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.sysPnlIpAddress = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBox1 = new GalneVan.Tools.SysGroupBox.SysGroupBox();
            this.sysADIPPicBx = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            this.sysServerIPPicBx = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            this.Mandatory_2 = new System.Windows.Forms.Label();
            this.Mandatory = new System.Windows.Forms.Label();
            this.sysChkSubdomain = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.sysLblInvalidIP = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblServerIP = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblActDirIP = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysChkBxSame = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.sysTxtServerIP = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.sysTxtActDirIP = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.sysLabel1 = new GalneVan.Tools.SysLabel.SysLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.sysExchangePanel.SuspendLayout();
            this.sysTblPnlLiveExchange.SuspendLayout();
            this.sysPnlAdmin.SuspendLayout();
            this.sysGrpBxAdmin.SuspendLayout();
            this.sysPnlIpAddress.SuspendLayout();
            this.sysGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysADIPPicBx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysServerIPPicBx)).BeginInit();
            this.SuspendLayout();
            // 
            // sysExchangePanel
            // 
            this.sysExchangePanel.BackColor = System.Drawing.Color.Transparent;
            this.sysExchangePanel.Controls.Add(this.sysTblPnlLiveExchange);
            this.sysExchangePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysExchangePanel.DoubleBuffer = false;
            this.sysExchangePanel.IsCurledEdge = false;
            this.sysExchangePanel.Location = new System.Drawing.Point(0, 0);
            this.sysExchangePanel.Movable = false;
            this.sysExchangePanel.Name = "sysExchangePanel";
            this.sysExchangePanel.PanelBorderColor = default(GalneVan.Tools.SysPanel.SysPanel.MyEnum);
            this.sysExchangePanel.Size = new System.Drawing.Size(726, 244);
            this.sysExchangePanel.TabIndex = 0;
            // 
            // sysTblPnlLiveExchange
            // 
            this.sysTblPnlLiveExchange.BackColor = System.Drawing.Color.Transparent;
            this.sysTblPnlLiveExchange.ColumnCount = 1;
            this.sysTblPnlLiveExchange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPnlLiveExchange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.sysTblPnlLiveExchange.Controls.Add(this.sysPnlAdmin, 0, 0);
            this.sysTblPnlLiveExchange.Controls.Add(this.sysPnlIpAddress, 0, 1);
            this.sysTblPnlLiveExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTblPnlLiveExchange.Location = new System.Drawing.Point(0, 0);
            this.sysTblPnlLiveExchange.Margin = new System.Windows.Forms.Padding(0);
            this.sysTblPnlLiveExchange.Name = "sysTblPnlLiveExchange";
            this.sysTblPnlLiveExchange.RowCount = 2;
            this.sysTblPnlLiveExchange.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTblPnlLiveExchange.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTblPnlLiveExchange.Size = new System.Drawing.Size(726, 244);
            this.sysTblPnlLiveExchange.TabIndex = 4;
            // 
            // sysPnlAdmin
            // 
            this.sysPnlAdmin.BackColor = System.Drawing.Color.Transparent;
            this.sysPnlAdmin.Controls.Add(this.sysGrpBxAdmin);
            this.sysPnlAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlAdmin.DoubleBuffer = false;
            this.sysPnlAdmin.IsCurledEdge = false;
            this.sysPnlAdmin.Location = new System.Drawing.Point(0, 0);
            this.sysPnlAdmin.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlAdmin.Movable = false;
            this.sysPnlAdmin.Name = "sysPnlAdmin";
            this.sysPnlAdmin.PanelBorderColor = default(GalneVan.Tools.SysPanel.SysPanel.MyEnum);
            this.sysPnlAdmin.Size = new System.Drawing.Size(726, 122);
            this.sysPnlAdmin.TabIndex = 0;
            // 
            // sysGrpBxAdmin
            // 
            this.sysGrpBxAdmin.BackColor = System.Drawing.Color.White;
            this.sysGrpBxAdmin.Controls.Add(this.linkLabel1);
            this.sysGrpBxAdmin.Controls.Add(this.sysLabel1);
            this.sysGrpBxAdmin.Controls.Add(this.sysChkUseAdminCredential);
            this.sysGrpBxAdmin.Controls.Add(this.syslblErrorServerVersion);
            this.sysGrpBxAdmin.Controls.Add(this.sysLblServerVersion);
            this.sysGrpBxAdmin.Controls.Add(this.sysLblAdminName);
            this.sysGrpBxAdmin.Controls.Add(this.sysLblAdminPass);
            this.sysGrpBxAdmin.Controls.Add(this.comBxExchangeVersion);
            this.sysGrpBxAdmin.Controls.Add(this.sysTxtBxAdminName);
            this.sysGrpBxAdmin.Controls.Add(this.sysTxtBxAdminPass);
            this.sysGrpBxAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGrpBxAdmin.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysGrpBxAdmin.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBxAdmin.GroupBoxBorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.sysGrpBxAdmin.Location = new System.Drawing.Point(0, 0);
            this.sysGrpBxAdmin.Name = "sysGrpBxAdmin";
            this.sysGrpBxAdmin.Size = new System.Drawing.Size(726, 122);
            this.sysGrpBxAdmin.TabIndex = 2;
            this.sysGrpBxAdmin.TabStop = false;
            this.sysGrpBxAdmin.Text = "        Use Admin Credentials";
            // 
            // sysChkUseAdminCredential
            // 
            this.sysChkUseAdminCredential.AutoSize = true;
            this.sysChkUseAdminCredential.Location = new System.Drawing.Point(14, 1);
            this.sysChkUseAdminCredential.Name = "sysChkUseAdminCredential";
            this.sysChkUseAdminCredential.Size = new System.Drawing.Size(15, 14);
            this.sysChkUseAdminCredential.TabIndex = 28;
            this.sysChkUseAdminCredential.UseVisualStyleBackColor = true;
            this.sysChkUseAdminCredential.CheckedChanged += new System.EventHandler(this.sysChkUseAdminCredential_CheckedChanged);
            // 
            // syslblErrorServerVersion
            // 
            this.syslblErrorServerVersion.AutoSize = true;
            this.syslblErrorServerVersion.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.syslblErrorServerVersion.ForeColor = System.Drawing.Color.Red;
            this.syslblErrorServerVersion.Location = new System.Drawing.Point(351, 95);
            this.syslblErrorServerVersion.Movable = false;
            this.syslblErrorServerVersion.Name = "syslblErrorServerVersion";
            this.syslblErrorServerVersion.Size = new System.Drawing.Size(312, 13);
            this.syslblErrorServerVersion.TabIndex = 27;
            this.syslblErrorServerVersion.Text = "Make sure the outlook is configured  with Exchange server.";
            this.syslblErrorServerVersion.Visible = false;
            // 
            // sysLblServerVersion
            // 
            this.sysLblServerVersion.AutoSize = true;
            this.sysLblServerVersion.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblServerVersion.Location = new System.Drawing.Point(349, 69);
            this.sysLblServerVersion.Movable = false;
            this.sysLblServerVersion.Name = "sysLblServerVersion";
            this.sysLblServerVersion.Size = new System.Drawing.Size(55, 13);
            this.sysLblServerVersion.TabIndex = 26;
            this.sysLblServerVersion.Text = "sysLabel4";
            // 
            // sysLblAdminName
            // 
            this.sysLblAdminName.AutoSize = true;
            this.sysLblAdminName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblAdminName.Location = new System.Drawing.Point(7, 39);
            this.sysLblAdminName.Movable = false;
            this.sysLblAdminName.Name = "sysLblAdminName";
            this.sysLblAdminName.Size = new System.Drawing.Size(55, 13);
            this.sysLblAdminName.TabIndex = 24;
            this.sysLblAdminName.Text = "sysLabel3";
            // 
            // sysLblAdminPass
            // 
            this.sysLblAdminPass.AutoSize = true;
            this.sysLblAdminPass.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblAdminPass.Location = new System.Drawing.Point(7, 68);
            this.sysLblAdminPass.Movable = false;
            this.sysLblAdminPass.Name = "sysLblAdminPass";
            this.sysLblAdminPass.Size = new System.Drawing.Size(55, 13);
            this.sysLblAdminPass.TabIndex = 25;
            this.sysLblAdminPass.Text = "sysLabel4";
            // 
            // comBxExchangeVersion
            // 
            this.comBxExchangeVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBxExchangeVersion.FormattingEnabled = true;
            this.comBxExchangeVersion.Location = new System.Drawing.Point(444, 65);
            this.comBxExchangeVersion.Name = "comBxExchangeVersion";
            this.comBxExchangeVersion.Size = new System.Drawing.Size(141, 21);
            this.comBxExchangeVersion.TabIndex = 3;
            this.comBxExchangeVersion.SelectedIndexChanged += new System.EventHandler(this.comBxExchangeVersion_SelectedIndexChanged);
            // 
            // sysTxtBxAdminName
            // 
            this.sysTxtBxAdminName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.sysTxtBxAdminName.CueText = "administrator@YourDomain.com";
            this.sysTxtBxAdminName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysTxtBxAdminName.Location = new System.Drawing.Point(109, 36);
            this.sysTxtBxAdminName.Name = "sysTxtBxAdminName";
            this.sysTxtBxAdminName.Size = new System.Drawing.Size(207, 21);
            this.sysTxtBxAdminName.TabIndex = 1;
            // 
            // sysTxtBxAdminPass
            // 
            this.sysTxtBxAdminPass.CueText = null;
            this.sysTxtBxAdminPass.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysTxtBxAdminPass.Location = new System.Drawing.Point(109, 65);
            this.sysTxtBxAdminPass.Name = "sysTxtBxAdminPass";
            this.sysTxtBxAdminPass.Size = new System.Drawing.Size(207, 21);
            this.sysTxtBxAdminPass.TabIndex = 2;
            this.sysTxtBxAdminPass.UseSystemPasswordChar = true;
            // 
            // sysPnlIpAddress
            // 
            this.sysPnlIpAddress.BackColor = System.Drawing.Color.Transparent;
            this.sysPnlIpAddress.Controls.Add(this.sysGroupBox1);
            this.sysPnlIpAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlIpAddress.DoubleBuffer = false;
            this.sysPnlIpAddress.IsCurledEdge = false;
            this.sysPnlIpAddress.Location = new System.Drawing.Point(0, 122);
            this.sysPnlIpAddress.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlIpAddress.Movable = false;
            this.sysPnlIpAddress.Name = "sysPnlIpAddress";
            this.sysPnlIpAddress.PanelBorderColor = default(GalneVan.Tools.SysPanel.SysPanel.MyEnum);
            this.sysPnlIpAddress.Size = new System.Drawing.Size(726, 122);
            this.sysPnlIpAddress.TabIndex = 1;
            // 
            // sysGroupBox1
            // 
            this.sysGroupBox1.BackColor = System.Drawing.Color.White;
            this.sysGroupBox1.Controls.Add(this.sysADIPPicBx);
            this.sysGroupBox1.Controls.Add(this.sysServerIPPicBx);
            this.sysGroupBox1.Controls.Add(this.Mandatory_2);
            this.sysGroupBox1.Controls.Add(this.Mandatory);
            this.sysGroupBox1.Controls.Add(this.sysChkSubdomain);
            this.sysGroupBox1.Controls.Add(this.sysLblInvalidIP);
            this.sysGroupBox1.Controls.Add(this.sysLblServerIP);
            this.sysGroupBox1.Controls.Add(this.sysLblActDirIP);
            this.sysGroupBox1.Controls.Add(this.sysChkBxSame);
            this.sysGroupBox1.Controls.Add(this.sysTxtServerIP);
            this.sysGroupBox1.Controls.Add(this.sysTxtActDirIP);
            this.sysGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGroupBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysGroupBox1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox1.GroupBoxBorderColor = System.Drawing.Color.Empty;
            this.sysGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.sysGroupBox1.Name = "sysGroupBox1";
            this.sysGroupBox1.Size = new System.Drawing.Size(726, 122);
            this.sysGroupBox1.TabIndex = 0;
            this.sysGroupBox1.TabStop = false;
            this.sysGroupBox1.Text = "IP Address";
            // 
            // sysADIPPicBx
            // 
            this.sysADIPPicBx.Location = new System.Drawing.Point(322, 74);
            this.sysADIPPicBx.Name = "sysADIPPicBx";
            this.sysADIPPicBx.Size = new System.Drawing.Size(20, 21);
            this.sysADIPPicBx.TabIndex = 60;
            this.sysADIPPicBx.TabStop = false;
            // 
            // sysServerIPPicBx
            // 
            this.sysServerIPPicBx.Location = new System.Drawing.Point(322, 41);
            this.sysServerIPPicBx.Name = "sysServerIPPicBx";
            this.sysServerIPPicBx.Size = new System.Drawing.Size(20, 21);
            this.sysServerIPPicBx.TabIndex = 59;
            this.sysServerIPPicBx.TabStop = false;
            // 
            // Mandatory_2
            // 
            this.Mandatory_2.AutoSize = true;
            this.Mandatory_2.ForeColor = System.Drawing.Color.Red;
            this.Mandatory_2.Location = new System.Drawing.Point(109, 18);
            this.Mandatory_2.Name = "Mandatory_2";
            this.Mandatory_2.Size = new System.Drawing.Size(12, 13);
            this.Mandatory_2.TabIndex = 58;
            this.Mandatory_2.Text = "*";
            // 
            // Mandatory
            // 
            this.Mandatory.AutoSize = true;
            this.Mandatory.ForeColor = System.Drawing.Color.Red;
            this.Mandatory.Location = new System.Drawing.Point(91, 18);
            this.Mandatory.Name = "Mandatory";
            this.Mandatory.Size = new System.Drawing.Size(12, 13);
            this.Mandatory.TabIndex = 57;
            this.Mandatory.Text = "*";
            // 
            // sysChkSubdomain
            // 
            this.sysChkSubdomain.AutoSize = true;
            this.sysChkSubdomain.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.sysChkSubdomain.Location = new System.Drawing.Point(451, 78);
            this.sysChkSubdomain.Name = "sysChkSubdomain";
            this.sysChkSubdomain.Size = new System.Drawing.Size(162, 17);
            this.sysChkSubdomain.TabIndex = 6;
            this.sysChkSubdomain.Text = "Search within subdomains";
            this.sysChkSubdomain.UseVisualStyleBackColor = true;
            this.sysChkSubdomain.CheckedChanged += new System.EventHandler(this.sysChkSubdomain_CheckedChanged);
            // 
            // sysLblInvalidIP
            // 
            this.sysLblInvalidIP.AutoSize = true;
            this.sysLblInvalidIP.BackColor = System.Drawing.Color.White;
            this.sysLblInvalidIP.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblInvalidIP.ForeColor = System.Drawing.Color.Red;
            this.sysLblInvalidIP.Location = new System.Drawing.Point(346, 41);
            this.sysLblInvalidIP.Movable = false;
            this.sysLblInvalidIP.Name = "sysLblInvalidIP";
            this.sysLblInvalidIP.Size = new System.Drawing.Size(53, 13);
            this.sysLblInvalidIP.TabIndex = 56;
            this.sysLblInvalidIP.Text = "Invalid IP";
            this.sysLblInvalidIP.Visible = false;
            // 
            // sysLblServerIP
            // 
            this.sysLblServerIP.AutoSize = true;
            this.sysLblServerIP.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblServerIP.Location = new System.Drawing.Point(14, 41);
            this.sysLblServerIP.Movable = false;
            this.sysLblServerIP.Name = "sysLblServerIP";
            this.sysLblServerIP.Size = new System.Drawing.Size(55, 13);
            this.sysLblServerIP.TabIndex = 54;
            this.sysLblServerIP.Text = "sysLabel1";
            // 
            // sysLblActDirIP
            // 
            this.sysLblActDirIP.AutoSize = true;
            this.sysLblActDirIP.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblActDirIP.Location = new System.Drawing.Point(10, 80);
            this.sysLblActDirIP.Movable = false;
            this.sysLblActDirIP.Name = "sysLblActDirIP";
            this.sysLblActDirIP.Size = new System.Drawing.Size(55, 13);
            this.sysLblActDirIP.TabIndex = 55;
            this.sysLblActDirIP.Text = "sysLabel2";
            // 
            // sysChkBxSame
            // 
            this.sysChkBxSame.AutoSize = true;
            this.sysChkBxSame.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.sysChkBxSame.Location = new System.Drawing.Point(349, 78);
            this.sysChkBxSame.Name = "sysChkBxSame";
            this.sysChkBxSame.Size = new System.Drawing.Size(101, 17);
            this.sysChkBxSame.TabIndex = 5;
            this.sysChkBxSame.Text = "Same as above";
            this.sysChkBxSame.UseVisualStyleBackColor = true;
            this.sysChkBxSame.CheckedChanged += new System.EventHandler(this.sysChkBxSame_CheckedChanged);
            // 
            // sysTxtServerIP
            // 
            this.sysTxtServerIP.CueText = "255.255.255.255";
            this.sysTxtServerIP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysTxtServerIP.Location = new System.Drawing.Point(109, 41);
            this.sysTxtServerIP.MaxLength = 15;
            this.sysTxtServerIP.Name = "sysTxtServerIP";
            this.sysTxtServerIP.Size = new System.Drawing.Size(207, 21);
            this.sysTxtServerIP.TabIndex = 4;
            this.sysTxtServerIP.TextChanged += new System.EventHandler(this.sysTxtServerIP_TextChanged);
            this.sysTxtServerIP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sysTxtServerIP_KeyPress);
            this.sysTxtServerIP.Leave += new System.EventHandler(this.sysTxtServerIP_Leave);
            this.sysTxtServerIP.Validating += new System.ComponentModel.CancelEventHandler(this.sysTxtServerIP_Validating);
            this.sysTxtServerIP.Validated += new System.EventHandler(this.sysTxtServerIP_Validated);
            // 
            // sysTxtActDirIP
            // 
            this.sysTxtActDirIP.CueText = "255.255.255.255";
            this.sysTxtActDirIP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysTxtActDirIP.Location = new System.Drawing.Point(109, 76);
            this.sysTxtActDirIP.MaxLength = 15;
            this.sysTxtActDirIP.Name = "sysTxtActDirIP";
            this.sysTxtActDirIP.Size = new System.Drawing.Size(207, 21);
            this.sysTxtActDirIP.TabIndex = 6;
            this.sysTxtActDirIP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sysTxtActDirIP_KeyPress);
            this.sysTxtActDirIP.Leave += new System.EventHandler(this.sysTxtActDirIP_Leave);
            // 
            // sysLabel1
            // 
            this.sysLabel1.AutoSize = true;
            this.sysLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.sysLabel1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabel1.Location = new System.Drawing.Point(351, 29);
            this.sysLabel1.Movable = false;
            this.sysLabel1.Name = "sysLabel1";
            this.sysLabel1.Size = new System.Drawing.Size(154, 13);
            this.sysLabel1.TabIndex = 29;
            this.sysLabel1.Text = " User must be Impersonated.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.linkLabel1.Location = new System.Drawing.Point(500, 26);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(24, 17);
            this.linkLabel1.TabIndex = 30;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "[?]";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // LiveExchange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.sysExchangePanel);
            this.Name = "LiveExchange";
            this.Size = new System.Drawing.Size(726, 244);
            this.sysExchangePanel.ResumeLayout(false);
            this.sysTblPnlLiveExchange.ResumeLayout(false);
            this.sysPnlAdmin.ResumeLayout(false);
            this.sysGrpBxAdmin.ResumeLayout(false);
            this.sysGrpBxAdmin.PerformLayout();
            this.sysPnlIpAddress.ResumeLayout(false);
            this.sysGroupBox1.ResumeLayout(false);
            this.sysGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysADIPPicBx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysServerIPPicBx)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
