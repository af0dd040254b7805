/*
 * Runs MailProg's private static CheckDotNetVersion through reflection, with echo printing a
 * made-up listing, so the version parsing can be checked without a real dotnet installation.
 */
using System.Reflection;
using Xunit;

namespace Install_BillardSetup.Tests
{
    public class DotNetCheckTests
    {
        static (int, string) CheckDotNetVersion(string fileName, string arguments)
        {
            return ((int, string))typeof(MailProg)
                .GetMethod("CheckDotNetVersion", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { fileName, arguments });
        }

        /// <summary>
        /// Only majors 8 and 9 count: a matching line comes back whole with its major, while text
        /// holding only 7.0.1 and 10.0.401, or only 6.0.28, gives 0 and an empty string.
        /// </summary>
        [Theory]
        [InlineData("8.0.414 [/usr/share/dotnet/sdk]", 8, "8.0.414 [/usr/share/dotnet/sdk]")]
        [InlineData("Microsoft.NETCore.App 9.0.5 [/usr/share/dotnet]", 9, "Microsoft.NETCore.App 9.0.5 [/usr/share/dotnet]")]
        [InlineData("7.0.1 10.0.401", 0, "")]
        [InlineData("Microsoft.NETCore.App 6.0.28 [/usr/share/dotnet]", 0, "")]
        public void ReadsMajorVersionEightOrNineFromTheListing(string listing, int version, string line)
        {
            Assert.Equal((version, line), CheckDotNetVersion("echo", listing));
        }

        [Fact]
        public void ListingProgramThatCannotStartGivesMinusOne()
        {
            var (version, line) = CheckDotNetVersion("no-such-dotnet-listing", "--list-sdks");
            Assert.Equal(-1, version);
            Assert.StartsWith("Fejl: ", line);
        }
    }
}
