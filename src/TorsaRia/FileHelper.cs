/*
 * Retries file reads that fail with IOException, such as while another process still holds the
 * file, pausing one second between attempts until the timeout in seconds runs out and a
 * TimeoutException is thrown. Other exception types propagate at once.
 */
using System;
using System.IO;
using System.Threading;

namespace TorsaRia
{
    public static class FileHelper
    {
        public static FileStream ReadFile(string filePath, int timeout = 10)
        {
            var success = false;
            var startTime = DateTime.Now;
            while (!success)
            {
                try
                {
                    // FileShare.None makes the open fail while any other handle is open, and it
                    // keeps others out until the caller disposes the returned stream.
                    var result = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
                    success = true;
                    return result;
                }
                catch (IOException)
                {

                }

                if (!success)
                    Thread.Sleep(1000);

                // The check comes after the pause, so a timeout of 0 still gives one attempt plus
                // a one-second wait before throwing.
                if (DateTime.Now.Subtract(startTime).TotalSeconds >= timeout)
                    throw new TimeoutException(string.Format("Failed to open file '{0}' within {1} seconds", filePath, timeout));
            }

            throw new IOException(string.Format("Cannot read file '{0}'", filePath));
        }

        public static string[] ReadAllLines(string filePath, int timeout = 10)
        {
            var success = false;
            var startTime = DateTime.Now;
            while (!success)
            {
                try
                {
                    // A missing file raises FileNotFoundException, an IOException, so it is
                    // retried until the timeout rather than failing at once.
                    var result = File.ReadAllLines(filePath);
                    success = true;
                    return result;
                }
                catch (IOException)
                {

                }

                if (!success)
                    Thread.Sleep(1000);

                if (DateTime.Now.Subtract(startTime).TotalSeconds >= timeout)
                    throw new TimeoutException(string.Format("Failed to open file '{0}' within {1} seconds", filePath, timeout));
            }

            throw new IOException(string.Format("Cannot read file '{0}'", filePath));
        }
    }
}
