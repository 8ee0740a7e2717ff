namespace PreviewHandlers.Interfaces
{
    /// <summary>
    /// An object to preview, with the extension (".eml") that selects its file type.
    /// </summary>
    public class PreviewParam
    {
        public object m_Preview_object;
        public string m_preview_extension;
    }

    /// <summary>
    /// The contract every preview control shares: show a file, or show an object.
    /// </summary>
    public interface IPreviewControl
    {
        void ShowFile(string p_strFilePath);
        void ShowObject(PreviewParam p_objPreviewParam);
    }
}
