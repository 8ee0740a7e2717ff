// STAND-IN for MailBee.NET (MailBee.Outlook.MsgConvert and MailBee.Mime.MailMessage), which is
// not available here. Its licence check refuses every key, as with a missing licence, so no
// MsgConvert can be made.
using System;
using System.Collections.Generic;

namespace MailBee
{
    public class MailBeeLicenseException : Exception
    {
        public MailBeeLicenseException(string p_strMessage) : base(p_strMessage) { }
    }
}

namespace MailBee.Outlook
{
    public class MsgConvert
    {
        public static string LicenseKey { get; set; }

        public MsgConvert()
        {
            throw new MailBeeLicenseException("The licence key is not valid.");
        }

        public MailBee.Mime.MailMessage MsgToMailMessage(string p_strMsgPath)
        {
            throw new MailBeeLicenseException("The licence key is not valid.");
        }

        public void MailMessageToMsg(MailBee.Mime.MailMessage p_objMessage, string p_strMsgPath)
        {
            throw new MailBeeLicenseException("The licence key is not valid.");
        }
    }
}

namespace MailBee.Mime
{
    public class MailMessage
    {
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public DateTime DateSent { get; set; }
    }
}
