/*
 * Serializable record pairing a mailbox's ID with its name and a public-store flag; the
 * parameterless constructor leaves the ID null and the flag false.
 */
using ProtoBuf;
using System;

namespace TORTEZA.SysMessagingItems
{
	[Serializable]
	[ProtoContract]
	public class Mailbox
	{
		[ProtoMember(1)]
		public string m_strMailboxName;
		[ProtoMember(2)]
		public MailboxID m_objMailboxID;
		[ProtoMember(3)]
		public Boolean m_isPublicStore;

		public Mailbox()
		{
			m_strMailboxName = string.Empty;
		}

		public Mailbox( MailboxID p_objMailboxID , string p_strMailboxName)
		{
			m_objMailboxID = p_objMailboxID;
			m_strMailboxName = p_strMailboxName;
		}  
	}
}
