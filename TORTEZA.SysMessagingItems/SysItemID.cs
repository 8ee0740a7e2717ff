/*
 * Identifiers for mailbox items, each pairing a FolderID with an item ID and joining them with '_'
 * into one unique string that can be parsed back. GenericItemID holds the folder and generic ID as
 * a protobuf contract. ContactID and AppointmentID each keep their own ID field equal to
 * m_strGenericID and provide a static parser that reverses GetUniqueID, leaving the folder part to
 * FolderID. AppointmentID also compares by value, and DistListEntry is a plain record of strings.
 */
using System;
using System.Linq;

namespace TORTEZA.SysMessagingItems
{
    using ProtoBuf;

    /// <summary>
    /// Only MailID and FolderID are registered as protobuf subtypes, under tags 12 and 15;
    /// ContactID and AppointmentID below are marked [Serializable] instead.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(12, typeof(MailID))]
    [ProtoInclude(15, typeof(FolderID))]
    public abstract class GenericItemID
    {
        [ProtoMember(1)]
        public FolderID m_objFolderID;

        [ProtoMember(2)]
        public string m_strGenericID;

        [ProtoMember(3)]
        public string m_strUniqueGenericID;

        /// <summary>
        /// Appends the item ID after the folder's own unique ID, so the result holds one more '_'
        /// than the folder string.
        /// </summary>
        public string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + m_strGenericID;
        }
    }

    [Serializable]
    public class ContactID : GenericItemID
    {
        public string strContactID;

        public ContactID()
        {
        }

        public ContactID(ContactID p_objContactID)
        {
            // Makes a new FolderID from the source instead of sharing it, then copies the folder
            // type across.
            m_objFolderID = new FolderID(p_objContactID.m_objFolderID);
            m_objFolderID.m_FolderType = p_objContactID.m_objFolderID.m_FolderType;
            m_strGenericID = strContactID = p_objContactID.strContactID;
        }

        // Constructor for manually imported data
        public ContactID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strContactID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            // Imported contacts always get folder type 7, whatever folder they came from.
            m_objFolderID.m_FolderType = 7;
            m_strGenericID = strContactID = p_strContactID;
        }

        // For getting back folder specific ContactId from generic folder id
        public ContactID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strContactID, FolderType p_objFolderType)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = (int)p_objFolderType;
            m_strGenericID = strContactID = p_strContactID;
        }

        /// <summary>
        /// This hides the base method rather than overriding it, so a call through a GenericItemID
        /// reference uses m_strGenericID instead; every constructor here sets both fields to the
        /// same value.
        /// </summary>
        public string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + strContactID;
        }

        public static ContactID GetContactIDObject(string p_strUniqueID)
        {
            ContactID objContactID = null;

            char cDelimiter = '_';
            string strFolderID = string.Empty;

            // Returns null if the string has no '_' or does not split into exactly five parts, so
            // an item ID that itself contains '_' cannot be parsed.
            if (p_strUniqueID.Contains(cDelimiter.ToString()))
            {
                string[] a_strUniqueIDArr = p_strUniqueID.Split(new char[] { cDelimiter });

                if (a_strUniqueIDArr.Length == 5)
                {
                    objContactID = new ContactID();
                    // Everything before the last '_' is the folder ID and the last part is the
                    // contact ID; for "a_b_c_d_e" the folder string is "a_b_c_d" and the contact
                    // ID is "e".
                    strFolderID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(cDelimiter));

                    objContactID.m_objFolderID = FolderID.GetFolderObject(strFolderID);
                    objContactID.m_strGenericID = objContactID.strContactID = a_strUniqueIDArr[a_strUniqueIDArr.Length - 1];
                }
            }
            return objContactID;
        }
    }


    [Serializable]
    public class AppointmentID : GenericItemID
    {
        public string strCalendarID;

        public AppointmentID()
        {
        }

        public AppointmentID(AppointmentID p_objAppointmentID)
        {
            m_objFolderID = new FolderID(p_objAppointmentID.m_objFolderID);
            m_objFolderID.m_FolderType = p_objAppointmentID.m_objFolderID.m_FolderType;
            m_strGenericID = strCalendarID = p_objAppointmentID.strCalendarID;
        }

        // Constructor for manually imported data
        public AppointmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strCalendarID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            // Imported appointments always get folder type 1.
            m_objFolderID.m_FolderType = 1;
            m_strGenericID = strCalendarID = p_strCalendarID;
        }

        // For getting back folder specific AppointmentId from generic folder id
        public AppointmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strCalendarID, FolderType p_objFolderType)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = (int)p_objFolderType;
            m_strGenericID = strCalendarID = p_strCalendarID;
        }

        public string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + strCalendarID;
        }

        /// <summary>
        /// Parses like GetContactIDObject: exactly five '_'-separated parts, or null.
        /// </summary>
        public static AppointmentID GetAppointmentIDObject(string p_strUniqueID)
        {
            AppointmentID objAppointmentID = null;

            char cDelimiter = '_';
            string strFolderID = string.Empty;

            if (p_strUniqueID.Contains(cDelimiter.ToString()))
            {
                string[] a_strUniqueIDArr = p_strUniqueID.Split(new char[] { cDelimiter });

                if (a_strUniqueIDArr.Length == 5)
                {
                    objAppointmentID = new AppointmentID();
                    strFolderID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(cDelimiter));

                    objAppointmentID.m_objFolderID = FolderID.GetFolderObject(strFolderID);
                    objAppointmentID.m_strGenericID = objAppointmentID.strCalendarID = a_strUniqueIDArr[a_strUniqueIDArr.Length - 1];
                }
            }
            return objAppointmentID;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact type, so an instance of a subclass never equals an AppointmentID.
            if (obj == null || obj.GetType() != typeof(AppointmentID))
            {
                return false;
            }

            var objId = (AppointmentID)obj;
            // The static Equals copes with either folder being null before calling FolderID's
            // Equals; the item is compared by strCalendarID, not by m_strGenericID.
            if (Equals(m_objFolderID, objId.m_objFolderID) && string.Equals(objId.strCalendarID, strCalendarID))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Plain serializable holder for one member of a distribution list; every field is a string and
    /// none is set by the constructor.
    /// </summary>
    [Serializable]
    public class DistListEntry
    {
        public string Name;
        public string flags;
        public string Type;
        public string EmailID;
        public string EntryID;

        public DistListEntry()
        {
        }
    }
}
