using log4net;

namespace TORTEZA.SysMessagingHelper
{
    /// <summary>
    /// Shared settings of the MSG writer.
    /// </summary>
    public static class MessageClass
    {
        public static readonly ILog ObjLogger = LogManager.GetLogger("MSGWriter");

        /// <summary>
        /// The MailBee licence key. None exists here.
        /// </summary>
        public static string RegKey
        {
            get { return string.Empty; }
        }

        public static string DEMO_HTML_TEXT { get; set; }
        public static bool IsDemoVersion { get; set; }

        public static string FileExtension
        {
            get { return ".msg"; }
        }
    }
}
