/*
 * Drives frm_Config as a user would. Open shows the dialog with ShowDialog and runs a test's
 * actions from its Shown event, and Field reaches its controls through their field names by
 * reflection. The first test checks that the dialog shows the FENRATRAConfigFile_LorveRen
 * singleton's values, writes edits to the settings file only on OK, and shows the saved values on
 * the next open. The second test checks the ctrl_TextBox hint and the ctrl_DialogButtons results.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DortaNo;
using FenratraEyeCommon;
using TelvaLio.Controls;
using Xunit;

namespace Tests
{
    // frm_Config as a program opens it; the settings file goes to a fresh ApplicationData folder.
    public class DortaNoTests
    {
        /// <summary>
        /// This runs in the static constructor, so the folder is set before either test opens the
        /// dialog; both tests share it.
        /// </summary>
        static DortaNoTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "dortano-" + Path.GetRandomFileName()));
        }

        /// <summary>
        /// GetField with public and non-public instance flags finds the designer's control fields
        /// by name. A name that matches no field gives null there and then a
        /// NullReferenceException, and a field of another type gives an InvalidCastException.
        /// </summary>
        static T Field<T>(Control owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);

        // Opens the dialog modally; onShown acts as the user does. A failure closes it and is rethrown.
        static DialogResult Open(Action<frm_Config> onShown)
        {
            var form = new frm_Config();
            Exception failure = null;
            // Shown fires inside ShowDialog's modal loop once the form is displayed, so onShown
            // works on live controls; closing the form ends ShowDialog with DialogResult.Cancel.
            form.Shown += (s, e) =>
            {
                try { onShown(form); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            var result = form.ShowDialog();
            // The failure is rethrown only after ShowDialog has returned, so a failed assertion
            // inside onShown fails the test and the dialog does not stay open.
            if (failure != null) throw failure;
            return result;
        }

        [Fact]
        public void DialogShowsSavedSettingsSavesOnOkAndKeepsThemOnCancel()
        {
            var config = FENRATRAConfigFile_LorveRen.Instance;
            config.OutputPath = "/data/out";
            config.Anonymize = true;
            config.EnableExtAppRun = false;

            string shownPath = null;
            bool shownAnonymize = false;
            var result = Open(form =>
            {
                shownPath = Field<ctrl_TextBox>(form, "txt_SavePath").Text;
                shownAnonymize = Field<ctrl_ToogleSwitch>(form, "ctrl_Anonymize").Checked;
                Field<ctrl_TextBox>(form, "txt_SavePath").Text = "/data/new";
                Field<ctrl_TextBox>(form, "txt_ExtAppRunPath").Text = "/usr/bin/viewer";
                Field<ctrl_ToogleSwitch>(form, "ctrl_EnableExtApp").Checked = true;
                Field<ctrl_ToogleSwitch>(form, "ctrl_FilenameMode").Checked = true;
                // This handler never closes the form, so the OK button alone must end ShowDialog,
                // and with DialogResult.OK.
                Field<ctrl_DialogButtons>(form, "ctrl_DialogButtons1").btn_Ok.PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("/data/out", shownPath);
            Assert.True(shownAnonymize);

            FENRATRAConfigFile_LorveRen saved;
            // The settings are read back from the file with XmlSerializer rather than from
            // Instance, so the asserts check what was written to disk.
            using (var stream = File.OpenRead(FENRATRAConfigFile_LorveRen.FileName))
                saved = (FENRATRAConfigFile_LorveRen)new XmlSerializer(typeof(FENRATRAConfigFile_LorveRen)).Deserialize(stream);
            Assert.Equal("/data/new", saved.OutputPath);
            Assert.Equal("/usr/bin/viewer", saved.ExtAppPath);
            // Anonymize was not touched in the dialog, so true comes from the setup above;
            // UserSelectedFileName is expected to follow ctrl_FilenameMode.
            Assert.True(saved.EnableExtAppRun && saved.UserSelectedFileName && saved.Anonymize);

            // A close without OK leaves the stored settings; the next open shows what was saved.
            Open(form => { Field<ctrl_TextBox>(form, "txt_SavePath").Text = "/data/lost"; form.Close(); });
            Open(form => { shownPath = Field<ctrl_TextBox>(form, "txt_SavePath").Text; form.Close(); });
            Assert.Equal("/data/new", shownPath);
            // The in-memory singleton is checked as well, so an edit dropped on close must not
            // reach it either.
            Assert.Equal("/data/new", FENRATRAConfigFile_LorveRen.Instance.OutputPath);
        }

        [Fact]
        public void TextBoxHintShowsOnlyForEmptyTextAndDialogButtonsGiveTheirResults()
        {
            bool hintWithText = true, hintEmpty = false, hintFocused = true;
            var result = Open(form =>
            {
                var box = Field<ctrl_TextBox>(form, "txt_SavePath");
                var hint = Field<Label>(box, "lbl_InnerText");
                box.Text = "/x";
                hintWithText = hint.Visible;
                box.Text = "";
                hintEmpty = hint.Visible;
                // With focus, the hint is expected to stay hidden even after the text is emptied
                // again.
                box.Focus();
                box.Text = "/y";
                box.Text = "";
                hintFocused = hint.Visible;
                var buttons = Field<ctrl_DialogButtons>(form, "ctrl_DialogButtons1");
                Assert.False(buttons.btn_Cancel.Visible);
                buttons.Buttons = MessageBoxButtons.OKCancel;
                Assert.True(buttons.btn_Ok.Visible && buttons.btn_Cancel.Visible);
                // There is no Close here: the Cancel button itself must end ShowDialog, and with
                // DialogResult.Cancel.
                buttons.btn_Cancel.PerformClick();
            });
            Assert.False(hintWithText);
            Assert.True(hintEmpty);
            Assert.False(hintFocused);
            Assert.Equal(DialogResult.Cancel, result);
        }
    }
}
