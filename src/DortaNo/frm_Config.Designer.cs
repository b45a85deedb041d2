namespace DortaNo
{
    partial class frm_Config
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlExp_Processing = new TelvaLio.Controls.ctrl_Expander();
            this.btn_SelectExtAppPath = new System.Windows.Forms.Button();
            this.txt_ExtAppRunPath = new TelvaLio.Controls.ctrl_TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ctrl_EnableExtApp = new TelvaLio.Controls.ctrl_ToogleSwitch();
            this.ctrlExp_SaveMode = new TelvaLio.Controls.ctrl_Expander();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ctrl_Anonymize = new TelvaLio.Controls.ctrl_ToogleSwitch();
            this.btn_SelectSavePath = new System.Windows.Forms.Button();
            this.txt_SavePath = new TelvaLio.Controls.ctrl_TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ctrl_FilenameMode = new TelvaLio.Controls.ctrl_ToogleSwitch();
            this.ctrl_DialogButtons1 = new TelvaLio.Controls.ctrl_DialogButtons();
            this.ctrlExp_Processing.SuspendLayout();
            this.ctrlExp_SaveMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctrlExp_Processing
            // 
            this.ctrlExp_Processing.BackColor = System.Drawing.Color.White;
            this.ctrlExp_Processing.Controls.Add(this.btn_SelectExtAppPath);
            this.ctrlExp_Processing.Controls.Add(this.txt_ExtAppRunPath);
            this.ctrlExp_Processing.Controls.Add(this.label3);
            this.ctrlExp_Processing.Controls.Add(this.ctrl_EnableExtApp);
            this.ctrlExp_Processing.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlExp_Processing.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlExp_Processing.Href = 20;
            this.ctrlExp_Processing.IsCloseVisible = false;
            this.ctrlExp_Processing.isCollapsed = false;
            this.ctrlExp_Processing.IsCollapsedVisible = true;
            this.ctrlExp_Processing.Location = new System.Drawing.Point(0, 165);
            this.ctrlExp_Processing.MaximumSize = new System.Drawing.Size(1000, 130);
            this.ctrlExp_Processing.Name = "ctrlExp_Processing";
            this.ctrlExp_Processing.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.ctrlExp_Processing.Size = new System.Drawing.Size(494, 126);
            this.ctrlExp_Processing.TabIndex = 1;
            this.ctrlExp_Processing.Title = "External Application Run";
            this.ctrlExp_Processing.TitleColor = System.Drawing.Color.DimGray;
            this.ctrlExp_Processing.TopicID = -1;
            // 
            // btn_SelectExtAppPath
            // 
            this.btn_SelectExtAppPath.AutoSize = true;
            this.btn_SelectExtAppPath.Image = global::DortaNo.Properties.Resources.img_OpenFolder32;
            this.btn_SelectExtAppPath.Location = new System.Drawing.Point(431, 70);
            this.btn_SelectExtAppPath.Name = "btn_SelectExtAppPath";
            this.btn_SelectExtAppPath.Size = new System.Drawing.Size(38, 38);
            this.btn_SelectExtAppPath.TabIndex = 20;
            this.btn_SelectExtAppPath.UseVisualStyleBackColor = true;
            this.btn_SelectExtAppPath.Click += new System.EventHandler(this.btn_SelectExtAppPath_Click);
            // 
            // txt_ExtAppRunPath
            // 
            this.txt_ExtAppRunPath.InnerText = "<Application Path>";
            this.txt_ExtAppRunPath.InnerTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txt_ExtAppRunPath.InnerTextColor = System.Drawing.Color.Gray;
            this.txt_ExtAppRunPath.InnerTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ExtAppRunPath.InnerTextImage = null;
            this.txt_ExtAppRunPath.InnerTextImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txt_ExtAppRunPath.Location = new System.Drawing.Point(29, 78);
            this.txt_ExtAppRunPath.Name = "txt_ExtAppRunPath";
            this.txt_ExtAppRunPath.ReadOnly = true;
            this.txt_ExtAppRunPath.Size = new System.Drawing.Size(383, 22);
            this.txt_ExtAppRunPath.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(83, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 16);
            this.label3.TabIndex = 20;
            this.label3.Text = "Enable";
            // 
            // ctrl_EnableExtApp
            // 
            this.ctrl_EnableExtApp.DarkTheme = false;
            this.ctrl_EnableExtApp.DisableSelection = false;
            this.ctrl_EnableExtApp.HighlightTrue = true;
            this.ctrl_EnableExtApp.Location = new System.Drawing.Point(29, 35);
            this.ctrl_EnableExtApp.MaximumSize = new System.Drawing.Size(48, 28);
            this.ctrl_EnableExtApp.MinimumSize = new System.Drawing.Size(48, 28);
            this.ctrl_EnableExtApp.Name = "ctrl_EnableExtApp";
            this.ctrl_EnableExtApp.Size = new System.Drawing.Size(48, 28);
            this.ctrl_EnableExtApp.TabIndex = 20;
            // 
            // ctrlExp_SaveMode
            // 
            this.ctrlExp_SaveMode.BackColor = System.Drawing.Color.White;
            this.ctrlExp_SaveMode.Controls.Add(this.label5);
            this.ctrlExp_SaveMode.Controls.Add(this.label4);
            this.ctrlExp_SaveMode.Controls.Add(this.ctrl_Anonymize);
            this.ctrlExp_SaveMode.Controls.Add(this.btn_SelectSavePath);
            this.ctrlExp_SaveMode.Controls.Add(this.txt_SavePath);
            this.ctrlExp_SaveMode.Controls.Add(this.label2);
            this.ctrlExp_SaveMode.Controls.Add(this.label1);
            this.ctrlExp_SaveMode.Controls.Add(this.ctrl_FilenameMode);
            this.ctrlExp_SaveMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlExp_SaveMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlExp_SaveMode.Href = 20;
            this.ctrlExp_SaveMode.IsCloseVisible = false;
            this.ctrlExp_SaveMode.isCollapsed = false;
            this.ctrlExp_SaveMode.IsCollapsedVisible = true;
            this.ctrlExp_SaveMode.Location = new System.Drawing.Point(0, 0);
            this.ctrlExp_SaveMode.MaximumSize = new System.Drawing.Size(1000, 165);
            this.ctrlExp_SaveMode.Name = "ctrlExp_SaveMode";
            this.ctrlExp_SaveMode.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.ctrlExp_SaveMode.Size = new System.Drawing.Size(494, 165);
            this.ctrlExp_SaveMode.TabIndex = 0;
            this.ctrlExp_SaveMode.Title = "FENRATRA File Path";
            this.ctrlExp_SaveMode.TitleColor = System.Drawing.Color.DimGray;
            this.ctrlExp_SaveMode.TopicID = -1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(255, 122);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 16);
            this.label5.TabIndex = 22;
            this.label5.Text = "Anonymize OFF";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(98, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "Anonymize ON";
            // 
            // ctrl_Anonymize
            // 
            this.ctrl_Anonymize.DarkTheme = false;
            this.ctrl_Anonymize.DisableSelection = false;
            this.ctrl_Anonymize.HighlightTrue = true;
            this.ctrl_Anonymize.Location = new System.Drawing.Point(201, 117);
            this.ctrl_Anonymize.MaximumSize = new System.Drawing.Size(48, 28);
            this.ctrl_Anonymize.MinimumSize = new System.Drawing.Size(48, 28);
            this.ctrl_Anonymize.Name = "ctrl_Anonymize";
            this.ctrl_Anonymize.Size = new System.Drawing.Size(48, 28);
            this.ctrl_Anonymize.TabIndex = 20;
            // 
            // btn_SelectSavePath
            // 
            this.btn_SelectSavePath.AutoSize = true;
            this.btn_SelectSavePath.Image = global::DortaNo.Properties.Resources.img_OpenFolder32;
            this.btn_SelectSavePath.Location = new System.Drawing.Point(431, 29);
            this.btn_SelectSavePath.Name = "btn_SelectSavePath";
            this.btn_SelectSavePath.Size = new System.Drawing.Size(38, 38);
            this.btn_SelectSavePath.TabIndex = 19;
            this.btn_SelectSavePath.UseVisualStyleBackColor = true;
            this.btn_SelectSavePath.Click += new System.EventHandler(this.btn_SelectSavePath_Click);
            // 
            // txt_SavePath
            // 
            this.txt_SavePath.InnerText = "<Save Path>";
            this.txt_SavePath.InnerTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txt_SavePath.InnerTextColor = System.Drawing.Color.Gray;
            this.txt_SavePath.InnerTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_SavePath.InnerTextImage = null;
            this.txt_SavePath.InnerTextImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txt_SavePath.Location = new System.Drawing.Point(29, 37);
            this.txt_SavePath.Name = "txt_SavePath";
            this.txt_SavePath.ReadOnly = true;
            this.txt_SavePath.Size = new System.Drawing.Size(383, 22);
            this.txt_SavePath.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(255, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Automatic generated filename";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(49, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "User selected filename";
            // 
            // ctrl_FilenameMode
            // 
            this.ctrl_FilenameMode.DarkTheme = false;
            this.ctrl_FilenameMode.DisableSelection = false;
            this.ctrl_FilenameMode.HighlightTrue = true;
            this.ctrl_FilenameMode.Location = new System.Drawing.Point(201, 75);
            this.ctrl_FilenameMode.MaximumSize = new System.Drawing.Size(48, 28);
            this.ctrl_FilenameMode.MinimumSize = new System.Drawing.Size(48, 28);
            this.ctrl_FilenameMode.Name = "ctrl_FilenameMode";
            this.ctrl_FilenameMode.Size = new System.Drawing.Size(48, 28);
            this.ctrl_FilenameMode.TabIndex = 0;
            // 
            // ctrl_DialogButtons1
            // 
            this.ctrl_DialogButtons1.BackColor = System.Drawing.SystemColors.Control;
            this.ctrl_DialogButtons1.Buttons = System.Windows.Forms.MessageBoxButtons.OK;
            this.ctrl_DialogButtons1.ButtonsAlignment = TelvaLio.Controls.ctrl_DialogButtons.ButtonsAlignments.Right;
            this.ctrl_DialogButtons1.DefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
            this.ctrl_DialogButtons1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ctrl_DialogButtons1.EnabledOkButton = true;
            this.ctrl_DialogButtons1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrl_DialogButtons1.IsCheckBoxShowAgainVisible = false;
            this.ctrl_DialogButtons1.Location = new System.Drawing.Point(0, 291);
            this.ctrl_DialogButtons1.MaximumSize = new System.Drawing.Size(10000, 70);
            this.ctrl_DialogButtons1.MinimumSize = new System.Drawing.Size(100, 50);
            this.ctrl_DialogButtons1.Name = "ctrl_DialogButtons1";
            this.ctrl_DialogButtons1.ShowAgain = null;
            this.ctrl_DialogButtons1.Size = new System.Drawing.Size(494, 50);
            this.ctrl_DialogButtons1.TabIndex = 0;
            // 
            // frm_Config
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(494, 341);
            this.Controls.Add(this.ctrlExp_Processing);
            this.Controls.Add(this.ctrlExp_SaveMode);
            this.Controls.Add(this.ctrl_DialogButtons1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Config";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FENRATRA Saver MyElvira Config ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frm_Config_Load);
            this.ctrlExp_Processing.ResumeLayout(false);
            this.ctrlExp_Processing.PerformLayout();
            this.ctrlExp_SaveMode.ResumeLayout(false);
            this.ctrlExp_SaveMode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private TelvaLio.Controls.ctrl_Expander ctrlExp_SaveMode;
        private TelvaLio.Controls.ctrl_TextBox txt_SavePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private TelvaLio.Controls.ctrl_ToogleSwitch ctrl_FilenameMode;
        private TelvaLio.Controls.ctrl_Expander ctrlExp_Processing;
        private System.Windows.Forms.Button btn_SelectSavePath;
        private System.Windows.Forms.Button btn_SelectExtAppPath;
        private TelvaLio.Controls.ctrl_TextBox txt_ExtAppRunPath;
        private System.Windows.Forms.Label label3;
        private TelvaLio.Controls.ctrl_ToogleSwitch ctrl_EnableExtApp;
        private TelvaLio.Controls.ctrl_DialogButtons ctrl_DialogButtons1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private TelvaLio.Controls.ctrl_ToogleSwitch ctrl_Anonymize;
    }
}
