using System;
using ProtoBuf;

namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Identifies a folder inside a mailbox. Its unique key is "reader_mailbox_folder_type".
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class FolderID : MailboxID
	{
		[ProtoMember(1)]
		public MailboxID m_objMailboxId;
		[ProtoMember(2)]
		public string m_strFolderID;
		[ProtoMember(3)]
		public int m_FolderType;

		public FolderID()
		{
		}

		public FolderID( FolderID p_objFolderID) : base( p_objFolderID.m_objMailboxId)
		{
			m_objMailboxId = new MailboxID( p_objFolderID.m_objMailboxId);
			m_strFolderID = p_objFolderID.m_strFolderID;
			m_FolderType = p_objFolderID.m_FolderType;
		}

		public FolderID( string p_strReaderID , string p_strMailboxID , string p_strFolderID) : base( p_strReaderID , p_strMailboxID)
		{
			m_objMailboxId = new MailboxID( p_strReaderID , p_strMailboxID);
			m_strFolderID = p_strFolderID;
		}

		/// <summary>
		/// Two folder IDs are equal when their unique folder keys are equal.
		/// </summary>
		public override Boolean Equals( object obj)
		{
			FolderID objFolderID = obj as FolderID;
			return objFolderID != null && objFolderID.GetUniqueFolderID() == GetUniqueFolderID();
		}

		public override int GetHashCode()
		{
			return GetUniqueFolderID().GetHashCode();
		}

		public string GetUniqueFolderID()
		{
			return m_objMailboxId.GetUniqueID() + "_" + m_strFolderID + "_" + m_FolderType;
		}

		/// <summary>
		/// Rebuilds a FolderID from GetUniqueFolderID output; returns null unless the key splits
		/// on "_" into exactly four parts.
		/// </summary>
		public static FolderID GetFolderObject( string p_strUniqueFolderKey)
		{
			FolderID objFolderID = null;
			int iFolderType;
			string[] a_strParts = p_strUniqueFolderKey.Split( '_' );

			if ( a_strParts.Length == 4 && int.TryParse( a_strParts[3], out iFolderType ) )
			{
				objFolderID = new FolderID( a_strParts[0], a_strParts[1], a_strParts[2] );
				objFolderID.m_FolderType = iFolderType;
			}
			return objFolderID;
		}
	}
}
