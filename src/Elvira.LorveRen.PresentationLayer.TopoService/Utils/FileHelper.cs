/*
 * Retry helpers for files that another process may still be writing or holding open. Each helper
 * catches IOException, sleeps one second and tries again until the timeout in seconds has passed,
 * then throws TimeoutException. Other exception types leave at once. AllowAllAccess instead grants
 * the local Users group full control and reports success as a bool.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Utils
{
    public static class FileHelper
    {
        /// <summary>
        /// FileShare.None succeeds only when no other handle is open, and it blocks other openers
        /// while the caller holds the stream. With the default of 10 there are about ten attempts,
        /// one second apart. A missing file is retried for the full timeout because
        /// FileNotFoundException is an IOException.
        /// </summary>
        public static FileStream ReadFile(string filePath, int timeout = 10)
        {
            var isOpen = false;
            var start = DateTime.Now;
            while (!isOpen)
            {
                try
                {
                    // The caller owns the returned stream and must dispose it to release the
                    // exclusive lock.
                    var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
                    isOpen = true;
                    return fileStream;
                }
                catch (IOException)
                {

                }

                if (!isOpen)
                    Thread.Sleep(1000);

                if (DateTime.Now.Subtract(start).TotalSeconds >= timeout)
                    throw new TimeoutException(string.Format("Failed to open file '{0}' within {1} seconds", filePath, timeout));
            }
            throw new IOException(string.Format("Cannot read file '{0}'", filePath));
        }

		/// <summary>
		/// File.Delete does not throw for a missing file, so a path that does not exist counts as
		/// deleted on the first try.
		/// </summary>
		public static void DeleteFile(string filePath, int timeout = 10)
		{
			var deleted = false;
			var start = DateTime.Now;
			while (!deleted)
			{
				try
				{
					File.Delete(filePath);
					deleted = true;
				}
				catch (IOException)
				{

				}

				if (!deleted)
					Thread.Sleep(1000);

				// The deleted check keeps a delete that finishes exactly at the deadline from
				// being reported as a timeout.
				if (!deleted && DateTime.Now.Subtract(start).TotalSeconds >= timeout)
					throw new TimeoutException(string.Format("Failed to delete file '{0}' within {1} seconds", filePath, timeout));
			}
		}

        /// <summary>
        /// Reads the whole file in one call, with the same retry and timeout rule as ReadFile.
        /// </summary>
        public static string[] ReadAllLines(string filePath, int timeout = 10)
        {
            var isOpen = false;
            var start = DateTime.Now;
            while (!isOpen)
            {
                try
                {
                    var fileLines = File.ReadAllLines(filePath);
                    isOpen = true;
                    return fileLines;
                }
                catch (IOException)
                {

                }

                if (!isOpen)
                    Thread.Sleep(1000);

                if (DateTime.Now.Subtract(start).TotalSeconds >= timeout)
                    throw new TimeoutException(string.Format("Failed to open file '{0}' within {1} seconds", filePath, timeout));
            }
            throw new IOException(string.Format("Cannot read file '{0}'", filePath));
        }

        /// <summary>
        /// Adds an allow rule and keeps the existing ones. Any failure, such as a missing file or
        /// missing rights, gives false instead of an exception.
        /// </summary>
        public static bool AllowAllAccess(string fileName)
        {
            var allowed = false;
            try
            {
                // Get the well-known BUILTIN\USERS account from the local system and give access
                var securityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                var account = securityIdentifier.Translate(typeof(NTAccount)) as NTAccount;

                if (account != null)
                {
                    // Get well known account name based on the current culture 
                    var wellKnownUserName = account.ToString();

                    // Add full access right to the file 
                    var fileSecurity = File.GetAccessControl(fileName);
                    fileSecurity.AddAccessRule(new FileSystemAccessRule(wellKnownUserName, FileSystemRights.FullControl, AccessControlType.Allow));

                    // Set new access settings to the file
                    File.SetAccessControl(fileName, fileSecurity);

                    allowed = true;
                }
            }
            catch (Exception)
            {
                allowed = false;
            }

            return allowed;

        }

    }
}
