/*
 * Shows a preview of a mail attachment, or of a message object, inside the single docked panel of
 * a fixed dialog. Either constructor only records the inputs and builds the title; the work
 * happens in the Shown handler. For a message object that handler passes it to a fresh
 * MainPreviewControl. For a file it sanitises the name, takes the extension, and shows a stretched
 * no-preview image when the bytes are null or the extension is not in the supported list;
 * otherwise it picks the PDF control or a preview handler. Shown's finally sets
 * MessageClass.obj_isCopyDone to true, showProcess clears it, and FormClosing and Dispose both
 * release the preview controls through DisposeMembers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Reflection;
using iTextSharp.text.pdf;
using Microsoft.Win32;
using System.Collections.Specialized;
using PreviewHandlers.Interfaces;
using MailExaminer.UserControls;
using MailControl;
using System.Resources;
using PreviewHandlers;
namespace SelriVel.UI.MailPreview.Forms
{
    public partial class AttachmentPreview : Form
    {
        #region MEMBERS
        /// <summary>
        /// Each LogError call here passes this as its class argument, and the constructors also
        /// pass it as the method name.
        /// </summary>
        public const string CLASS_NAME = "AttachmentPreview";
        //PreivewParamerters
        string m_AttachmentPath = null;
        /// <summary>
        /// Holds the selected attachment name; Shown replaces it with the sanitised name and takes
        /// the extension from it.
        /// </summary>
        string m_strAttchmentName = null;
        /// <summary>
        /// Chooses the viewer for file previews; Shown adds a preview control only when this equals
        /// ActivexControl.
        /// </summary>
        MailControl.PreviewAttachmentInControl m_prevAttachInControl;
        //Other files Controls
        public static ListDictionary m_objListDictionaryExtension;
        #endregion
        #region CLASS members
        /// <summary>
        /// Static, so a single value is shared by every instance of the form; it pairs one
        /// component value for each of Word, Excel and PowerPoint.
        /// </summary>
        internal static OfficeComponentVersion OFFICEINSTALLED = null;
        /// <summary>
        /// Created the first time a .pdf is shown and reused after that; DisposeMembers disposes it
        /// and sets it back to null.
        /// </summary>
        public MailExaminer.UserControls.SysPDFPreview m_objPdfPreviewControl = null;
        /// <summary>
        /// Replaced on every preview: any existing instance is disposed before a new one is
        /// created.
        /// </summary>
        PreviewHandlers.MainPreviewControl m_PreviewHandler = null;
        /// <summary>
        /// Raw attachment bytes. When null, Shown shows the no-preview image in the file branch;
        /// otherwise they are handed to the PDF control as FileByteArray.
        /// </summary>
        public byte[] m_objAttachmentByteArray = null;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        public AttachmentPreview(string SelectedAttachmentName
            , string AttachmentPath 
            , MailControl.PreviewAttachmentInControl prevAttachInControl,
            byte[] p_objAttachmentByteArray)
        {
            // Any failure in the body is logged with CLASS_NAME, and the form is still created
            // with whatever fields were already assigned.
            try
            {
                #region WIDGET_CODE
                // A failure in InitializeComponent is swallowed without logging, so the title and
                // field assignments below still run.
                try
                {
                    InitializeComponent();
                }
                catch { }
                                
                // The suffix is appended to the designer's text, so a name of "a.pdf" gives
                // "Attachment Preview(a.pdf)", and a null or empty name gives "Attachment
                // Preview(untitled)".
                if ((SelectedAttachmentName == null || SelectedAttachmentName == ""))
                    this.Text += "(untitled)";
                else
                    this.Text += "(" + SelectedAttachmentName + ")";

                // isObjectPreview keeps its initial false here, so a form built with this
                // constructor always takes the file branch in Shown.
                m_prevAttachInControl = prevAttachInControl;
                m_AttachmentPath = AttachmentPath;
                m_strAttchmentName = SelectedAttachmentName;
                m_objAttachmentByteArray = p_objAttachmentByteArray;
                #endregion
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
            finally
            {
               
                // Reassigning the parameter changes only this local reference;
                // m_objAttachmentByteArray still points to the same array.
                p_objAttachmentByteArray = null;
            }
            
           
        }

        /// <summary>
        /// AttachmentPreview
        /// calling from advanced preview control
        /// </summary>
        /// <param name="pAttachmentPreviewParams"></param>
        public AttachmentPreview(
            attachmentPreviewParams pAttachmentPreviewParams)
        {
            // This constructor sets no path, no viewer choice and no byte array. If
            // isObjectPreview ends up false, Shown therefore meets null bytes and shows the
            // no-preview image.
            try
            {
                #region WIDGET CODE
                try
                {
                    InitializeComponent();
                }
                catch { }
                                
                // Uses the same title rule as the other constructor: null or empty gives
                // "(untitled)", anything else is wrapped in parentheses.
                if ((pAttachmentPreviewParams._SelectedAttachmentName == null 
                    || pAttachmentPreviewParams._SelectedAttachmentName == ""))
                    this.Text += "(untitled)";
                else
                    this.Text += "(" + pAttachmentPreviewParams._SelectedAttachmentName + ")";

                m_strAttchmentName = pAttachmentPreviewParams._SelectedAttachmentName;
                // Only this constructor sets the object that previewByObject hands to the preview
                // handler.
                m_previewObject = pAttachmentPreviewParams._PreviewAttchmentObject;
                if (m_previewObject != null)
                {
                    // Matches on the object's ToString text. The four listed type names turn
                    // object preview off; any other non-null object turns it on; a null object
                    // leaves it false.
                    if (m_previewObject.ToString() == "TORTEZA.SysMessagingItems.AppointmentItem"
                        || m_previewObject.ToString() == "TORTEZA.SysMessagingItems.TaskItem"
                        || m_previewObject.ToString() == "TORTEZA.SysMessagingItems.JournalItem"
                        || m_previewObject.ToString() == "TORTEZA.SysMessagingItems.NoteItem")
                    {
                        isObjectPreview = false;
                    }
                    else
                    {
                        isObjectPreview = true;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }


        /// <summary>
        /// Replaces each character that Path.GetInvalidFileNameChars reports with '_'. A null
        /// argument throws inside the try, the exception is swallowed, and null is returned; Shown
        /// passes string.Empty in place of null.
        /// </summary>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            string sanitisedNamePart = filename;
            string Extension = null;
            try
            {
                foreach (char character in Path.GetInvalidFileNameChars())
                {
                    sanitisedNamePart = sanitisedNamePart.Replace(character, '_');
                }

                // Only names longer than 250 characters are shortened. For a 300-character name
                // ending ".pdf", the extension is 4 characters long, so the first 245 characters
                // are kept and ".pdf" is appended, giving 249.
                if (sanitisedNamePart.Length > 250)
                {
                    Extension = Path.GetExtension(sanitisedNamePart);
                    sanitisedNamePart = sanitisedNamePart.Substring(0, 249 - Extension.Length);
                    // The extension is not appended when the kept part already contains the
                    // extension text anywhere in it.
                    if (!sanitisedNamePart.Contains(Extension))
                        sanitisedNamePart += Extension;
                }
            }
            catch (Exception ex)
            {

            }
            return sanitisedNamePart;
        }
        #endregion
        #region METHODS
        /// <summary>
        /// Runs regsvr32 silently (/s) on the quoted path and blocks the calling thread until it
        /// exits. The exit code is not read, and any exception is swallowed.
        /// </summary>
        internal void Registar_Dlls(string filePath)
        {
            try
            {
                string parameters = "/s" + " " + "\"" + filePath + "\"";
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = parameters;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                process.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Wired up by the designer but empty; the preview work is done in AttachmentPreview_Shown.
        /// </summary>
        private void AttachmentPreview_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns the form back on once a browser document finishes loading.
        /// </summary>
        private void webBrowser_AttachmentPreview_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.Enabled = true;
        }

        private void m_objBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {

        }

        /// <summary>
        /// Writes the no preview available image to the application folder
        /// </summary>
        public void CreateNOpreviewAvailable()
        {
            // Writes the no-preview image bytes next to the executing assembly only when no file
            // of that name already exists there, so an existing file is never overwritten.
            byte[] bytFileBytes = null;
            try
            {
                // Shown calls this before both of its branches. The image Shown displays is loaded
                // from MessageClass.str_Image_NoPreviewAvailableFilePath, which is a separate
                // value from the path built here.
                bytFileBytes =  MessageClass.NoPreviewAvailableBytes;
                if (!System.IO.File.Exists(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\NoPreviewAvailable.gif"))
                {
                    FileStream FileToCreate = new FileStream(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\NoPreviewAvailable.gif", FileMode.Create);
                    FileToCreate.Write(bytFileBytes, 0, bytFileBytes.Length);
                    FileToCreate.Close();
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "CreateNOpreviewAvailable", ex);
            }
            finally
            {
                
                bytFileBytes = null;
            }

        }

        /// <summary>
        /// Clears the flag that AttachmentPreview_Shown sets back to true in its finally block.
        /// </summary>
        internal void showProcess()
        {
            try
            {
                MessageClass.obj_isCopyDone = false;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "showProcess", ex);
            }
        }

        #region Office related
        /// <summary>
        /// Builds a fresh table of 22 lower-case extensions on every call. It returns the matching
        /// entry, or null when the path is empty, has no extension, or the extension is not listed.
        /// For example, "Report.DOCX" gives ".DOCX", then "DOCX", then "docx", which maps to Word
        /// with WORD2007ORABOVE.
        /// </summary>
        private MSOfficeFileDetails GetMSOfficeFileVersionAndType(string FilePath)
        {
            Dictionary<string, MSOfficeFileDetails> objFileDetails = new Dictionary<string, MSOfficeFileDetails>();
            MSOfficeFileDetails objMSData = null;
            try
            {
                objFileDetails.Add("docx", new MSOfficeFileDetails("docx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                objFileDetails.Add("docm", new MSOfficeFileDetails("docm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                objFileDetails.Add("dotx", new MSOfficeFileDetails("dotx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                objFileDetails.Add("dotm", new MSOfficeFileDetails("dotm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));


                objFileDetails.Add("xlsx", new MSOfficeFileDetails("xlsx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                objFileDetails.Add("xlsm", new MSOfficeFileDetails("xlsm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                objFileDetails.Add("xltx", new MSOfficeFileDetails("xltx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                objFileDetails.Add("xltm", new MSOfficeFileDetails("xltm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                objFileDetails.Add("xlsb", new MSOfficeFileDetails("xlsb", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                objFileDetails.Add("xlam", new MSOfficeFileDetails("xlam", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                objFileDetails.Add("xll", new MSOfficeFileDetails("xll", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));


                objFileDetails.Add("pptx", new MSOfficeFileDetails("pptx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                objFileDetails.Add("pptm", new MSOfficeFileDetails("pptm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                objFileDetails.Add("potx", new MSOfficeFileDetails("potx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                objFileDetails.Add("potm", new MSOfficeFileDetails("potm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                objFileDetails.Add("ppam", new MSOfficeFileDetails("ppam", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                objFileDetails.Add("ppsx", new MSOfficeFileDetails("ppsx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                objFileDetails.Add("ppsm", new MSOfficeFileDetails("ppsm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));


                // The legacy formats, together with csv, map to the 2003-or-below components.
                objFileDetails.Add("doc", new MSOfficeFileDetails("doc", MSOfficeFileType.Word, OfficeComponent.WORD2003ORBELOW));
                objFileDetails.Add("ppt", new MSOfficeFileDetails("ppt", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2003ORBELOW));
                objFileDetails.Add("csv", new MSOfficeFileDetails("csv", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
                objFileDetails.Add("xls", new MSOfficeFileDetails("xls", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
            }
            catch (Exception ex)
            {
                // Errors in both try blocks of this method are logged under the method name
                // "isMSOfficeFileOfVersion2007".
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }

            // The exceptions thrown below are caught by this same try and logged, so the method
            // returns null instead of throwing.
            try
            {
                //The file path
                if (string.IsNullOrEmpty(FilePath))
                    throw new Exception("File Path is null.");
                string Extension = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(Extension))
                    throw new Exception("Invalid File. File does not have any extension");

                Extension = Extension.TrimStart('.');

                if (objFileDetails.ContainsKey(Extension.ToLower()))
                {
                    objMSData = objFileDetails[Extension.ToLower()];
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }
            return objMSData;
        }

        /// <summary>
        /// Checks whether the file has an MS Office extension
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private bool IsFileOfTypeMSOffice(string FilePath)
        {
            // Lists the same 22 extensions as the table in GetMSOfficeFileVersionAndType; changing
            // one list without the other makes the two methods disagree.
            string[] objOfficeExtensions = new string[]{"docx", "docm", "dotx", "dotm", 
														"xlsx", "xlsm", "xltx", "xltm" , "xlsb", "xlam", "xll",
														"pptx", "pptm", "potx", "potm", "ppam", "ppsx", "ppsm",
														"doc" , "ppt", "csv", "xls"
														};
            bool isMSOfficeFile = false;
            try
            {
                //The file path
                if (string.IsNullOrEmpty(FilePath))
                    throw new Exception("File Path is null.");
                string Extension = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(Extension))
                    throw new Exception("Invalid File. File does not have any extension");

                Extension = Extension.TrimStart('.');

                // The comparison ignores case, and the loop stops at the first match. An empty
                // path or a missing extension is logged and returns false.
                for (int i = 0; i < objOfficeExtensions.Length; i++)
                {
                    try
                    {
                        if (objOfficeExtensions[i] != "" && objOfficeExtensions[i].ToLower() == Extension.ToLower())
                        {
                            isMSOfficeFile = true;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
            }
            return isMSOfficeFile;
        }
        #endregion


        /// <summary>
        /// Disposes the PDF control, the preview handler and the panel's background image, and sets
        /// each to null. This lets FormClosing and Dispose both call it, because the second call
        /// skips anything already released.
        /// </summary>
        private void DisposeMembers()
        {
            try
            {
                if (m_objPdfPreviewControl != null)
                {
                    m_objPdfPreviewControl.Dispose();
                    m_objPdfPreviewControl = null;
                }
                if (m_PreviewHandler != null)
                {
                    m_PreviewHandler.Dispose();
                    m_PreviewHandler = null;
                }
                if (pnlBack.BackgroundImage != null)
                {
                    pnlBack.BackgroundImage.Dispose();
                    pnlBack.BackgroundImage = null;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " DisposeMembers", ex);
            }
        }

        /// <summary>
        /// Takes a 2003-or-below component and maps it to an executable name. It reads the "Path"
        /// value under App Paths for that name from HKCU, then from HKLM if HKCU gave nothing. The
        /// last folder of that path is turned into a number, and a value of 12 or more returns the
        /// matching 2007-or-above component. For any other input the executable name stays empty,
        /// the final switch has no matching case, and the result is NONE.
        /// </summary>
        private OfficeComponent GetOfficeComponentPath(OfficeComponent p_officeComponent)
        {
            string OfficePath = string.Empty;
            string OfficeExePath = string.Empty;
            RegistryKey localKey;
            try
            {
                switch (p_officeComponent)
                {
                    case OfficeComponent.WORD2003ORBELOW:
                        OfficeExePath = "winword.exe";
                        break;
                    case OfficeComponent.EXCEL2003ORBELOW:
                        OfficeExePath = "excel.exe";
                        break;
                    case OfficeComponent.PPT2003ORBELOW:
                        OfficeExePath = "powerpnt.exe";
                        break;
                }

                localKey = Registry.CurrentUser;
                try
                {
                    localKey = localKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + OfficeExePath, false);
                    if (localKey != null)
                    {
                        // GetValue returns null when the value is absent, so ToString throws. The
                        // catch logs it and OfficePath stays empty.
                        OfficePath = localKey.GetValue("Path").ToString();
                    }
                }
                catch (Exception ex)
                { MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); }
                // Closes the HKCU subkey before the lookup moves to HKLM.
                if (localKey != null)
                    localKey.Close();
                // The HKLM lookup runs only when HKCU produced no path.
                localKey = Registry.LocalMachine;

                if (string.IsNullOrEmpty(OfficePath))
                {
                    try
                    {
                        localKey = localKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + OfficeExePath, false);
                        if (localKey != null)
                        {
                            OfficePath = localKey.GetValue("Path").ToString();
                        }
                    }
                    catch (Exception ex)
                    { MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); }
                }
                if (localKey != null)
                    localKey.Close();

            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                return OfficeComponent.NONE;

            }
            // When neither hive gives a path, the method returns NONE.
            if (!string.IsNullOrEmpty(OfficePath))
            {
                string OfficeVersion = string.Empty;
                int intVersion = 0;
                OfficePath = OfficePath.TrimEnd('\\');
                if (OfficePath.LastIndexOf('\\') != -1)
                {
                    // For "...\Office14\", the trailing backslash is trimmed first, so the folder
                    // taken here is "Office14".
                    OfficeVersion = OfficePath.Substring(OfficePath.LastIndexOf('\\'));
                    OfficeVersion = OfficeVersion.Trim('\\');
                    //The install folder may be a plain "OFFICE" without a version number; treat it as version 11
                    if (OfficeVersion.ToUpper() == "OFFICE")
                        OfficeVersion = "11";
                    try
                    {
                        // The last two characters are parsed: "Office14" gives 14. A folder name
                        // shorter than 2 characters, or a non-numeric ending whose parse error is
                        // logged, leaves intVersion at 0, which selects the 2003-or-below result.
                        if (OfficeVersion.Length >= 2)
                        {
                            OfficeVersion = OfficeVersion.Substring(OfficeVersion.Length - 2);
                            intVersion = System.Convert.ToInt32(OfficeVersion);
                        }
                    }
                    catch (Exception ex)
                    { MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); }
                    switch (p_officeComponent)
                    {
                        case OfficeComponent.WORD2003ORBELOW:
                            if (intVersion >= 12)
                                return OfficeComponent.WORD2007ORABOVE;
                            else
                                return OfficeComponent.WORD2003ORBELOW;
                        case OfficeComponent.EXCEL2003ORBELOW:
                            if (intVersion >= 12)
                                return OfficeComponent.EXCEL2007ORABOVE;
                            else
                                return OfficeComponent.EXCEL2003ORBELOW;
                        case OfficeComponent.PPT2003ORBELOW:
                            if (intVersion >= 12)
                                return OfficeComponent.PPT2007ORABOVE;
                            else
                                return OfficeComponent.PPT2003ORBELOW;
                    }
                }

            }
            return OfficeComponent.NONE;
        }

        /// <summary>
        /// Cancels navigation to the browser's built-in "navigation cancelled" and DNS error pages,
        /// so those pages are not displayed.
        /// </summary>
        private void webBrowser_AttachmentPreview_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                string navigatedURL = e.Url.ToString();
                if (navigatedURL.StartsWith("res://ieframe.dll/navcancl.htm")
                    || navigatedURL.StartsWith("res://ieframe.dll/dnserror"))
                    e.Cancel = true;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "webBrowser_AttachmentPreview_Navigating", ex);
            }
        }


        /// <summary>
        /// Holds one OfficeComponent value for each of Word, Excel and PowerPoint.
        /// </summary>
        internal class OfficeComponentVersion
        {
            internal OfficeComponent word;
            internal OfficeComponent excel;
            internal OfficeComponent ppt;
            internal OfficeComponentVersion(OfficeComponent word, OfficeComponent excel, OfficeComponent ppt)
            {
                this.word = word;
                this.excel = excel;
                this.ppt = ppt;
            }
        }

        /// <summary>
        /// NONE is 0, the default value, and is returned by GetOfficeComponentPath when a lookup
        /// fails. The remaining members take the values 1 to 6 in the order they are declared.
        /// </summary>
        internal enum OfficeComponent
        {
            NONE = 0,
            WORD2003ORBELOW,
            WORD2007ORABOVE,
            EXCEL2003ORBELOW,
            EXCEL2007ORABOVE,
            PPT2003ORBELOW,
            PPT2007ORABOVE
        }
        internal enum MSOfficeFileType
        {
            Word,
            Powerpoint,
            Excel
        }
        /// <summary>
        /// Holds one row of the extension table. The EXCEL2007ORABOVE initializer is always
        /// overwritten by the constructor.
        /// </summary>
        internal class MSOfficeFileDetails
        {
            internal string extension = string.Empty;
            internal MSOfficeFileType FileType;
            internal OfficeComponent OfficeVersion = OfficeComponent.EXCEL2007ORABOVE;
            internal MSOfficeFileDetails(string ext, MSOfficeFileType filetype, OfficeComponent officeVer)
            {
                this.extension = ext;
                this.FileType = filetype;
                this.OfficeVersion = officeVer;
            }
        }
        #endregion

        /// <summary>
        /// Releases the preview controls when the form closes; any exception is swallowed so the
        /// close goes ahead.
        /// </summary>
        private void AttachmentPreview_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                DisposeMembers();
            }
            catch (Exception ex)
            {
            }
        }
       
        #region Member properties
        /// <summary>
        /// Set only by the constructor that takes attachmentPreviewParams.
        /// </summary>
        private object m_previewObject;
        /// <summary>
        /// Decides which branch AttachmentPreview_Shown takes: true sends it to previewByObject,
        /// false to the file branch.
        /// </summary>
        private bool isObjectPreview = false;
        Event_Attachment_ReturnParams returnParams;
        #endregion

        /// <summary>
        /// Runs once the form is visible. Its finally block sets MessageClass.obj_isCopyDone to
        /// true on every exit, including the early returns.
        /// </summary>
        private void AttachmentPreview_Shown(object sender, EventArgs e)
        {
            #region Shown code
            string AttachmentExt = null;
            bool bFlag = false;
            try
            {
                try
                {
                    if (isObjectPreview)
                    {
                        // The no-preview file is written before the object preview starts.
                        CreateNOpreviewAvailable();
                        previewByObject();
                    }
                    else
                    {
                        #region Previewing Attachment from File
                        try
                        {
                            CreateNOpreviewAvailable();
                            // Null bytes show the no-preview image stretched over a white panel,
                            // then return; the finally block still runs.
                            if (m_objAttachmentByteArray == null)
                            {
                                pnlBack.Controls.Clear();
                                pnlBack.BackgroundImage = Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                                pnlBack.BackColor = Color.White;
                                pnlBack.BackgroundImageLayout = ImageLayout.Stretch;
                                pnlBack.Visible = true;
                                return;
                            }
                            //If file contains some other character
                            m_strAttchmentName = (RemoveInvalidCharsFromFileName(m_strAttchmentName ?? string.Empty));
                            string attachementName = m_strAttchmentName;
                            if (attachementName.Contains("."))
                                attachementName = attachementName.Substring(attachementName.LastIndexOf('.'));
                            else
                                attachementName = m_strAttchmentName;
                            AttachmentExt = attachementName;
                            // The supported-list lookup uses the upper-cased extension with its
                            // leading dot, for example ".PDF".
                            if (!MailControl.m_objSupportedExtention.Contains(AttachmentExt.ToUpper()))
                            {
                                pnlBack.Controls.Clear();
                                pnlBack.BackgroundImage = Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                                pnlBack.BackColor = Color.White;
                                pnlBack.BackgroundImageLayout = ImageLayout.Stretch;
                                pnlBack.Visible = true;
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                        }

                        // Only the ActivexControl choice adds a preview control; for any other
                        // value the panel is left unchanged.
                        if (m_prevAttachInControl == MailControl.PreviewAttachmentInControl.ActivexControl)
                        {
                            if (AttachmentExt.ToLower().Equals(".pdf"))
                            {
                                try
                                {
                                    pnlBack.Controls.Clear();
                                    #region SysPdf preview
                                    // The PDF control is created once per form and added to the
                                    // panel. Each time, it receives the path, the preview folder
                                    // and the byte array.
                                    if (m_objPdfPreviewControl == null)
                                    {
                                        m_objPdfPreviewControl = new MailExaminer.UserControls.SysPDFPreview();
                                        pnlBack.Controls.Add(m_objPdfPreviewControl);
                                        m_objPdfPreviewControl.Visible = true;

                                    }
                                    m_objPdfPreviewControl.Visible = true;
                                    m_objPdfPreviewControl.Dock = DockStyle.Fill;
                                    m_objPdfPreviewControl.FullPath = m_AttachmentPath;
                                    m_objPdfPreviewControl.PreviewFolderPath = MailControl.m_strPreViewFolderPath;
                                    m_objPdfPreviewControl.FileByteArray = m_objAttachmentByteArray;
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                                }
                            }
                            else
                            {
                                // For any non-PDF file the PDF control is hidden, so only the new
                                // handler is visible in the panel.
                                if (m_objPdfPreviewControl != null)
                                    m_objPdfPreviewControl.Visible = false;

                                #region GalneVan preview

                                if (m_PreviewHandler != null)
                                {
                                    if (this.Controls.Contains(m_PreviewHandler))
                                        this.Controls.Remove(m_PreviewHandler);
                                    m_PreviewHandler.Dispose();
                                    m_PreviewHandler = null;
                                }

                                m_PreviewHandler = new PreviewHandlers.MainPreviewControl();
                                pnlBack.Controls.Add(m_PreviewHandler);
                                m_PreviewHandler.Visible = true;
                                m_PreviewHandler.Dock = DockStyle.Fill;
                                m_PreviewHandler.ResetText();
                                // The file is previewed from m_AttachmentPath, not from the byte
                                // array. A false result hides the handler and leaves the panel
                                // blank.
                                bFlag = m_PreviewHandler.Preview_File(m_AttachmentPath);
                                if (bFlag == false)
                                {
                                    if (m_PreviewHandler != null)
                                        m_PreviewHandler.Visible = false;
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }

                }
                catch (Exception ex)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                }
            }
            finally
            {
            // Runs on every exit from the try above, so the flag cleared by showProcess is set
            // again once this handler finishes.
            MessageClass.obj_isCopyDone=true;
            }
            #endregion
        }

        /// <summary>
        /// Email object preview by parameter change
        /// </summary>
        private void previewByObject()
        {
            // Wraps m_previewObject in a PreviewParam, hides any PDF control, and replaces the
            // preview handler with a fresh one before calling Preview_Object.
            PreviewParam objPreviewParam=null;
            bool bFlag = false;
            try
            {
                objPreviewParam = new PreviewParam();
                objPreviewParam.m_Preview_object = m_previewObject;
                #region Pdf control
                if (m_objPdfPreviewControl != null)
                    m_objPdfPreviewControl.Visible = false;
                #endregion

                #region GalneVan preview

                if (m_PreviewHandler != null)
                {
                    if (this.Controls.Contains(m_PreviewHandler))
                        this.Controls.Remove(m_PreviewHandler);
                    m_PreviewHandler.Dispose();
                    m_PreviewHandler = null;
                }
                m_PreviewHandler = new PreviewHandlers.MainPreviewControl();
                pnlBack.Controls.Add(m_PreviewHandler);
                m_PreviewHandler.Visible = true;
                m_PreviewHandler.Dock = DockStyle.Fill;
                m_PreviewHandler.ResetText();
                // Every object is passed with the ".eml" extension, whatever its type.
                objPreviewParam.m_preview_extension = ".eml";
                bFlag = m_PreviewHandler.Preview_Object(objPreviewParam);
                // When the handler reports failure it is hidden, leaving the panel empty.
                if (bFlag == false)
                {
                    if (m_PreviewHandler != null)
                        m_PreviewHandler.Visible = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " ==> previewByObject ", ex);
            }
        }
        /// <summary>
        /// Disposes the designer components, then DisposeMembers, and finally the base form. An
        /// exception from DisposeMembers is swallowed so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                // Members are released only on an explicit Dispose, not from a finalizer.
                if (disposing)
                    DisposeMembers();
            }
            catch (Exception ex)
            {
            }

            base.Dispose(disposing);
        }
    }
}
