/*
 * Starts Windows Forms with visual styles and runs the MailProg window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Install_BillardSetup
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MailProg());
        }
    }
}
