using System;
using System.Windows.Forms;

namespace ConHist
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
