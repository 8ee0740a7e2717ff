using System;
using System.Windows.Forms;
using System.Xml;
using ExportModule.UserControls;
using Logger;

namespace ExportModule
{
    /// <summary>
    /// The program's window: it shows the Live Exchange settings of the export settings file.
    /// </summary>
    public class ExportOptionView : Form
    {
        #region Datamembers
        private const string CLASS_NAME = "ExportOptionView";
        private const string LIVE_EXCHANGE_ELEMENT = "LiveExchange";
        private static readonly ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        internal LiveExchange m_objLiveExchange;
        #endregion

        #region Functions Definition
        /// <summary>
        /// The two flags are the caller's; this view does not read them.
        /// </summary>
        public ExportOptionView(bool p_bFirstOption, bool p_bSecondOption)
        {
            Text = "Export Options";
            ClientSize = new System.Drawing.Size(740, 260);
            StartPosition = FormStartPosition.CenterScreen;
            try
            {
                XmlDocument objSettings = new XmlDocument();
                objSettings.Load(Settings.XMLDoc.m_strBasicExportSettings);
                m_objLiveExchange = new LiveExchange(objSettings.GetElementsByTagName(LIVE_EXCHANGE_ELEMENT)[0]);
                m_objLiveExchange.Dock = DockStyle.Fill;
                Controls.Add(m_objLiveExchange);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }
        #endregion
    }
}
