/*
 * Entry point: enables visual styles and runs FrmMain on an STA thread until the window closes.
 */
using System;
using System.Windows.Forms;

namespace FMUTestUtility
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
