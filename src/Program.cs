/*
 * Starts the Windows Forms application with visual styles enabled and compatible text rendering
 * turned off, then runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace NANDLite
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
