/*
 * Finds a help document relative to the running assembly and shows it. ShowHelp(parent, topic)
 * opens the file at a topic through Windows Forms Help after checking that it exists, while
 * ShowHelp() hands the file to the shell. Both get the path from getHelpFilePath, which picks one
 * of two resource document names according to the shared RunFromAscent flag.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace ScannerConfigUI
{
    class ScannerConfigHelp
    {
        /// <summary>
        /// A static flag read by getHelpFilePath on every call, so setting it before a ShowHelp
        /// call changes which document opens.
        /// </summary>
        public static bool c_RunFromAscent = false;
        public static bool RunFromAscent
        {
            get { return c_RunFromAscent; }
            set { c_RunFromAscent = value; }
        }
       
        private const uint HH_DISPLAY_TOPIC = 0x00000000;
        private const uint HH_CLOSE_ALL = 0x00000012;

        public ScannerConfigHelp()
        {
        }

        public static void ShowHelp(Control parent,string strTopic)
        {
            // check if help exists
            string sHelpFile = getHelpFilePath();
            // When the file is missing, the user sees an error naming the full path and no help
            // viewer is started.
            if( !File.Exists( sHelpFile ) )
            {
                string sPromptText = string.Format(ScannerConfigUI.Properties.Resources.Error_Help_File_Not_Found, sHelpFile );
                MessageBox.Show(sPromptText, 
                                ScannerConfigUI.Properties.Resources.DialogTitle_Help_File_Not_Found, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error );
               
                return;
            }

            Help.ShowHelp(  parent,                   
                            sHelpFile,
                            strTopic
                         );         
        }

        /// <summary>
        /// There is no existence check here, so a failed shell launch, including one for a missing
        /// file, is caught and reported in a message box.
        /// </summary>
        public static void ShowHelp( )
        {
            string sHelpFile = getHelpFilePath();

            ProcessStartInfo startInfo = new ProcessStartInfo( sHelpFile );
            // Shell execution lets the viewer associated with the file's type open it.
            startInfo.UseShellExecute = true;
            try
            {
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                string sPromptText = ScannerConfigUI.Properties.Resources.Error_Scanner_Config_File_Display_Failed;
                string sPromptFinal = string.Format(sPromptText, sHelpFile, ex.Message);

                MessageBox.Show(sPromptFinal, ScannerConfigUI.Properties.Resources.DialogTitle_Error_Occurred,
                                MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
             
        }

        public static string getHelpFilePath()
        {
            if (c_RunFromAscent)
            {
                return getDocumentPath(ScannerConfigUI.Properties.Resources.Info_Ascent_Doc_Help);
            }
            else
            {
                return getDocumentPath(ScannerConfigUI.Properties.Resources.Info_Doc_Help);
            }
        }
        private static string getDocumentPath(string strDocumentId)
        {
            string sHTMLFile = "";

            // Trace: an assembly at C:\App\bin\Release\X.exe gives C:\App\bin\Release, then
            // C:\App\bin, and because that ends with "bin" it becomes C:\App.
            sHTMLFile = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            sHTMLFile = System.IO.Path.GetDirectoryName(sHTMLFile);    // name of directory only

            // executable should be located in the bin directory in project.
            // if the "bin" sub-directory then need to jump back. The location of help files is relative to
            // base project directory.
            if (sHTMLFile.EndsWith("bin"))
            {
                sHTMLFile = System.IO.Path.GetDirectoryName(sHTMLFile);  // now we are sure to be at base project directory 
            }

            // Joins with a backslash, so strDocumentId is treated as a name relative to that base
            // directory.
            sHTMLFile += "\\" + strDocumentId;

            return sHTMLFile;
        }
    }
}
