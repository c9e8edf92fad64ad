using System;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    internal static class Program
    {
        /// <summary>
        /// The wizard opens on the start page; every later page is reached from it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(Page_1SelectUserAction.Default);
        }
    }
}
