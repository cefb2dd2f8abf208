using System;
using System.Windows.Forms;

namespace ValtaVex
{
    static class Program
    {
        /// <summary>
        /// The login at the licence manager comes first; the main window opens only when it
        /// closes with OK.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (var login = new FrmLogin())
            {
                if (login.ShowDialog() != DialogResult.OK) return;
            }
            Application.Run(new FrmMain());
        }
    }
}
