/*
 * Runs an FgClient form as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace VELRALIX.Client
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new FgClient());
        }
    }
}
