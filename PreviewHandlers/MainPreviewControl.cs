/*
 * Hosts file previews in a WinForms user control whose only child is a docked, auto-scrolling
 * panel. When the control loads, it builds three in-memory tables. File type groups and file types
 * come from an XML file beside the assembly. Action types come from scanning the executing
 * assembly for direct subclasses of Action tagged with ActionAttributes. Preview_File and
 * Preview_Object both map an extension to one registered file type through its SearchCriteria,
 * pick the single action type flagged as default, create a new instance of it and hand it the file
 * type with this control as the container. Both depend on Load having filled the tables first;
 * before that, given valid input, they find nothing and return true without previewing. Most
 * methods catch their own exceptions, logging them through the shared static logger or, in the
 * disposal path, ignoring them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Xml.Linq;
using Logger;
using PreviewHandlers.PreviewControls;
using PreviewHandlers.AbstractClasses;
using PreviewHandlers.Interfaces;
using System.Collections;
using PreviewHandlers.Attributes;
using PreviewHandlers.Enums;
using Action = PreviewHandlers.AbstractClasses.Action;

namespace PreviewHandlers
{
    /// <summary>
    /// Owns the file type, group and action type tables plus the panel previews are shown in. The
    /// control itself is passed to each action as the preview container.
    /// </summary>
    public class MainPreviewControl : UserControl
    {
        /// <summary>
        /// Serves both as the source tag on every log entry from this class and as the control's
        /// Name, which InitializeComponent sets.
        /// </summary>
        public const string CLASS_NAME = "MainPreviewControl";

        /// <summary>
        /// Disposed in Dispose(bool) only when it is non-null and disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The control's single child, docked to fill it. DisposeControls tears down its nested
        /// controls and then the panel itself.
        /// </summary>
        private System.Windows.Forms.Panel pnlPreview;

        /// <summary>
        /// ExceptionLogger OBJECT ALL EXCEPTION ARE LOGGED VIA THIS OBJECT(FOR SELF USE)
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// Holds one FileType per element nested under a recognised FileTypeGroup in the XML. The
        /// preview methods search it by SearchCriteria and accept only exactly one hit, so a
        /// criteria value listed twice never resolves to a file type.
        /// </summary>
        List<FileType> fileTypes = new List<FileType>();
        /// <summary>
        /// Groups in XML order, one per recognised GroupName element; every FileType built under a
        /// group refers to that same object, not a copy made here.
        /// </summary>
        List<FileTypeGroup> groups = new List<FileTypeGroup>();
        /// <summary>
        /// Filled by reflection in the Load handler. Exactly one entry must have IsDefaultAction
        /// set for either preview method to run an action.
        /// </summary>
        List<ActionType> actionTypes = new List<ActionType>();

        /// <summary>
        ///  Preview Types Xml Location
        /// </summary>
        private string m_FileTypesXML_Path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\XML\PreviewFileTypes.xml";
                                
        /// <summary>
        /// Only builds the panel and wires the Load handler; the three tables stay empty until Load
        /// is raised.
        /// </summary>
        public MainPreviewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the tables in a fixed order: file types and groups first, then action types. Each
        /// qualifying class yields one ActionType carrying the name, default flag and group types
        /// read from its ActionAttributes.
        /// </summary>
        private void MainPreviewControl_Load(object sender, EventArgs e)
        {
            // A failure part way through keeps the action types already added, so the tables can
            // end up partly filled rather than empty.
            try
            {
                // Create and Load File Types
                CreateFileTypesGroups();

                #region "Read plugins and addin in Action Types List"

                // Read All Types from Current Executing Assembly
                foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
                {
                    // Only the immediate base class is compared, so a class deriving from another
                    // Action subclass is skipped. The attribute is then read at index 0, so a
                    // qualifying class without ActionAttributes throws IndexOutOfRangeException
                    // and stops the scan.
                    if (type.BaseType == typeof(Action))
                    {
                        // Get Action Name and IsDefalt(Action) from Action Class's Action Type Attribute

                        // Assigning Value to Action's Name
                        string actionName = ((ActionAttributes)(type.GetCustomAttributes(typeof(ActionAttributes), true)[0])).ActionName;

                        // Assigning Value to Action's IsDefalt(Action)
                        bool IsDefaultAction = ((ActionAttributes)(type.GetCustomAttributes(typeof(ActionAttributes), true)[0])).IsDefaultAction;

                        // Get Action Type Group Tyhpe from Action Class's Action Type Attribute
                        GroupTypes[] actionTypeGroups = ((ActionAttributes)(type.GetCustomAttributes(typeof(ActionAttributes), true)[0])).ActionsGroupTypes;
                        
                        // Assing Attribute Values to Instanciated Action Type
                        ActionType actionType = new ActionType(actionName, type, IsDefaultAction);

                        // Add All Action Type Group Types to Action
                        foreach (GroupTypes aType in actionTypeGroups)
                        {
                            // The attribute's array is copied item by item; an empty array leaves
                            // the action with no group types added.
                            actionType.ActionsGroupTypes.Add(aType);
                        }

                        // Add Action Type in Collection
                        actionTypes.Add(actionType);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the control still appears even when no action types
                // were found. Failures while reading the XML never reach here because
                // CreateFileTypesGroups catches its own.
                m_objLogFile.LogError(CLASS_NAME, " MainPreviewControl_Load ", ex);
            }
        }
        
        /// <summary>
        /// Create File Types & Groups
        /// </summary>
        private void CreateFileTypesGroups()
        {
            // ReadFileTypesandGroups already catches what it raises, so this handler is a second
            // layer; neither clears the lists when parsing fails.
            try
            {
                ReadFileTypesandGroups();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " CreateFileTypesGroups", ex);
            }
        }

        /// <summary>
        /// Read File Types and Groups from XML File
        /// </summary>
        private void ReadFileTypesandGroups()
        {
            // The file is XML\PreviewFileTypes.xml under the executing assembly's directory. Only
            // FileTypeGroup elements below Category below FileTypes are visited. If ReadXMLFile
            // returned null, calling Descendants on it throws at once and the catch at the end
            // logs it, so nothing is added.
            try
            {
                #region Read From XML Illustration

                // loading the xml
                XDocument objFileTypesXml = ReadXMLFile(m_FileTypesXML_Path);
                
                // selecting the file type group nodes
                var categoryData =
                    from el in objFileTypesXml.Descendants("FileTypes").Descendants("Category").Descendants("FileTypeGroup")
                    select el;

                #endregion

                // Reused across all groups. Each recognised group gets a new object before any of
                // its file types point at it, so file types never link to an earlier group.
                FileTypeGroup objTypeGroup = null;
                // Also reused, but a new FileType is created for every element, so no values carry
                // over between elements.
                FileType fileType = null;

                // If a group element lacks GroupName, GroupType, ShowInExplorer or HeaderName,
                // Attribute returns null and reading Value throws. That exits this loop into the
                // outer catch, so later groups are not read.
                foreach (XElement el in categoryData)
                {
                    // PDF Group Nodes
                    if (el.Attribute("GroupName").Value != null)
                    {
                        // Matching is exact and case-sensitive, so "pdf" does not reach the PDF
                        // case. A GroupName outside the nine listed cases falls to default, and
                        // neither its group nor its file types are recorded.
                        switch (el.Attribute("GroupName").Value)
                        {
                            // Every case runs the same steps: build the group, add it to groups,
                            // then turn each nested element into a FileType. Only the GroupName
                            // value differs, so a change to one case must be repeated in all nine.
                            case "PDF":
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    // The text is mapped to the GroupTypes enum by exact name; an
                                    // unknown name becomes GroupTypes.File.
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    // Convert.ToBoolean accepts only "True" or "False" in any
                                    // letter case. Other text such as "1" or "yes" throws
                                    // FormatException before the group is added, which ends the
                                    // whole group loop.
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value; 
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                // The group is already in groups at this point. If a nested
                                // element fails, the group stays listed with only the file types
                                // read before the failure. This inner catch keeps that failure
                                // from stopping later groups.
                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)
                                    IEnumerable<XElement> subCollection = el.Descendants();
                                    
                                    // Descendants yields nested elements at every depth, not just
                                    // direct children. An element nested inside a file type
                                    // element is also read as a file type and must carry the same
                                    // four attributes.
                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        // XAttribute.Value gives an empty string for an empty
                                        // attribute, so empty text is copied as is. An absent
                                        // attribute throws here instead, ending this group's file
                                        // types.
                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            // This is the key the preview methods compare against.
                                            // They build "*" plus the lower-cased extension, e.g.
                                            // "*.pdf", and compare with ordinal equality, so the
                                            // XML value must use that same lower-case form to
                                            // match.
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            // The PreviewType names a preview control class;
                                            // unrecognised names resolve to HTMLPreview.
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            // The attribute's text is not used for the link. Once
                                            // the attribute is present, the file type points at
                                            // the group element it is nested in, whatever the
                                            // attribute says.
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logged once per failing group; processing resumes with the
                                    // next FileTypeGroup element.
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes",ex);
                                }
                                break;


                            // Images Group Nodes
                            case "Images":
                                // Images: the same steps as the PDF case. A fresh group object
                                // keeps these file types from linking to the PDF group.
                                objTypeGroup = new FileTypeGroup();
                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)
                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
	                                    {
                                            fileType.Description =  subel.Attribute("Description").Value;
	                                    }

                                        if (subel.Attribute("SearchCriteria").Value != null)
	                                    {
                                         	 fileType.SearchCriteria =   subel.Attribute("SearchCriteria").Value;
	                                    }

                                        if (subel.Attribute("PreviewType").Value != null)
	                                    {
                                         	 fileType.PreviewType =   GetPreviewType(subel.Attribute("PreviewType").Value);
	                                    }
                                        
                                        if (subel.Attribute("FileTypeGroupName").Value != null)
	                                    {
                                         	 fileType.Group =  objTypeGroup;
	                                    }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                                break;
                            
                                
                            // Other/UNknown Group Nodes    
                            case "Other":
                                // Other: the same steps. This is a group name, separate from the
                                // "Other" PreviewType value that GetPreviewType maps to
                                // HTMLPreview.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)
                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                                break;

                            // Video Group Nodes    
                            case "Video":
                                // Video: the same steps as the cases above, with its own group
                                // object.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)
                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                                break;

                            // Audio Group Nodes
                            case "Audio":
                                // Audio: the same steps, with its own group object and its own
                                // inner catch.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)
                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                                break;

                            // Text Group Nodes
                            case "Text":
                                // Text: the same steps; a failure inside its file types only ends
                                // this group.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)

                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                        		break;

                            // HTML Group Nodes
                            case "HTML":
                                // HTML: the same steps as the PDF case.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)

                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                        		break;

                            // EML Group Nodes
                            case "EML":
                                // EML: the same steps as the PDF case.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)

                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                        		break;

                            // Office Group Nodes
                            case "Office":
                                // Office: the last recognised name; any other name goes to
                                // default.
                                objTypeGroup = new FileTypeGroup();

                                objTypeGroup.GroupName = el.Attribute("GroupName").Value;

                                if (el.Attribute("GroupType").Value != null)
                                {
                                    objTypeGroup.GroupType = GetGroupType(el.Attribute("GroupType").Value);
                                }

                                if (el.Attribute("ShowInExplorer").Value != null)
                                {
                                    objTypeGroup.ShowInExplorer = Convert.ToBoolean(el.Attribute("ShowInExplorer").Value);
                                }

                                if (el.Attribute("HeaderName").Value != null)
                                {
                                    objTypeGroup.HeaderName = el.Attribute("HeaderName").Value;
                                }

                                // Add To List
                                groups.Add(objTypeGroup);

                                try
                                {
                                    //loading all the descendants of <el> which is one xml element (<FileTyp> in our current XML)
                                    IEnumerable<XElement> subCollection = el.Descendants();

                                    foreach (XElement subel in subCollection)
                                    {
                                        fileType = new FileType();

                                        if (subel.Attribute("Description").Value != null)
                                        {
                                            fileType.Description = subel.Attribute("Description").Value;
                                        }

                                        if (subel.Attribute("SearchCriteria").Value != null)
                                        {
                                            fileType.SearchCriteria = subel.Attribute("SearchCriteria").Value;
                                        }

                                        if (subel.Attribute("PreviewType").Value != null)
                                        {
                                            fileType.PreviewType = GetPreviewType(subel.Attribute("PreviewType").Value);
                                        }

                                        if (subel.Attribute("FileTypeGroupName").Value != null)
                                        {
                                            fileType.Group = objTypeGroup;
                                        }

                                        // Add To File Type List
                                        fileTypes.Add(fileType);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, " ReadFileTypesandGroups foreach SubNodes", ex);
                                }
                                break;
                            // Unrecognised group names land here and are skipped without logging.
                            default:
                                break;
                        }
                    }
                } // End of For Each
            }
            catch (Exception ex)
            {
                // Catches a null document, a missing group attribute or a bad ShowInExplorer
                // value. Groups and file types added before the failure are kept.
                m_objLogFile.LogError(CLASS_NAME, " showSettingsWindow() Reading Configurable settings xml File ", ex);
            }
        }

        /// <summary>
        /// Maps a PreviewType string to a preview control type by exact, case-sensitive comparison.
        /// "PdfPreview" gives PdfPreview, while "pdfpreview" falls through. "Other", any unlisted
        /// name and null all return HTMLPreview, so a file type always receives some preview type.
        /// </summary>
        private Type GetPreviewType(string p_strPreviewType)
        {
            try
            {
                #region "Get Preview Type"

                if (p_strPreviewType == "EMLPreview")
                {
                    return typeof(EMlPreview);
                }

                if (p_strPreviewType == "HTMLPreview")
                {
                    return typeof(HTMLPreview);
                }

                if (p_strPreviewType == "ImagePreview")
                {
                    return typeof(ImagePreview);
                }

                if (p_strPreviewType == "MediaPreview")
                {
                    return typeof(MediaPreview);
                }

                if (p_strPreviewType == "OfficeFilesPreviewControl")
                {
                    return typeof(OfficeFilesPreviewControl);
                }

                if (p_strPreviewType == "PdfPreview")
                {
                    return typeof(PdfPreview);
                }

                // Listed separately, but it resolves to the same HTMLPreview as the fallback
                // below.
                if (p_strPreviewType == "Other")
                {
                    return typeof(HTMLPreview);
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " GetPreviewType ", ex);
            }

            // Fallback for any name not matched above.
            return typeof(HTMLPreview);
        }

        /// <summary>
        /// Compares the text with each recognised enum member's name: File, Drive, Folder and
        /// FolderUp. Equality is exact, not prefix, so "FolderUp" is not caught by the Folder check
        /// before it. Letter case must match.
        /// </summary>
        private GroupTypes GetGroupType(string p_strGrpType)
        {
            try
            {
                if (GroupTypes.File.ToString() == p_strGrpType)
                {
                    return GroupTypes.File;
                }

                if (GroupTypes.Drive.ToString() == p_strGrpType)
                {
                    return GroupTypes.Drive;
                }

                if (GroupTypes.Folder.ToString() == p_strGrpType)
                {
                    return GroupTypes.Folder;
                }

                if (GroupTypes.FolderUp.ToString() == p_strGrpType)
                {
                    return GroupTypes.FolderUp;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " GetGroupType", ex);
            }

            // Default for unknown or null text, the same result as an explicit "File".
            return GroupTypes.File;
        }

        /// <summary>
        /// Returns null instead of throwing when the file is missing or malformed, after logging
        /// the error. The caller therefore gets a null document to handle.
        /// </summary>
        private XDocument ReadXMLFile(string p_strFilePath)
        {
            string strCLASS_METHOD = "ReadXMLFile";
            XDocument SettingXml = null;
            try
            {
                SettingXml = XDocument.Load(p_strFilePath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strCLASS_METHOD, ex);
            }

            return SettingXml;
        }

        #region "Preview Successful"

        /// <summary>
        /// Preview A File in the MainPreviewControl
        /// </summary>
        /// <param name="File_Path"></param>
        /// <returns></returns>
        public bool Preview_File(string File_Path)
        {
            // Stays null when the extension matches no registered file type or more than one, and
            // is passed to the action as null in that case.
            FileType fileType = null;

            try
            {

                // Load Syetem FileInfo For File's Extenion
                FileInfo fi = new FileInfo(File_Path);

                // Get All Registered File types
                string Criteria = "*" + fi.Extension.ToLower();
                // For example, "Report.PDF" has Extension ".PDF", giving "*.pdf". A file with no
                // extension gives just "*".
                var rec = from a in fileTypes
                          where a.SearchCriteria == Criteria
                          select a;

                // Count() and First() each run the query over fileTypes. Exactly one match is
                // required; otherwise fileType stays null.
                if (rec.Count() == 1)
                {
                    fileType = rec.First();
                }

                 // Get The Defined Action
                var def_action =  from aType in actionTypes where aType.IsDefaultAction select aType;

                // Exactly one action type must be flagged default; zero or several skip the action
                // entirely. Activator.CreateInstance needs a public parameterless constructor on
                // the action class; without one, the exception reaches the catch and the method
                // returns false. A new action instance is created on every call.
                if (def_action.Count()==1)
	            {
		                   // Load Action Type Object
                	       Type type = def_action.First().Action; 
                	    
                	       // Create an Instance of the Loaded ActionType
                	        Action objaction = (Action)Activator.CreateInstance(type);

                	        // Invoke Load Action Through Plugin(Right Now All Plugin are in same assemlbly)
                	        objaction.DoAction(File_Path, fileType, this);			
	            }
            	
	        // True means only that nothing threw, not that a preview was shown. A missing default
	        // action or an unmatched extension still returns true.
	        return true;		
            }
            catch (Exception ex)
            {
                // Failures from the path, from creating the action or from DoAction itself all end
                // here. For example, a null or empty path makes the FileInfo constructor throw.
                m_objLogFile.LogError(CLASS_NAME, "Preview_File", ex);
                return false;
            }
        }

        #endregion

        #region "Preview Object"

        /// <summary>
        /// Preview a Type Parm Obj in the MainPreviewControl
        /// </summary>
        /// <param name="p_object"></param>
        /// <returns></returns>
        public bool Preview_Object(PreviewParam p_object)
        {
            // The same lookup as Preview_File, but keyed by the extension carried in the
            // PreviewParam instead of one taken from a file path.
            FileType fileType = null;
            // Built only when a single default action exists. It carries the request, the matched
            // file type (possibly null) and this control as container.
            ActionParam objActionParam = null;

            try
            {
                // Get All Registered File types
                string Criteria = "*" + p_object.m_preview_extension.ToLower();

                // The extension is used as given: ".Docx" gives "*.docx", but "docx" without the
                // dot gives "*docx" and will not match an entry written as "*.docx". A null
                // p_object or null extension throws and returns false.
                var rec = from a in fileTypes
                          where a.SearchCriteria == Criteria
                          select a;

                if (rec.Count() == 1)
                {
                    fileType = rec.First();
                }

                // Get The Defined Action
                var def_action = from aType in actionTypes where aType.IsDefaultAction select aType;

                // The same default-action rule as Preview_File. The action receives everything in
                // one ActionParam through DoActionParam rather than as separate arguments.
                if (def_action.Count() == 1)
                {
                    // Pass Custom Attribute
                    objActionParam = new ActionParam();
                    objActionParam._PreviewParams = p_object;
                    objActionParam._parFileType = fileType;
                    objActionParam._Preview_Container = this;

                    // Load Action Type Object
                    Type type = def_action.First().Action;

                    // Create an Instance of the Loaded ActionType
                    Action objaction = (Action)Activator.CreateInstance(type);

                    // Invoke Load Action Through Plugin(Right Now All Plugin are in same assemlbly)
                    objaction.DoActionParam(objActionParam);
                }

                // As in Preview_File, true only signals that nothing threw.
                return true;
            }
            catch (Exception ex)
            {
                // Logged under the name "Preview_File", so log entries from both preview methods
                // share that label.
                m_objLogFile.LogError(CLASS_NAME, "Preview_File", ex);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Dispose Control that are inside the pnlForm panel
        /// </summary>
        public void DisposeControls()
        {
            // Nested controls are torn down before the panel itself.
            if (pnlPreview != null)
            {
                DisposeAll(this.pnlPreview.Controls);
            }

            // Runs whether or not the walk above hit an exception, because DisposeAll swallows its
            // own errors.
            pnlPreview.Dispose();
         }

        /// <summary>
        /// Dispose Particular Control
        /// </summary>
        /// <param name="ctrls"></param>
        protected void DisposeAll(Control.ControlCollection ctrls)
        {
            // Walks the control tree depth first. A control with children is recursed into but not
            // itself disposed, while a control without children is disposed. Any exception ends
            // the walk silently, leaving the remaining controls undisposed.
            try
            {
                if (ctrls != null)
                {
                    foreach (Control control in ctrls)
                    {
                        // Leaf controls are those with no children; only they take the dispose
                        // branch below.
                        if (control.Controls != null && control.Controls.Count > 0)
                        {
                            DisposeAll(control.Controls);
                        }
                        else
                        {
                            // Only leaf controls reach this call.
                            control.Dispose();
                        }
                    }
                }
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Dispose External Resources of the Panel
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit Dispose, following the standard
            // dispose pattern; a finalizer call skips them.
            if (disposing && components != null)
                components.Dispose();

            try
            {
                // Panel cleanup runs only on an explicit Dispose: from a finalizer the child controls
                // may already be finalized. Any exception is ignored so that base.Dispose always
                // runs.
                if (disposing)
                    DisposeControls();
            }
            catch (Exception)
            {
            }
            // Called last and outside the try, so the base UserControl cleanup runs even when
            // DisposeControls fails.
            base.Dispose(disposing);
        }

        /// <summary>
        /// COMPONENT INITIALIZATION METHOD WHICH IS CREATED BY VS IDE
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPreview = new System.Windows.Forms.Panel();

            this.SuspendLayout();

            // 
            // pnlPreview
            // 
            this.pnlPreview.AutoScroll = true;
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreview.Location = new System.Drawing.Point(0, 0);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(626, 361);
            this.pnlPreview.TabIndex = 0;

            // 
            // MainPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPreview);
            this.Name = CLASS_NAME;
            this.Size = new System.Drawing.Size(626, 361);
            this.Load += new System.EventHandler(this.MainPreviewControl_Load);
            this.ResumeLayout(false);
        }
    }
}
