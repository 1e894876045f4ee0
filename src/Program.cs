/*
 * Turns on visual styles and runs the console form as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace DrariRa
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ConsoleForm());
        }
    }
}
