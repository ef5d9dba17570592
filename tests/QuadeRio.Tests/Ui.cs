using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuadeRio.Tests
{
    /// <summary>Runs the wizard's message loop in a test, answering the message boxes it shows.</summary>
    static class Ui
    {
        /// <summary>Texts of the message boxes closed so far.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Answers any other dialog the wizard opens; a test sets it before the dialog shows.</summary>
        public static Action<System.Windows.Forms.Form> Answer;
        /// <summary>The button the message boxes are closed with; a test sets it before they show.</summary>
        public static DialogResult Reply;

        static readonly Timer closer = new Timer { Interval = 100 };

        static Ui()
        {
            // The pointer is kept off every window: Mono's X11 driver shares one hover timer between
            // threads, and a pointer event on a box the conversion thread shows can then crash the run.
            System.Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;
            Cursor.Position = new System.Drawing.Point(screen.Right - 1, screen.Bottom - 1);

            closer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.GetType().Name.Contains("MessageBox")).ToList())
                    Answer?.Invoke(dialog);
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    Messages.Add(string.Join(" ", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(box))));
                    box.DialogResult = Reply;
                    box.Close();
                }
            };
        }

        /// <summary>Shows the wizard as the program does and answers its message boxes.</summary>
        public static Wizard Start()
        {
            Messages.Clear();
            // The last test's forms are finalized here, while no other form is made: libgdiplus
            // frees fonts unsafely when the finalizer runs beside the window code.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Answer = null;
            Reply = DialogResult.OK;
            closer.Start();
            Wizard wizard = new Wizard();
            wizard.Show();
            Application.DoEvents();
            return wizard;
        }

        /// <summary>Pumps messages until the condition holds; false after the timeout.</summary>
        public static bool Until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }
    }
}
