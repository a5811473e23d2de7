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
            // The splash screen shows while the main form is built, and closes once it is shown.
            SplashScreen splash = new SplashScreen();
            splash.Show();
            splash.Update();
            Main main = new Main();
            main.Shown += (sender, e) => splash.Close();
            Application.Run(main);
        }
    }
}
