using System;
using System.Windows.Forms;

namespace ProjectNameSpace
{
    /// <summary>
    /// Start: runs the main window; MainForm decides its own exit (closeMainForm).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
