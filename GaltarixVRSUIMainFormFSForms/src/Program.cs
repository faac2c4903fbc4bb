using System;
using System.Windows.Forms;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.MainFormFS.Forms;
using Galtarix.Vrs.Ocr;

namespace Galtarix.VRS.UI.MainFormFS
{
    static class Program
    {
        /// <summary>
        /// Shows the splash screen while the settings load and the main window is built; the
        /// splash closes itself a few seconds after it is shown.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            OEMSplashScreen splash = new OEMSplashScreen();
            splash.Show();

            FscApplicationSettings.GetInstance();
            MainForm mainForm = new MainForm();
            // No OCR engine is installed with this build; the window handles a null engine.
            IOcrEngine ocrEngine = null;
            mainForm.InitializeMainForm(ref ocrEngine);
            Application.Run(mainForm);
        }
    }
}
