/*
 * Opens MailProg as a real window and checks its title, its icon and the update question it asks
 * when an installed copy exists.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Install_BillardSetup.Tests
{
    public class StartTests
    {
        /// <summary>
        /// An empty file written here makes the program look installed; the write needs this folder
        /// to exist already.
        /// </summary>
        const string InstalledExe = @"C:\ScoreBoards\BillardSetup\BillardSetup.exe";

        [Fact]
        public void OpensWithIconAndTitleFromTheEntryAssembly()
        {
            var entry = Assembly.GetEntryAssembly();
            string expected = entry.GetCustomAttribute<AssemblyProductAttribute>()?.Product + " "
                + entry.GetName().Version + " "
                + entry.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company + " "
                + entry.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright + " ";
            using (var form = new MailProg())
            {
                var seen = Boxes.Answer("NO", form.Show);
                Assert.Null(seen.Title);
                Assert.Equal(expected, form.Text);
                Assert.Equal(16, form.Icon.Width);
            }
        }

        [Theory]
        [InlineData("NO", false)]
        [InlineData("YES", true)]
        public void InstalledProgramAsksForUpdate(string press, bool staysOpen)
        {
            File.WriteAllText(InstalledExe, "");
            try
            {
                using (var form = new MailProg())
                {
                    bool open = false;
                    // Open turns true only when Shown fires on an undisposed form, which is
                    // expected after YES but not after NO; closing it then lets Application.Run
                    // return.
                    form.Shown += (sender, e) => { open = !form.IsDisposed; if (open) form.Close(); };
                    var seen = Boxes.Answer(press, () => Application.Run(form));
                    Assert.Equal("BillardSetup er installeret", seen.Title);
                    Assert.Equal("YES NO", seen.Buttons);
                    Assert.Equal(staysOpen, open);
                }
            }
            finally
            {
                File.Delete(InstalledExe);
            }
        }
    }
}
