using System;
using PreviewHandlers.Enums;

namespace PreviewHandlers.Attributes
{
    /// <summary>
    /// Names an action, marks whether it is the default one and lists the group types it serves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ActionAttributes : Attribute
    {
        public ActionAttributes(string p_strActionName, bool p_bIsDefaultAction, params GroupTypes[] p_objGroupTypes)
        {
            ActionName = p_strActionName;
            IsDefaultAction = p_bIsDefaultAction;
            ActionsGroupTypes = p_objGroupTypes;
        }

        public string ActionName { get; private set; }
        public bool IsDefaultAction { get; private set; }
        public GroupTypes[] ActionsGroupTypes { get; private set; }
    }
}
