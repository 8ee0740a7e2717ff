using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>
    /// One item to write, with where and under which name.
    /// </summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem { get; set; }
        public string DestinationFolderPath { get; set; }
        public string DestinationFileNameWithoutExtension { get; set; }
        /// <summary>
        /// Short folder that takes files whose full path would be too long.
        /// </summary>
        public string ShortFolderPath { get; set; }
        /// <summary>
        /// Folder for temporary files of the conversion.
        /// </summary>
        public string TempStorageFolderPath { get; set; }
        /// <summary>
        /// Set when the product runs as a demo; null otherwise.
        /// </summary>
        public DemoLimitationDetails demoLimitationDetails { get; set; }
    }

    /// <summary>
    /// What a demo version adds to each written item.
    /// </summary>
    public class DemoLimitationDetails
    {
        public string HTMLDEMOTEXT { get; set; }
        public bool IS_DEMO_VERSION { get; set; }
    }

    public enum ItemType
    {
        EML
    }

    /// <summary>
    /// The item an export event reports.
    /// </summary>
    public class ItemInfo
    {
        public string FolderPath { get; set; }
        public string ReaderID { get; set; }
        public string Subject { get; set; }
        public ItemType Type { get; set; }
    }

    /// <summary>
    /// A file written under another name than the one asked for.
    /// </summary>
    public class ExportFileInfo
    {
        public string OriginalFileName { get; set; }
        public string ChangedFileName { get; set; }
    }
}
