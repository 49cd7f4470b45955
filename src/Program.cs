/*
 * Loads open counts, shows the main window, runs the message loop, then saves the counts.
 */
using System;
using System.Windows.Forms;

namespace ketsux
{
    /// <summary>
    /// Program
    /// </summary>
    sealed class Program
    {
        /// <summary>
        /// Main
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Files.Load();
            new MainForm().Show();
            // Without a form argument, closing a window doesn't end this loop.
            Application.Run();
            Files.Save();
        }
    }
}
