namespace PreviewHandlers.AbstractClasses
{
    /// <summary>
    /// Base of the preview actions. MainPreviewControl registers every direct subclass of this
    /// assembly that carries ActionAttributes, and runs the default one.
    /// </summary>
    public abstract class Action
    {
        /// <summary>
        /// Shows the file at p_strFilePath in the container. p_objFileType is null when no file
        /// type matched the file's extension.
        /// </summary>
        public abstract void DoAction(string p_strFilePath, FileType p_objFileType, MainPreviewControl p_objContainer);

        /// <summary>
        /// Shows the object of the parameters in their container.
        /// </summary>
        public abstract void DoActionParam(ActionParam p_objActionParam);
    }
}
