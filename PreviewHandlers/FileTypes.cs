using System;
using System.Collections.Generic;
using PreviewHandlers.Enums;
using PreviewHandlers.Interfaces;

namespace PreviewHandlers
{
    /// <summary>
    /// A group of file types read from PreviewFileTypes.xml.
    /// </summary>
    public class FileTypeGroup
    {
        public string GroupName { get; set; }
        public GroupTypes GroupType { get; set; }
        public bool ShowInExplorer { get; set; }
        public string HeaderName { get; set; }
    }

    /// <summary>
    /// One previewable extension ("*.pdf") with the control type that shows it.
    /// </summary>
    public class FileType
    {
        public string Description { get; set; }
        public string SearchCriteria { get; set; }
        public Type PreviewType { get; set; }
        public FileTypeGroup Group { get; set; }
    }

    /// <summary>
    /// A registered action class with its name, default flag and group types.
    /// </summary>
    public class ActionType
    {
        public ActionType(string p_strActionName, Type p_objAction, bool p_bIsDefaultAction)
        {
            ActionName = p_strActionName;
            Action = p_objAction;
            IsDefaultAction = p_bIsDefaultAction;
            ActionsGroupTypes = new List<GroupTypes>();
        }

        public string ActionName { get; private set; }
        public Type Action { get; private set; }
        public bool IsDefaultAction { get; private set; }
        public List<GroupTypes> ActionsGroupTypes { get; private set; }
    }

    /// <summary>
    /// What Preview_Object hands to an action: the object, its file type and the container.
    /// </summary>
    public class ActionParam
    {
        public PreviewParam _PreviewParams;
        public FileType _parFileType;
        public MainPreviewControl _Preview_Container;
    }
}
