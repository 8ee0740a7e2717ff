using System;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Called with the item that a writer exported, or failed to export.
    /// </summary>
    public delegate void ExportItemEventHandler(ItemInfo p_objItemInfo);

    /// <summary>
    /// Called when the destination drive has no room for the next item.
    /// </summary>
    public delegate void ExportDriveFullEventHandler();

    /// <summary>
    /// Makes the writer of one output format.
    /// </summary>
    public abstract class IWriterFactory
    {
        public abstract IWriter CreateInstance(CreateWriterParams p_objCreateParam);
    }

    /// <summary>
    /// The contract of every writer: folders are added first, then their items; each item is
    /// reported through the events as exported or failed.
    /// </summary>
    public abstract class IWriter
    {
        public event ExportItemEventHandler OnExportSuccess;
        public event ExportItemEventHandler OnExportFailure;
        public event ExportDriveFullEventHandler OnExportDriveFull;

        public abstract bool AddFolder(Folder p_objFolder);
        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objCreateParamsItem);
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objCreateParams);
        public abstract Guid GetWriterID();
        public abstract void Release();

        protected void RaiseOnExportSuccess(ItemInfo p_objItemInfo)
        {
            OnExportSuccess?.Invoke(p_objItemInfo);
        }

        protected void RaiseOnExportFailure(ItemInfo p_objItemInfo)
        {
            OnExportFailure?.Invoke(p_objItemInfo);
        }

        protected void RaiseOnExportDriveFull()
        {
            OnExportDriveFull?.Invoke();
        }
    }
}
