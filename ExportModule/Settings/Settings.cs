using System;
using System.IO;

namespace ExportModule.Settings
{
    /// <summary>
    /// Attribute names of the export settings file, and its path.
    /// </summary>
    public static class XMLDoc
    {
        public const string m_strAttribForeColor = "ForeColor";
        public const string m_strAttribFont = "Font";
        public const string m_strAttribDisplayName = "DisplayName";
        public const string m_strAttribValue = "Value";
        public const string m_strAttribName = "Name";
        /// <summary>
        /// The display text of a server version item inside a Live Exchange element.
        /// </summary>
        public const string m_strAttribDisplyValue = "DisplyValue";
        /// <summary>
        /// The display text of a server version item of the settings file's own list.
        /// </summary>
        public const string m_strAttribDisplayValue = "DisplayValue";

        /// <summary>
        /// The export settings file beside the program.
        /// </summary>
        public static readonly string m_strBasicExportSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "BasicExportSettings.xml");
    }

    /// <summary>
    /// Settings chosen for the export.
    /// </summary>
    public static class GeneralSettings
    {
        /// <summary>
        /// Saved Live Exchange connection, or null when none is saved.
        /// </summary>
        public static ExchangeUserCredentials m_objExchangeUserCredentials;
        public static bool ExportToExchangServer2003;
        public static bool m_useImpersonationExch;
        public static bool m_boolSearchInSubdomain;
    }

    /// <summary>
    /// Whether the settings entered are invalid.
    /// </summary>
    public static class Constant
    {
        public static bool m_IsExchangeSettingsInvalid;
        public static bool m_IsInvalidSettings;
    }

    /// <summary>
    /// A Live Exchange connection: the server and directory addresses, the subdomain search and
    /// the admin account.
    /// </summary>
    public class ExchangeUserCredentials
    {
        public string ExchangeServerIP { get; set; }
        public string ExchangeActDirIP { get; set; }
        public bool SearchInSubDomain { get; set; }
        public UserCredential UserAdmin { get; set; }
    }

    public class UserCredential
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
