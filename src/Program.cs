/*
 * Starts the application by enabling visual styles and running FormMain's message loop until the
 * form closes.
 */
using System;
using System.Windows.Forms;

namespace BrareVia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
