/*
 * Integration tests that run the TorsaRia program under mono in a fresh temporary folder and judge
 * it only by the files it leaves behind. Run copies the program next to a generated config, starts
 * it with the given paths as arguments and waits for it to exit. NewRoot builds the folder layout
 * that this config expects. Each test then checks which files were moved, which were copied and
 * whether the trigger file appeared.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class TorsaRiaTests
    {
        // Runs TorsaRia.exe as it is started, from a copy whose config points at a fresh folder.
        static string Run(string root, params string[] args)
        {
            // The assembly that holds FileHelper is copied as the executable, so the config
            // written beside it in bin is the one it reads.
            var exe = typeof(TorsaRia.FileHelper).Assembly.Location;
            var bin = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName;
            File.Copy(exe, Path.Combine(bin, "TorsaRia.exe"));
            // copyFiles names the source folder first and then file names in it; missing.ini is
            // never created, so the tests expect it to be skipped.
            File.WriteAllText(Path.Combine(bin, "TorsaRia.exe.config"),
                "<configuration><appSettings>" +
                $"<add key=\"targetFolder\" value=\"{root}/target\"/>" +
                $"<add key=\"copyFiles\" value=\"{root}/source;settings.ini;missing.ini\"/>" +
                "<add key=\"triggerFile\" value=\"import.trigger\"/>" +
                "</appSettings></configuration>");
            var p = Process.Start(new ProcessStartInfo("mono", Path.Combine(bin, "TorsaRia.exe") + " " + string.Join(" ", args)) { UseShellExecute = false });
            // The exit code is not checked; the tests draw every conclusion from the files on
            // disk.
            p.WaitForExit();
            return Path.Combine(root, "target");
        }

        static string NewRoot()
        {
            // A random name gives each run its own folders, so tests cannot see one another's
            // files.
            var root = Path.Combine(Path.GetTempPath(), "torsaria-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "target"));
            Directory.CreateDirectory(Path.Combine(root, "source"));
            File.WriteAllText(Path.Combine(root, "source", "settings.ini"), "x=1");
            return root;
        }

        [Fact]
        public void MovesArgumentFilesCopiesConfiguredFilesAndWritesTrigger()
        {
            var root = NewRoot();
            var a = Path.Combine(root, "a.dat");
            var b = Path.Combine(root, "b.dat");
            File.WriteAllText(a, "A");
            File.WriteAllText(b, "B");

            var target = Run(root, a, b);

            Assert.Equal("A", File.ReadAllText(Path.Combine(target, "a.dat")));
            Assert.Equal("B", File.ReadAllText(Path.Combine(target, "b.dat")));
            // Checking that a.dat is gone from root shows it was moved, not copied.
            Assert.False(File.Exists(a));
            Assert.Equal("x=1", File.ReadAllText(Path.Combine(target, "settings.ini")));
            Assert.False(File.Exists(Path.Combine(target, "missing.ini")));
            Assert.True(File.Exists(Path.Combine(target, "import.trigger")));
        }

        [Fact]
        public void MissingArgumentFileIsSkippedButAFailedMoveWritesNoTrigger()
        {
            var root = NewRoot();
            var a = Path.Combine(root, "a.dat");
            File.WriteAllText(a, "A");

            // The missing path comes first, yet a.dat is still moved and the trigger still
            // written.
            var target = Run(root, Path.Combine(root, "nothere.dat"), a);

            Assert.True(File.Exists(Path.Combine(target, "a.dat")));
            Assert.False(File.Exists(Path.Combine(target, "nothere.dat")));
            Assert.True(File.Exists(Path.Combine(target, "import.trigger")));

            // A folder in the target holding the first file's name makes its move fail.
            root = NewRoot();
            a = Path.Combine(root, "a.dat");
            var b = Path.Combine(root, "b.dat");
            File.WriteAllText(a, "A");
            File.WriteAllText(b, "B");
            Directory.CreateDirectory(Path.Combine(root, "target", "a.dat"));

            target = Run(root, a, b);

            // The failed first move leaves a.dat in place, b.dat is then not moved either, and no
            // trigger is written.
            Assert.True(File.Exists(a));
            Assert.False(File.Exists(Path.Combine(target, "b.dat")));
            Assert.False(File.Exists(Path.Combine(target, "import.trigger")));
        }
    }
}
