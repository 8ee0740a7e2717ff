/*
 * Both entry points build a preview control by reflection from the file type and let it load the
 * file or object through IPreviewControl. Only then do they swap it into the container's preview
 * panel, disposing whatever was shown there.
 */
using System;
using System.Windows.Forms;
using PreviewHandlers.Attributes;
using PreviewHandlers.Enums;
using PreviewHandlers.Interfaces;
using PreviewHandlers.PreviewControls;
using Action = PreviewHandlers.AbstractClasses.Action;

namespace PreviewHandlers.Actions
{
    /// <summary>
    /// The default action: creates the preview control that the file type names (HTMLPreview
    /// when none matched), lets it show the file or object, and puts it into the container's
    /// panel in place of the control shown before.
    /// </summary>
    [ActionAttributes("Preview", true, GroupTypes.File)]
    public class ShowPreviewAction : Action
    {
        /// <summary>
        /// The container needs a direct child with this name; without one the lookup yields null
        /// and ShowInPanel throws.
        /// </summary>
        private const string PANEL_NAME = "pnlPreview";

        public override void DoAction(string p_strFilePath, FileType p_objFileType, MainPreviewControl p_objContainer)
        {
            Control objControl = CreatePreviewControl(p_objFileType);
            ((IPreviewControl)objControl).ShowFile(p_strFilePath);
            ShowInPanel(objControl, p_objContainer);
        }

        public override void DoActionParam(ActionParam p_objActionParam)
        {
            Control objControl = CreatePreviewControl(p_objActionParam._parFileType);
            ((IPreviewControl)objControl).ShowObject(p_objActionParam._PreviewParams);
            ShowInPanel(objControl, p_objActionParam._Preview_Container);
        }

        private static Control CreatePreviewControl(FileType p_objFileType)
        {
            Type objType = (p_objFileType != null && p_objFileType.PreviewType != null) ? p_objFileType.PreviewType : typeof(HTMLPreview);
            // The type needs a public parameterless constructor and must be a Control that
            // implements IPreviewControl, or the casts throw.
            return (Control)Activator.CreateInstance(objType);
        }

        private static void ShowInPanel(Control p_objControl, MainPreviewControl p_objContainer)
        {
            Control objPanel = p_objContainer.Controls[PANEL_NAME];
            // The children are copied out and the collection is cleared before disposing, so the
            // loop never walks a collection that changes under it.
            Control[] a_objOld = new Control[objPanel.Controls.Count];
            objPanel.Controls.CopyTo(a_objOld, 0);
            objPanel.Controls.Clear();
            foreach (Control objOld in a_objOld)
            {
                objOld.Dispose();
            }
            p_objControl.Dock = DockStyle.Fill;
            objPanel.Controls.Add(p_objControl);
        }
    }
}
