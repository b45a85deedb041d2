using System;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace TelvaLio
{
    /// <summary>
    /// Helper class for all File Operations
    /// </summary>
    public class FSmng
    {
        #region Folders

        /// <summary>
        /// User application data path
        /// </summary>
        public static string UserAppPath
        {
            get
            {
                string userAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "P4");
                CreateDirectory_Safe(userAppPath);

                return userAppPath;
            }
        }


        /// <summary>
        /// Common application data path
        /// </summary>
        public static string CommonAppPath
        {
            get
            {
                string commonAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "P4Data");

                if (!Directory.Exists(commonAppPath))
                {
                    try
                    {
                        CreateDirectory_Safe(commonAppPath);
                        DirectoryInfo dInfo = new DirectoryInfo(commonAppPath);
                        DirectorySecurity dSecurity = dInfo.GetAccessControl();
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                        dInfo.SetAccessControl(dSecurity);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Unhandled exception [PhoenixRootFolder]: " + ex.Message);
                    }
                }

                return commonAppPath;
            }
        }

        /// <summary>
        /// Logs path
        /// </summary>
        public static string LogsPath
        {
            get
            {
                string logsRepositoryPath = Path.Combine(CommonAppPath, "Logs");
                CreateDirectory_Safe(logsRepositoryPath);

                return logsRepositoryPath;
            }
        }

        /// <summary>
        /// Spooling Directory path
        /// </summary>
        public static string SpoolingPath
        {
            get
            {
                string spoolingPath = Path.Combine(UserAppPath, "Spooling");
                CreateDirectory_Safe(spoolingPath);
                return spoolingPath;
            }
        }

        /// <summary>
        /// OnlineLogs Repository Path
        /// </summary>
        public static string OnlineLogsRepositoryFolder
        {
            get
            {
                string onlinelogsRepositoryPath = Path.Combine(CommonAppPath, "OnlineLogs");
                CreateDirectory_Safe(onlinelogsRepositoryPath);

                return onlinelogsRepositoryPath;
            }
        }

        /// <summary>
        /// Diagnostic repository folder
        /// </summary>
        public static string DiagnosticRepositoryFolder
        {
            get
            {
                string diagnosticPath = Path.Combine(CommonAppPath, "Diagnostic");
                CreateDirectory_Safe(diagnosticPath);

                return diagnosticPath;
            }
        }

        /// <summary>
        /// Print logo file
        /// </summary>
        public static string PrintLogoFile
        {
            get
            {
                return Path.Combine(UserAppPath, "LOGO");
            }
        }

        /// <summary>
        /// JalvizoDryEye logo file
        /// </summary>
        public static string JalvizoDryEyeLogoFile
        {
            get
            {
                return Path.Combine(UserAppPath, "JALVIZO_DRE_LOGO");
            }
        }

        /// <summary>
        /// XML Configuration File
        /// </summary>
        public static string XMLConfigFileName
        {
            get { return Path.Combine(UserAppPath, "config.xml"); }
        }

        /// <summary>
        /// Feature common settings file
        /// </summary>
        public static string CommonSettingsFileName
        {
            get
            {
                return Path.Combine(UserAppPath, "Common.settings");
            }
        }

        /// <summary>
        /// New temporary folder
        /// </summary>
        public static string TempDirectory
        {
            get
            {
                string tmpDir;
                CreateDirectory_Safe(tmpDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
                return tmpDir;
            }
        }

        /// <summary>
        /// Return a temporary file name
        /// </summary>
        /// <returns></returns>
        public static string GetTempFileName_Safe()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Get the step export filters path
        /// </summary>
        /// <param name="examID"></param>
        /// <returns></returns>
        public static string GetExportIndicesFilterPathByExamID(string examID)
        {
            string eifPath = Path.Combine(UserAppPath, "ExportIndicesFilters", examID);
            CreateDirectory_Safe(Path.GetDirectoryName(eifPath));
            return eifPath;
        }
        #endregion

        #region File Operations

        #region Directory (CRUD) Operations
        /// <summary>
        /// This function checks for existence of a directory and creates it, then in a loop with a slight delay
        /// waits for the directory to be reported as existing
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static void CreateDirectory_Safe(string dir)
        {
            if (Directory.Exists(dir))
            {
                return;
            }

            bool created = false;
            Directory.CreateDirectory(dir);
            for (int i = 0; i < 1000; i++)
            {
                if (Directory.Exists(dir))
                {
                    created = true;
                    break;
                }
                Thread.Sleep(10);
            }

            if (!created)
            {
                throw new Exception(string.Format("Unable to create folder: {0}", dir));
            }
            return;
        }

        /// <summary>
        /// Moves a directory, retrying for a while if the move fails
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        public static void MoveDirectory_Safe(string src, string dest)
        {
            bool moved = false;
            for (int i = 0; i < 20; i++)
            {
                try
                {
                    Directory.Move(src, dest);
                    moved = true;
                }
                catch
                {
                    Thread.Sleep(500);
                    continue;
                }
                break;
            }

            if (!moved)
            {
                throw new Exception(string.Format("Unable to move folder from src: {0} to {1}", src, dest));
            }
        }

        /// <summary>
        /// Deletes a directory recursively, retrying for a while if it is in use
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static bool DeleteDirectory_Safe(string dir)
        {
            if (!Directory.Exists(dir))
            {
                return true;
            }

            bool deleted = false;
            for (int i = 0; i < 80; i++)
            {
                try
                {
                    Directory.Delete(dir, true);
                    // A delete another process keeps pending is waited for a second at most.
                    for (int j = 0; j < 100 && Directory.Exists(dir); j++)
                    {
                        Thread.Sleep(10);
                    }
                    deleted = !Directory.Exists(dir);
                }
                catch (IOException)
                {
                    Thread.Sleep(50);
                    continue;
                }
                break;
            }

            if (!deleted)
            {
                throw new Exception(string.Format("Unable to delete folder: {0}", dir));
            }
            return deleted;
        }
        #endregion

        /// <summary>
        /// Deletes a file, retrying for a while if it is in use
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool DeleteFile_Safe(string file)
        {
            if (!File.Exists(file))
            {
                return true;
            }

            bool deleted = false;
            for (int i = 0; i < 80; i++)
            {
                try
                {
                    File.Delete(file);
                    // A delete another process keeps pending is waited for a second at most.
                    for (int j = 0; j < 100 && File.Exists(file); j++)
                    {
                        Thread.Sleep(10);
                    }
                    deleted = !File.Exists(file);
                }
                catch (IOException)
                {
                    Thread.Sleep(50);
                    continue;
                }
                break;
            }

            if (!deleted)
            {
                throw new UnauthorizedAccessException(string.Format("Unable to delete file: {0}", file));
            }
            return deleted;
        }

        /// <summary>
        /// Deletes the file if present and creates a new FileStream on it
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static FileStream CreateFileStream_Safe(string file)
        {
            if (!DeleteFile_Safe(file))
            {
                return null;
            }

            try
            {
                return new FileStream(file, FileMode.Create);
            }
            catch
            {
                throw new Exception("Unable to create FileStream with GetFileStream_Safe() function.");
            }
        }
        #endregion
    }
}
