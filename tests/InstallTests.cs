/*
 * Exercises HttpUtil, FileUtil and Utilities against fresh temp folders, a local FileHost serving
 * files over HTTP, and a renamed copy of sleep. Boxes.Answer presses OK on any box the code opens,
 * and the returned title shows whether an error box appeared. Folder names carry a GUID, so tests
 * never share files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Install_BillardSetup.Stubs;
using Xunit;

namespace Install_BillardSetup.Tests
{
    public class InstallTests
    {
        readonly FileUtil fileUtil = new FileUtil();

        /// <summary>
        /// Gives a unique temp path without creating it, for cases that need a folder that does not
        /// exist yet.
        /// </summary>
        static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), "bs-test-" + Guid.NewGuid().ToString("N"));
        }

        static string NewDir()
        {
            return Directory.CreateDirectory(NewPath()).FullName;
        }

        /// <summary>
        /// Each entry holds its own name as text, and the archive goes into a second folder so it
        /// is not packed into itself.
        /// </summary>
        static string ZipOf(params string[] names)
        {
            string content = NewDir();
            foreach (string name in names) File.WriteAllText(Path.Combine(content, name), name);
            string zip = Path.Combine(NewDir(), "program.zip");
            ZipFile.CreateFromDirectory(content, zip);
            return zip;
        }

        [Fact]
        public void FetchesVersionFileAndZipFromTheRepositoryAndUnpacks()
        {
            string served = NewDir();
            // The four values ReadVersionTxt should hand back through its out parameters, in this
            // order.
            string[] lines = { "1.4.2", "https://host/zip", "aGFzaA==", "rsa" };
            File.WriteAllLines(Path.Combine(served, "BillardSetup_x64Version.txt"), lines);
            File.Copy(ZipOf("BillardSetup.exe", "BillardSetup.lnk"), Path.Combine(served, "BillardSetup_64.zip"));
            string temp = NewDir();
            // A stale version file already sits in the download folder, so the read lines only
            // match if the download replaced it.
            File.WriteAllText(Path.Combine(temp, "BillardSetup_x64Version.txt"), "1.0.0");
            string target = Path.Combine(temp, "Temp");
            using (var host = new FileHost(served))
            {
                var http = new HttpUtil { Default_url = host.Url, Download_dir_path = temp };
                string version = null, url = null, hash = null, rsa = null;
                bool unpacked = false;
                var seen = Boxes.Answer("OK", () =>
                {
                    // An empty string means success; the failing downloads below give other text.
                    Assert.Equal("", http.Download("BillardSetup_x64Version.txt", true));
                    Assert.True(fileUtil.ReadVersionTxt(Path.Combine(temp, "BillardSetup_x64Version.txt"), out version, out url, out hash, out rsa));
                    Assert.Equal("", http.Download("BillardSetup_64.zip", true));
                    unpacked = fileUtil.StartZipFile(1, temp, Path.Combine(temp, "BillardSetup_64.zip"), target, true);
                });
                Assert.Null(seen.Title);
                Assert.Equal(lines, new[] { version, url, hash, rsa });
                Assert.True(unpacked);
            }
            Assert.True(File.Exists(Path.Combine(target, "BillardSetup.exe")));
            Assert.True(File.Exists(Path.Combine(target, "BillardSetup.lnk")));
        }

        [Fact]
        public void DownloadOfAMissingFileOrWhereNothingListensFailsAndLeavesNoFile()
        {
            // This folder is never created, so the host answers 404 for every file, and the
            // download must not leave a partial file.
            string temp = NewPath();
            var http = new HttpUtil { Download_dir_path = temp };
            using (var host = new FileHost(temp))
            {
                http.Default_url = host.Url;
                Assert.NotEqual("", http.Download("BillardSetup_64.zip", true));
                Assert.False(File.Exists(Path.Combine(temp, "BillardSetup_64.zip")));
            }
            // Once Dispose closes the listener nothing answers at that URL, so this fails on the
            // connection rather than with a 404.
            Assert.NotEqual("", http.Download("BillardSetup_64.zip", true));
            Assert.False(File.Exists(Path.Combine(temp, "BillardSetup_64.zip")));
        }

        [Fact]
        public void MissingVersionFileGivesFalseWithItsBox()
        {
            bool read = true;
            // The version file sits in a folder that does not exist; only the result and the box
            // title matter, so the outs are discarded.
            var seen = Boxes.Answer("OK", () => read = fileUtil.ReadVersionTxt(Path.Combine(NewPath(), "v.txt"), out _, out _, out _, out _));
            Assert.False(read);
            Assert.Equal("Version Error", seen.Title);
        }

        [Fact]
        public void UnpacksOnlyAnArchiveAndOnlyWhenAskedTo()
        {
            string zip = ZipOf("BillardSetup.exe");
            string skipped = NewPath();
            // With unpacking turned off the call reports success and never creates the target,
            // even for a valid zip.
            Assert.True(fileUtil.StartZipFile(1, "", zip, skipped, false));
            Assert.False(Directory.Exists(skipped));

            string notZip = Path.Combine(NewDir(), "program.zip");
            // Plain text under a .zip name must give false with a Zip Error box.
            File.WriteAllText(notZip, "no archive");
            bool result = true;
            var seen = Boxes.Answer("OK", () => result = fileUtil.StartZipFile(1, "", notZip, NewPath(), true));
            Assert.False(result);
            Assert.Equal("Zip Error", seen.Title);
        }

        [Fact]
        public void DeleteDirInholdEmptiesTheFolderButKeepsIt()
        {
            string dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName, "b.txt"), "b");
            fileUtil.DeleteDirInhold(dir);
            Assert.True(Directory.Exists(dir));
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }

        [Fact]
        public void CheckDirAndCreateIsTrueOnlyForANewFolder()
        {
            string dir = NewPath();
            // True means this call created the folder; a second call on the existing folder gives
            // false.
            Assert.True(fileUtil.CheckDirAndCreate(dir));
            Assert.True(Directory.Exists(dir));
            Assert.False(fileUtil.CheckDirAndCreate(dir));
        }

        [Fact]
        public void FindsAndEndsARunningProgramByName()
        {
            string name = "bs" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string exe = Path.Combine(NewDir(), name);
            // A copy of sleep under a random name gives a process that no other running program is
            // likely to share; this needs /bin/sleep on the host.
            File.Copy("/bin/sleep", exe);
            var utilities = new Utilities();
            Assert.False(utilities.RunningProgram(name));
            using (var process = Process.Start(exe, "60"))
            {
                Assert.True(utilities.RunningProgram(name));
                Assert.True(utilities.KillProgram(name));
                // After KillProgram the process must end within five seconds, long before its
                // sixty-second sleep is over.
                Assert.True(process.WaitForExit(5000));
            }
            Assert.False(utilities.RunningProgram(name));
        }
    }
}
