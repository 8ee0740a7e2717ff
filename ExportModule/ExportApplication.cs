/*
 * Starts a Windows Forms program that runs the export options window until it closes, with one
 * log4net logger shared through a static field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ExportModule
{
    class ExportApplication
    {
        internal static log4net.ILog m_objLogFile;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, which is why it comes before Run builds the
            // view.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExportOptionView(false, true));
        }

        static ExportApplication()
        {
            m_objLogFile = log4net.LogManager.GetLogger("PST Reader Manager");
        }
    }
}
