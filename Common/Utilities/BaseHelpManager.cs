using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Utilities
{
    /// <summary>
    /// Opens a program's help. The help of each language lies in the Help folder beside the
    /// program's folder: Help/&lt;language&gt;/&lt;application&gt;.chm, or its pages.
    /// </summary>
    public abstract class BaseHelpManager
    {
        protected abstract string GetHelpAppName();

        protected abstract string GetHelpFileUri(object helpID);

        /// <summary>
        /// The help file of the user's language: the folder of the user interface culture if it
        /// is installed, else English.
        /// </summary>
        protected string GetHelpLangugePathName()
        {
            string programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string helpFolder = Path.Combine(Path.GetDirectoryName(programFolder), "Help");
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (!Directory.Exists(Path.Combine(helpFolder, language)))
                language = "en";
            return Path.Combine(helpFolder, language, GetHelpAppName() + ".chm");
        }

        /// <summary>Topics are found by context id in the compiled help file when it is installed.</summary>
        protected bool UseHelpContextID()
        {
            return File.Exists(GetHelpLangugePathName());
        }

        public void ShowHelp(object helpID, Control parent = null)
        {
            Help.ShowHelp(parent, GetHelpFileUri(helpID));
        }
    }
}
