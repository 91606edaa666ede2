using System;
using System.Windows.Forms;

namespace Biomorphs
{
    /// <summary>
    /// Entry point of the program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Opens the biomorph form and runs until it is closed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmBio());
        }
    }
}
