/*
 * Starts the WinForms app: enables visual styles, makes TextRenderer the default for text drawing
 * before any window exists, then runs the DemoGUI form until it closes.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Dallatix;
using TWN4;
using TagBase;
using System.Timers;

namespace TWN4_NFC_Demo
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DemoGUI());
        }
    }    
}
