/*
 * Stand-in for AutoUpdater.NET with the one member the TopoService host calls. In the background
 * it fetches the update file (<item><version>…</version><url>…</url></item>), compares its version
 * with the running program's and, when it is newer, offers to open the download. Any failure is
 * caught and the program goes on.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static void Start(string appCast)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (var client = new HttpClient())
                    {
                        var item = XDocument.Parse(await client.GetStringAsync(appCast)).Root;
                        var version = new Version((string)item.Element("version"));
                        var running = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                        if (version > running && MessageBox.Show($"Version {version} is available (running {running}). Download it now?",
                                "Update available", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Process.Start((string)item.Element("url"));
                        }
                    }
                }
                catch (Exception)
                {
                    // No update file, no network or a malformed file: the program runs on.
                }
            });
        }
    }
}
