/*
 * Identifies a mailbox by reader ID and mailbox ID, and serves as the protobuf base of FolderID,
 * which is carried as subtype field 14. Equality and hashing both rest on these two strings.
 */
using System;
using ProtoBuf;

namespace TORTEZA.SysMessagingItems
{
	[Serializable]
	[ProtoContract]
	[ProtoInclude(14, typeof(FolderID))]
	public class MailboxID
	{
		[ProtoMember(1)]
		public string m_strReaderID;
		[ProtoMember(2)]
		public string m_strMailboxID;

		public MailboxID()
		{
			m_strReaderID = null;
			m_strMailboxID = null;
		}

		public MailboxID( MailboxID p_objMailboxID)
		{
			m_strReaderID = p_objMailboxID.m_strReaderID;
			m_strMailboxID = p_objMailboxID.m_strMailboxID; 
		}

		public MailboxID( string p_strReaderID , string p_strMailboxID)
		{
			m_strReaderID = p_strReaderID;
			m_strMailboxID = p_strMailboxID;
		}

		public override Boolean Equals( object obj)
		{
			// The exact type check means a FolderID never equals a plain MailboxID, even when both
			// strings match.
			if ( obj == null || obj.GetType() != typeof( MailboxID ) )
			{ 
				return false;
			}

			MailboxID objMailBoxID = ( MailboxID )obj;
			
			// Null mailbox or reader strings compare as values, so they give false, not an
			// exception.
			if (string.Equals(objMailBoxID.m_strMailboxID, m_strMailboxID) && string.Equals(objMailBoxID.m_strReaderID, m_strReaderID))
			{
				return true;
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Equal objects build the same "reader_mailbox" string, so they hash alike; null parts
			// are joined as empty text.
			return GetUniqueID().GetHashCode();
		}

		public string GetUniqueID()
		{
			return m_strReaderID + "_" + m_strMailboxID;
		}
	}
}
