using System.Resources;
using System.Windows.Forms;
using ScannerConfigUI.Properties;

namespace ScannerConfigUI
{
    /// <summary>
    /// A class that handles access to the localized strings of the application.
    /// </summary>
    public class ScannerConfigUIStrings
    {
        /// <summary>
        /// Created on the first GetInstance call. The public constructor still allows other
        /// instances, which behave the same since they hold no state.
        /// </summary>
        private static ScannerConfigUIStrings sm_instance;

        public ScannerConfigUIStrings()
        {
        }

        /// <summary>
        /// Provides access to a ScannerConfigUIStrings singleton.
        /// </summary>
        /// <returns>A reference to a ScannerConfigUIStrings object</returns>
        public static ScannerConfigUIStrings GetInstance()
        {
            if (sm_instance == null)
            {
                sm_instance = new ScannerConfigUIStrings();
            }

            return sm_instance;
        }

        /// <summary>
        /// Property representing the title of the main dialog
        /// </summary>
        public string DialogTitle_VRS_Scanner_Configuration
        {
            // Each getter looks up the text on every call, in the current UI culture unless
            // Resources.Culture is set. Some texts, such as Warning_SCU_Running and
            // Error_Configure_Scanner, hold {0} and need string.Format.
            get { return Resources.DialogTitle_VRS_Scanner_Configuration; }
        }

        /// <summary>
        /// Warning for SCU running
        /// </summary>
        public string Warning_SCU_Running
        {
            get { return Resources.Warning_SCU_Running; }
        }

        public string Warning_Close_SCU_Manually
        {
            get { return Resources.Warning_Close_SCU_Manually; }
        }

        public string Error_VRS_Running
        {
            get { return Resources.Error_VRS_Running; }
        }

        public string DialogTitle_VRS_Running
        {
            get { return Resources.DialogTitle_VRS_Running; }
        }

        public string Info_Usage
        {
            get { return Resources.Info_Usage; }
        }

        public string Error_Configure_Scanner
        {
            get { return Resources.Error_Configure_Scanner; }
        }

        public string DialogTitle_Configuration_Error
        {
            get { return Resources.DialogTitle_Configuration_Error; }
        }

        public string Error_Invalid_Arguments
        {
            get { return Resources.Error_Invalid_Arguments; }
        }
    }
}
