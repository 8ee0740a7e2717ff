using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysTextBox
{
    /// <summary>
    /// A text box that shows CueText as a grey hint while it is empty.
    /// </summary>
    public class SysTextBox : TextBox
    {
        private readonly Label m_lblCue;

        public SysTextBox()
        {
            m_lblCue = new Label { AutoSize = false, Dock = DockStyle.Fill, ForeColor = Color.Gray, BackColor = Color.Transparent, Visible = false };
            m_lblCue.Click += (sender, e) => Focus();
            Controls.Add(m_lblCue);
        }

        /// <summary>
        /// The hint shown while the box is empty; null shows none.
        /// </summary>
        public string CueText
        {
            get { return m_lblCue.Text; }
            set { m_lblCue.Text = value; UpdateCue(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateCue();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            m_lblCue.Font = Font;
        }

        private void UpdateCue()
        {
            m_lblCue.Visible = TextLength == 0 && !string.IsNullOrEmpty(m_lblCue.Text);
        }
    }
}
