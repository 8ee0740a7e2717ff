
namespace SelriVel.UI.MailPreview.Forms
{
    partial class AttachmentPreview
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlBack;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlBack = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(794, 572);
            this.pnlBack.TabIndex = 1;
            // 
            // AttachmentPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 572);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AttachmentPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attachment Preview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttachmentPreview_FormClosing);
            this.Load += new System.EventHandler(this.AttachmentPreview_Load);
            this.Shown += new System.EventHandler(this.AttachmentPreview_Shown);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
