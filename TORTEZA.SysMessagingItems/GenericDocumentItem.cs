namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// File details shared by every document item.
    /// </summary>
    public abstract class GenericDocumentItem
    {
        public string Name { get; protected set; }
        public string FolderPath { get; protected set; }
        public string Created { get; protected set; }
        public string Modified { get; protected set; }
        public string LastOpened { get; protected set; }
        public long Size { get; protected set; }
        public long SizeOnDisk { get; protected set; }
        public DocumentType Type { get; protected set; }

        /// <summary>
        /// Copies the item-specific values of another item of the same kind.
        /// </summary>
        public abstract bool Clone(object source);
    }
}
