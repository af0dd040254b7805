/*
 * Shows a FormMessageBox for each button set, presses one button or the close label X, and checks
 * the buttons shown and the answer that Show gives back.
 */
using System.Windows.Forms;
using Xunit;

namespace Install_BillardSetup.Tests
{
    public class MessageBoxTests
    {
        /// <summary>
        /// Sets match regardless of case, an unknown set shows no buttons, and closing with X gives
        /// None.
        /// </summary>
        [Theory]
        [InlineData("YESNO", "YES", "YES NO", DialogResult.Yes)]
        [InlineData("YESNO", "NO", "YES NO", DialogResult.No)]
        [InlineData("OKCANCEL", "OK", "OK CANCEL", DialogResult.OK)]
        [InlineData("okcancel", "CANCEL", "OK CANCEL", DialogResult.Cancel)]
        [InlineData("OK", "X", "OK", DialogResult.None)]
        [InlineData("MAYBE", "X", "", DialogResult.None)]
        public void ShowGivesTheAnswerOfTheButtonPressed(string buttons, string press, string shown, DialogResult expected)
        {
            DialogResult result = DialogResult.Abort;
            var seen = Boxes.Answer(press, () => result = FormMessageBox.Show(2, "Besked", "Titel", buttons, MessageBoxIcon.Question));
            Assert.Equal(("Titel", shown), seen);
            Assert.Equal(expected, result);
        }
    }
}
