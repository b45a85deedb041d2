/*
 * Edits the settings held by FENRATRAConfigFile_LorveRen.Instance through a dialog: the Load
 * handler copies the stored output path, external application path and three flags into the
 * controls, the two picker buttons replace the read-only path boxes, and closing with OK writes
 * every value back and saves. Closing any other way leaves the stored settings unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using TelvaLio.Controls;
using FenratraEyeCommon;

namespace DortaNo
{
    public partial class frm_Config : Form
    {
        public frm_Config()
        {
            InitializeComponent();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.DialogResult == DialogResult.OK)
            {
                FENRATRAConfigFile_LorveRen.Instance.OutputPath = txt_SavePath.Text;
                FENRATRAConfigFile_LorveRen.Instance.ExtAppPath = txt_ExtAppRunPath.Text;
                FENRATRAConfigFile_LorveRen.Instance.UserSelectedFileName = ctrl_FilenameMode.Checked;
                FENRATRAConfigFile_LorveRen.Instance.EnableExtAppRun = ctrl_EnableExtApp.Checked;
                FENRATRAConfigFile_LorveRen.Instance.Anonymize = ctrl_Anonymize.Checked;
                // Save runs only after all five values are assigned, so what is written holds the
                // whole edit.
                FENRATRAConfigFile_LorveRen.Instance.Save();
            }
        }
        private void frm_Config_Load(object sender, EventArgs e)
        {
            txt_SavePath.Text = FENRATRAConfigFile_LorveRen.Instance.OutputPath;
            txt_ExtAppRunPath.Text= FENRATRAConfigFile_LorveRen.Instance.ExtAppPath;
            ctrl_FilenameMode.Checked=FENRATRAConfigFile_LorveRen.Instance.UserSelectedFileName;
            ctrl_EnableExtApp.Checked=FENRATRAConfigFile_LorveRen.Instance.EnableExtAppRun;
            ctrl_Anonymize.Checked = FENRATRAConfigFile_LorveRen.Instance.Anonymize;
        }
        private void btn_SelectSavePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Cancelling keeps the previous path; since the box is read-only, these pickers are
            // the only way to change it.
            if (dialog.ShowDialog() == DialogResult.OK)
                txt_SavePath.Text = dialog.SelectedPath;
        }
        private void btn_SelectExtAppPath_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
                txt_ExtAppRunPath.Text = dialog.FileName;
        }
    }
}
