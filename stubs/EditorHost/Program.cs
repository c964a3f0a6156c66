using System;
using System.IO;
using System.Windows.Forms;
using Editor;

namespace EditorHost
{
    // The start: opens the project folder given on the command line (the sample project when none
    // is given) in the editor stand-in and shows its main window.
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(EditorApp.ProgramFolder, "Sample");
            EditorApp.Open(folder);
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }
    }
}
