/*
 * Shows the DortaNo settings dialog modally, then writes the dialog's result, the settings file's
 * path and every stored setting to the console.
 */
using System;
using System.Windows.Forms;
using DortaNo;
using FenratraEyeCommon;

namespace DortaNoExample
{
    /// <summary>
    /// Example: opens the DortaNo settings dialog; after it closes, prints what is stored.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // ShowDialog blocks until the dialog closes, so the settings are read and printed only
            // after the user is done with them.
            var result = new frm_Config().ShowDialog();
            var config = FENRATRAConfigFile_LorveRen.Instance;
            Console.WriteLine("{0}; settings in {1}", result, FENRATRAConfigFile_LorveRen.FileName);
            Console.WriteLine("OutputPath={0} ExtAppPath={1} UserSelectedFileName={2} EnableExtAppRun={3} Anonymize={4}",
                config.OutputPath, config.ExtAppPath, config.UserSelectedFileName, config.EnableExtAppRun, config.Anonymize);
        }
    }
}
