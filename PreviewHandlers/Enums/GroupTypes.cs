namespace PreviewHandlers.Enums
{
    /// <summary>
    /// Kinds of entries a file type group describes; matched by name from PreviewFileTypes.xml.
    /// </summary>
    public enum GroupTypes
    {
        File,
        Drive,
        Folder,
        FolderUp
    }
}
