using System;
using System.Windows.Forms;

namespace QuadeRio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Wizard());
        }
    }
}
