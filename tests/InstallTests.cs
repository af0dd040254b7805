using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace Install_BillardSetup.Tests
{
    public class InstallTests
    {
        readonly FileUtil fileUtil = new FileUtil();

        static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), "bs-test-" + Guid.NewGuid().ToString("N"));
        }

        static string NewDir()
        {
            return Directory.CreateDirectory(NewPath()).FullName;
        }

        static string ZipOf(params string[] names)
        {
            string content = NewDir();
            foreach (string name in names) File.WriteAllText(Path.Combine(content, name), name);
            string zip = Path.Combine(NewDir(), "program.zip");
            ZipFile.CreateFromDirectory(content, zip);
            return zip;
        }

        [Fact]
        public void MissingVersionFileGivesFalseWithItsBox()
        {
            bool read = true;
            var seen = Boxes.Answer("OK", () => read = fileUtil.ReadVersionTxt(Path.Combine(NewPath(), "v.txt"), out _, out _, out _, out _));
            Assert.False(read);
            Assert.Equal("Version Error", seen.Title);
        }

        [Fact]
        public void UnpacksOnlyAnArchiveAndOnlyWhenAskedTo()
        {
            string zip = ZipOf("BillardSetup.exe");
            string skipped = NewPath();
            Assert.True(fileUtil.StartZipFile(1, "", zip, skipped, false));
            Assert.False(Directory.Exists(skipped));

            string notZip = Path.Combine(NewDir(), "program.zip");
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
            Assert.True(fileUtil.CheckDirAndCreate(dir));
            Assert.True(Directory.Exists(dir));
            Assert.False(fileUtil.CheckDirAndCreate(dir));
        }

        [Fact]
        public void FindsAndEndsARunningProgramByName()
        {
            string name = "bs" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string exe = Path.Combine(NewDir(), name);
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            var utilities = new Utilities();
            Assert.False(utilities.RunningProgram(name));
            using (var process = Process.Start(exe, "60"))
            {
                Assert.True(utilities.RunningProgram(name));
                Assert.True(utilities.KillProgram(name));
                Assert.True(process.WaitForExit(5000));
            }
            Assert.False(utilities.RunningProgram(name));
        }
    }
}
