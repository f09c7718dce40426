/*
 * Entry point that enables visual styles and runs Form1 on a single-threaded apartment thread
 * until the window closes.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

#endregion

namespace EnterKeyDemo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
