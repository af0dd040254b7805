using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Install_BillardSetup.Tests
{
    static class Boxes
    {
        /// <summary>
        /// Runs the action; the first FormMessageBox that it opens is answered by pressing the
        /// control with the text press ("X" is the close label). Gives the box's title and the
        /// texts of its buttons, or nulls when no box opened.
        /// </summary>
        public static (string Title, string Buttons) Answer(string press, Action action)
        {
            (string, string) seen = (null, null);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.OfType<FormMessageBox>().FirstOrDefault();
                    if (box == null) return;
                    timer.Stop();
                    var controls = box.Controls.Cast<Control>().ToList();
                    seen = (box.Text, string.Join(" ", controls.OfType<Button>().Select(b => b.Text)));
                    var target = controls.First(c => c.Text == press);
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(target, new object[] { EventArgs.Empty });
                };
                timer.Start();
                action();
            }
            return seen;
        }
    }
}
