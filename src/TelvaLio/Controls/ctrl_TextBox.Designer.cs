namespace TelvaLio.Controls
{
    partial class ctrl_TextBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_InnerText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_InnerText
            // 
            this.lbl_InnerText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_InnerText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_InnerText.Location = new System.Drawing.Point(0, 0);
            this.lbl_InnerText.Size = new System.Drawing.Size(96, 16);
            this.lbl_InnerText.TabIndex = 0;
            this.lbl_InnerText.Text = "<Write me>";
            this.lbl_InnerText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_InnerText.Click += new System.EventHandler(this.lbl_InnerText_Click);
            // 
            // ctrl_TextBox
            // 
            this.Controls.Add(lbl_InnerText);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_InnerText;
    }
}
