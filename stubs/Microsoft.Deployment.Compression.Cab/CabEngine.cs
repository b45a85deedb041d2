/*
 * Stand-in for Microsoft.Deployment.Compression.Cab, with only the members TopographerNidek calls.
 * The archive is written to a temporary folder and unpacked by Debian's cabextract.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Deployment.Compression
{
    public class ArchiveFileInfo
    {
        public ArchiveFileInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Microsoft.Deployment.Compression.Cab
{
    using Microsoft.Deployment.Compression;

    public class CabEngine : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cab-" + Guid.NewGuid().ToString("N"));

        public IList<ArchiveFileInfo> GetFileInfo(Stream stream)
        {
            string outFolder = Extract(stream, null);
            return Directory.GetFiles(outFolder, "*", SearchOption.AllDirectories)
                .Select(f => new ArchiveFileInfo(f.Substring(outFolder.Length + 1))).ToList();
        }

        public Stream Unpack(Stream stream, string fileName)
        {
            string outFolder = Extract(stream, fileName);
            return new MemoryStream(File.ReadAllBytes(Path.Combine(outFolder, fileName)));
        }

        private string Extract(Stream stream, string fileName)
        {
            Directory.CreateDirectory(_folder);
            string cabPath = Path.Combine(_folder, "archive.cab");
            string outFolder = Path.Combine(_folder, Guid.NewGuid().ToString("N"));
            stream.Position = 0;
            using (var file = File.Create(cabPath))
            {
                stream.CopyTo(file);
            }

            // The library reads cabinets in process, but this stub writes the archive to a
            // temporary file and runs the external cabextract program. It needs that program
            // installed, and a nonzero exit gives InvalidDataException.
            var start = new ProcessStartInfo("cabextract", "-q -d \"" + outFolder + "\"" + (fileName == null ? "" : " -F \"" + fileName + "\"") + " \"" + cabPath + "\"")
            {
                UseShellExecute = false
            };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidDataException("cabextract could not read the archive");
                }
            }
            return outFolder;
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
