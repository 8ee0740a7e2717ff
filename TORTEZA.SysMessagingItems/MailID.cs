/*
 * Identifies a mail item by its folder plus a mail ID string, which is stored both as m_strMailID
 * and as the inherited generic ID. GetUniqueID joins the folder's unique ID and the mail ID with
 * an underscore, and GetMailIDObject parses such a string back. Two MailIDs are equal only when
 * they are the exact same type with equal folders and mail IDs.
 */
using System;
using ProtoBuf;
using System.Linq;


namespace TORTEZA.SysMessagingItems
{
	[Serializable]
	[ProtoContract]
	public class MailID : GenericItemID
	{
		[ProtoMember(1)]
		public string m_strMailID;

		public MailID()
		{
		}

		public MailID( MailID p_objMailID)
		{
			m_objFolderID = new FolderID(p_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID, p_objMailID.m_strMailID, p_objMailID.m_objFolderID.m_strFolderID);
			// The new FolderID shares the source's MailboxID object rather than a copy, so a later
			// change through one is seen by both.
			m_objFolderID.m_objMailboxId = p_objMailID.m_objFolderID.m_objMailboxId;
			m_objFolderID.m_strFolderID = p_objMailID.m_objFolderID.m_strFolderID;
			m_objFolderID.m_FolderType = p_objMailID.m_objFolderID.m_FolderType;
			m_strGenericID = p_objMailID.m_strMailID;
			m_strMailID = p_objMailID.m_strMailID;
		}

		public MailID( string p_strReaderID , string p_strMailboxID , string p_strFolderID , string p_strMailID )
		{
			m_objFolderID = new FolderID( p_strReaderID ,  p_strMailboxID , p_strFolderID );
			// This overload always records the folder as INBOX; use the overload that takes a
			// FolderType for any other folder.
			m_objFolderID.m_FolderType = ( int )FolderType.INBOX;
			m_strGenericID = p_strMailID;
			m_strMailID = p_strMailID;
		}

		public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, FolderType p_objFolderType)
		{
			m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
			m_objFolderID.m_FolderType = ( int ) p_objFolderType;
			m_strGenericID = p_strMailID;
			m_strMailID = p_strMailID;
		}


		public override Boolean Equals( object obj)
		{
			if ( obj == null || obj.GetType() != typeof( MailID ) )
			{ 
				return false;
			}

			MailID objMailID = ( MailID )obj;
			
			if ( m_objFolderID.Equals(objMailID.m_objFolderID) && objMailID.m_strMailID.Equals( m_strMailID ) )
			{
				return true;
			}

			return false;
		}

		public string GetUniqueID()
		{
			return m_objFolderID.GetUniqueFolderID() + "_" + m_strMailID;
		}

		public static MailID GetMailIDObject(string p_strUniqueID)
		{

			MailID objMailID = null;
			char chFromFolderID = '_';
			string strFolderID = string.Empty;


			if ( p_strUniqueID.Contains( chFromFolderID.ToString() ) == true )
			{
				string[] a_strUniqueIDArr = p_strUniqueID.Split( chFromFolderID );

				// Only a string that splits into exactly five parts on '_' is parsed; anything
				// else, including an ID piece that itself holds an underscore, yields null.
				if ( a_strUniqueIDArr.Length == 5 )
				{
					objMailID = new MailID();

					// For example, "a_b_c_d_e" gives the folder string "a_b_c_d" and the mail ID
					// "e".
					strFolderID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(chFromFolderID));
					objMailID.m_objFolderID = FolderID.GetFolderObject( strFolderID );

					objMailID.m_strGenericID = a_strUniqueIDArr[a_strUniqueIDArr.Length - 1];
					objMailID.m_strMailID = a_strUniqueIDArr[a_strUniqueIDArr.Length - 1];
				}
			}

			return objMailID;
		}

	}
}
