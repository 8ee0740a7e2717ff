// STAND-IN for Aspose.Email.Mapi (a paid library that is not used here). Only the members that
// the MSG writer calls exist. MsgKit writes the .msg; the fixed-size values that MsgKit fills in
// itself while saving (times, message flags) are then written over with OpenMcdf.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MsgKit;
using MsgKit.Enums;
using OpenMcdf;

namespace Aspose.Email.Mapi
{
    public enum MapiPropertyType { PT_MV_UNICODE = 0x101F }

    [Flags]
    public enum MapiMessageFlags { MSGFLAG_READ = 0x0001 }

    public class MapiConversionOptions
    {
        public static readonly MapiConversionOptions ASCIIFormat = new MapiConversionOptions();
    }

    /// <summary>
    /// Property tags: the property id in the high 16 bits, its type in the low 16 bits. String
    /// data handed in as bytes is taken as UTF-16.
    /// </summary>
    public static class MapiPropertyTag
    {
        public const long PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001F;
        public const long PR_CREATION_TIME = 0x30070040;
        public const long PR_LAST_MODIFICATION_TIME = 0x30080040;
        public const long PR_KEYWORD = 0x3A0B001E;
        public const long PR_KEYWORD_W = 0x3A0B001F;
    }

    public class MapiProperty
    {
        public MapiProperty(long p_lTag, byte[] p_objData) { Tag = p_lTag; Value = p_objData; }
        public MapiProperty(long p_lTag, string[] p_objValues) { Tag = p_lTag; Value = p_objValues; }

        public long Tag { get; private set; }
        internal object Value { get; private set; }
    }

    /// <summary>
    /// Named properties: their ids come from here, and each is written under its name's set.
    /// </summary>
    public class MapiNamedPropertyMappingStorage
    {
        private int m_iNextId = 0x8000;
        internal readonly Dictionary<long, NamedPropertyTag> Mappings = new Dictionary<long, NamedPropertyTag>();

        public long GetNextAvailablePropertyId(MapiPropertyType p_objType)
        {
            return ((long)m_iNextId++ << 16) | (long)p_objType;
        }

        public void AddNamedPropertyMapping(MapiProperty p_objProperty, string p_strName, Guid p_objGuid)
        {
            Mappings[p_objProperty.Tag] = new NamedPropertyTag((ushort)(p_objProperty.Tag >> 16), p_strName, p_objGuid, (PropertyType)(p_objProperty.Tag & 0xFFFF));
        }
    }

    public class FollowUpOptions
    {
        public FollowUpOptions(string p_strFlagRequest, DateTime p_dtStartDate, DateTime p_dtDueDate)
        {
            FlagRequest = p_strFlagRequest;
            StartDate = p_dtStartDate;
            DueDate = p_dtDueDate;
        }

        internal string FlagRequest;
        internal DateTime StartDate;
        internal DateTime DueDate;
    }

    public static class FollowUpManager
    {
        /// <summary>
        /// This stub only stores the options on the message, and Save writes the follow-up
        /// properties later, whereas Aspose.Email sets those properties on the message when this is
        /// called.
        /// </summary>
        public static void SetOptions(MapiMessage p_objMessage, FollowUpOptions p_objOptions)
        {
            p_objMessage.FollowUp = p_objOptions;
        }
    }

    public class MapiMessage : IDisposable
    {
        private static readonly Guid PSETID_COMMON = new Guid("00062008-0000-0000-C000-000000000046");
        private const ushort PR_SENSITIVITY = 0x0036, PR_MESSAGE_FLAGS = 0x0E07, PR_FLAG_STATUS = 0x1090;
        private const int FLAG_STATUS_FLAGGED = 2;

        private readonly MailMessage m_objMail;
        private readonly Dictionary<long, MapiProperty> m_objProperties = new Dictionary<long, MapiProperty>();
        internal FollowUpOptions FollowUp;

        private MapiMessage(MailMessage p_objMail)
        {
            m_objMail = p_objMail;
        }

        /// <summary>
        /// The conversion options are ignored and only a reference to the MailMessage is kept; its
        /// values are read when Save runs, so changes made to it before then still reach the file,
        /// while Aspose.Email converts the mail into MAPI properties at this call.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage p_objMail, MapiConversionOptions p_objOptions)
        {
            return new MapiMessage(p_objMail);
        }

        public string SentRepresentingEmailAddress { get; set; }
        public string SentRepresentingName { get; set; }
        public MapiNamedPropertyMappingStorage NamedPropertyMapping { get; } = new MapiNamedPropertyMappingStorage();
        public MapiMessageFlags Flags { get; private set; }

        public void SetProperty(MapiProperty p_objProperty) { m_objProperties[p_objProperty.Tag] = p_objProperty; }

        public void SetMessageFlags(MapiMessageFlags p_objFlags) { Flags = p_objFlags; }

        /// <summary>
        /// The SaveOptions argument is ignored here; MsgKit writes the file and WriteFixedValues
        /// then rewrites the fixed-size values in it.
        /// </summary>
        public void Save(string p_strPath, SaveOptions p_objOptions)
        {
            Dictionary<uint, byte[]> objFixedValues = new Dictionary<uint, byte[]>();
            Sender objSender = new Sender(m_objMail.From?.Address ?? string.Empty, m_objMail.From?.DisplayName ?? string.Empty);
            Representing objRepresenting = string.IsNullOrEmpty(SentRepresentingEmailAddress) && string.IsNullOrEmpty(SentRepresentingName) ? null
                : new Representing(SentRepresentingEmailAddress ?? string.Empty, SentRepresentingName ?? string.Empty);
            using (MsgKit.Email objEmail = new MsgKit.Email(objSender, objRepresenting, m_objMail.Subject ?? string.Empty))
            {
                foreach (MailAddress objTo in m_objMail.To) objEmail.Recipients.AddTo(objTo.Address, objTo.DisplayName);
                foreach (MailAddress objCc in m_objMail.CC) objEmail.Recipients.AddCc(objCc.Address, objCc.DisplayName);
                foreach (MailAddress objBcc in m_objMail.Bcc) objEmail.Recipients.AddBcc(objBcc.Address, objBcc.DisplayName);
                foreach (MailAddress objReplyTo in m_objMail.ReplyToList) objEmail.ReplyToRecipients.AddTo(objReplyTo.Address, objReplyTo.DisplayName);
                objEmail.BodyText = m_objMail.Body;
                if (m_objMail.IsBodyHtml)
                    objEmail.BodyHtml = m_objMail.HtmlBody;
                objEmail.Importance = m_objMail.Priority == MailPriority.High ? MessageImportance.IMPORTANCE_HIGH
                    : m_objMail.Priority == MailPriority.Low ? MessageImportance.IMPORTANCE_LOW : MessageImportance.IMPORTANCE_NORMAL;
                if (m_objMail.Date != DateTimeOffset.MinValue)
                    objEmail.SentOn = m_objMail.Date.UtcDateTime;
                foreach (KeyValuePair<string, byte[]> objAttachment in m_objMail.Attachments)
                    objEmail.Attachments.Add(new MemoryStream(objAttachment.Value), objAttachment.Key);
                foreach (LinkedResource objResource in m_objMail.LinkedResources)
                    objEmail.Attachments.Add(new MemoryStream(MailMessage.ContentOf(objResource.Part)), objResource.ContentType.Name ?? objResource.ContentId, -1, true, objResource.ContentId);

                AddTopLevel(objEmail, objFixedValues, PR_SENSITIVITY, PropertyType.PT_LONG, (int)m_objMail.Sensitivity);
                AddTopLevel(objEmail, objFixedValues, PR_MESSAGE_FLAGS, PropertyType.PT_LONG, (int)Flags);
                foreach (MapiProperty objProperty in m_objProperties.Values)
                {
                    PropertyType objType = (PropertyType)(objProperty.Tag & 0xFFFF);
                    object objValue = ToValue(objType, objProperty.Value);
                    NamedPropertyTag objNamed;
                    if (objProperty.Tag == MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS)
                        objEmail.TransportMessageHeadersText = (string)objValue;
                    else if (NamedPropertyMapping.Mappings.TryGetValue(objProperty.Tag, out objNamed))
                        objEmail.AddProperty(objNamed, objValue);
                    else
                        AddTopLevel(objEmail, objFixedValues, (ushort)(objProperty.Tag >> 16), objType, objValue);
                }
                if (FollowUp != null)
                {
                    objEmail.AddProperty(new NamedPropertyTag(0x8530, "PidLidFlagRequest", PSETID_COMMON, PropertyType.PT_UNICODE), FollowUp.FlagRequest);
                    if (FollowUp.StartDate != DateTime.MinValue)
                        objEmail.AddProperty(NamedPropertyTags.PidLidTaskStartDate, FollowUp.StartDate);
                    if (FollowUp.DueDate != DateTime.MinValue)
                        objEmail.AddProperty(NamedPropertyTags.PidLidTaskDueDate, FollowUp.DueDate);
                    AddTopLevel(objEmail, objFixedValues, PR_FLAG_STATUS, PropertyType.PT_LONG, FLAG_STATUS_FLAGGED);
                }
                objEmail.Save(p_strPath);
            }
            WriteFixedValues(p_strPath, objFixedValues);
        }

        private static object ToValue(PropertyType p_objType, object p_objRaw)
        {
            byte[] objBytes = p_objRaw as byte[];
            if (objBytes == null)
                return p_objRaw;
            switch (p_objType)
            {
                case PropertyType.PT_UNICODE:
                case PropertyType.PT_STRING8:
                    return System.Text.Encoding.Unicode.GetString(objBytes);
                case PropertyType.PT_SYSTIME:
                    return DateTime.FromFileTimeUtc(BitConverter.ToInt64(objBytes, 0));
                default:
                    return objBytes;
            }
        }

        /// <summary>
        /// Adds a top-level property; a fixed-size one is also kept to be written over the value
        /// that MsgKit itself fills in while saving.
        /// </summary>
        private static void AddTopLevel(MsgKit.Email p_objEmail, Dictionary<uint, byte[]> p_objFixedValues, ushort p_iId, PropertyType p_objType, object p_objValue)
        {
            PropertyTags.PropertyTag objTag = (PropertyTags.PropertyTag)Activator.CreateInstance(typeof(PropertyTags.PropertyTag),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { p_iId, p_objType }, null);
            p_objEmail.AddProperty(objTag, p_objValue);
            uint iTag = ((uint)p_iId << 16) | (ushort)p_objType;
            if (p_objType == PropertyType.PT_LONG)
                p_objFixedValues[iTag] = BitConverter.GetBytes((long)(int)p_objValue);
            else if (p_objType == PropertyType.PT_SYSTIME)
                p_objFixedValues[iTag] = BitConverter.GetBytes(((DateTime)p_objValue).ToFileTimeUtc());
        }

        /// <summary>
        /// Writes the fixed-size values into the message's property stream, whose entries of 16
        /// bytes (tag, flags, value) follow a 32-byte header.
        /// </summary>
        private static void WriteFixedValues(string p_strPath, Dictionary<uint, byte[]> p_objFixedValues)
        {
            using (RootStorage objRoot = RootStorage.Open(p_strPath, FileMode.Open))
            using (CfbStream objStream = objRoot.OpenStream("__properties_version1.0"))
            {
                byte[] objData = new byte[objStream.Length];
                objStream.Read(objData, 0, objData.Length);
                for (int iEntry = 32; iEntry + 16 <= objData.Length; iEntry += 16)
                {
                    byte[] objValue;
                    if (p_objFixedValues.TryGetValue(BitConverter.ToUInt32(objData, iEntry), out objValue))
                        Array.Copy(objValue, 0, objData, iEntry + 8, 8);
                }
                objStream.Position = 0;
                objStream.Write(objData, 0, objData.Length);
                objStream.Flush();
                objRoot.Flush(true);
            }
        }

        public void Dispose()
        {
        }
    }
}
