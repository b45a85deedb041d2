using System;
using System.Linq;
using System.IO;
using System.Configuration;
using System.Threading;

namespace TorsaRia
{
    class Program
    {
        static void Main(string[] args)
        {
            // Lese das Zielverzeichnis ein
            string destDir = ReadSetting("targetFolder");

            // Prüfe, dass das Ziel gültig ist
            if (!string.IsNullOrEmpty(destDir) && Directory.Exists(destDir))
            {
                // Lese die Dateien, die zuerst aufgespielt werden müssen
                string copyFilesSetting = ReadSetting("copyFiles");
                if (!string.IsNullOrEmpty(copyFilesSetting))
                {                    
                    // First entry is the source folder, the rest are file names relative to it,
                    // e.g. "C:\src;a.txt;b.txt" copies a.txt and b.txt; a single entry copies
                    // nothing.
                    var copyfiles = copyFilesSetting.Trim().Split(';');
                    if (copyfiles.Length > 1)
                    {
                        for (int i=1;i<copyfiles.Length; i++)
                        {
                            string sourceFilePath = Path.Combine(copyfiles[0], copyfiles[i]);
                            string destFilePath = Path.Combine(destDir, copyfiles[i]);
                            if(File.Exists(sourceFilePath))
                            {
                                // File.Copy does not overwrite, so the old copy is removed first;
                                // deleting a missing file is not an error.
                                File.Delete(destFilePath);
                                File.Copy(sourceFilePath, destFilePath);
                            }
                        }
                    }
                }

                // Lese alle Dateien, die als parameter übergeben wurden
                if (args.Any())
                {
                    foreach (var fullPath in args)
                    {
                        if (File.Exists(fullPath))
                        {
                            var fileName = Path.GetFileName(fullPath);
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                // Bereite das Ziel vor
                                var destFile = Path.Combine(destDir, fileName);
                                try
                                {
                                    File.Delete(destFile);
                                    // Move fails if the target exists, hence the delete; on any
                                    // failure the remaining arguments are skipped and no trigger
                                    // file is written, so the importer does not start on a part.
                                    File.Move(fullPath, destFile);
                                }
                                catch (Exception e)
                                {
                                    Console.Error.WriteLine(e.Message);
                                    Environment.ExitCode = 1;
                                    return;
                                } 
                            }
                        }
                    }
                }
                // Schreibe abschluss datei
                string triggerFileName = ReadSetting("triggerFile");
                if (!string.IsNullOrEmpty(triggerFileName))
                {
                    var endFile = Path.Combine(destDir, triggerFileName);

                    // The importer picks up the trigger file; recreating it after the payload
                    // files are in place ensures it only starts once they are complete.
                    if (File.Exists(endFile))
                    {
                        // Eine Datei existiert noch: Lösche diese und warte 2 Sekunden bis das Protokollsystem es aufgegriffen und
                        // geloeaht haben sollte
                        try
                        {
                            File.Delete(endFile);
                            // The wait happens only if the delete succeeded; a failed delete is
                            // ignored and Create then truncates the existing file.
                            Thread.Sleep(2 * 1000);
                        }
                        catch
                        {

                        }
                    }
                    File.Create(endFile).Close();
                }
            }
        }

        private static string ReadSetting(string key)
        {
            var appSettings = ConfigurationManager.AppSettings;
            // A missing key yields an empty string, which the callers treat as not configured.
            if (appSettings.AllKeys.Contains(key))
                return appSettings[key];
            else
                return string.Empty;
        }
    }
}
