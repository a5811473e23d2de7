using System;
using System.Windows.Forms;

namespace Evaluation_Tool
{
    static class Program
    {
        /// <summary>   
        /// The main entry point for the application.   
        /// </summary>  
        [STAThread]
        private static void Main()
        {
            // Both settings must be made before any window is created; Run returns only when the
            // given form closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
