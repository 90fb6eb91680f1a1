using System;
using System.Windows.Forms;

namespace ELOS
{
    /// <summary>
    /// Entry point class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Standard Windows Forms startup. These must run before any form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ELOS());
        }
    }
}
