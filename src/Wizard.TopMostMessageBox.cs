using System.Drawing;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard
    {
        // A message box owned by a hidden topmost form, so it shows above every window, also when
        // called from a worker thread.
        public static class TopMostMessageBox
        {
            public static DialogResult Show(string message, string caption)
            {
                return Show(message, caption, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string message, string caption, MessageBoxButtons buttons)
            {
                using (Form owner = new Form())
                {
                    owner.TopMost = true;
                    owner.ShowInTaskbar = false;
                    owner.FormBorderStyle = FormBorderStyle.None;
                    owner.StartPosition = FormStartPosition.Manual;
                    owner.Location = new Point(-2000, -2000);
                    owner.Size = new Size(1, 1);
                    owner.Show();
                    return MessageBox.Show(owner, message, caption, buttons);
                }
            }
        }
    }
}
