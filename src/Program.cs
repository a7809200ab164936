/*
 * Turns on visual styles, then runs the main form on an STA thread until that form closes.
 */
using System;
using System.Windows.Forms;

namespace Mbox2Nsf
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMainControl());
        }
    }
}
