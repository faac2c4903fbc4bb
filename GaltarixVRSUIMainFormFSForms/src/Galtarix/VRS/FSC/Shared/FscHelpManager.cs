using System;
using System.IO;
using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.FSC.Shared
{
    /// <summary>The scan console's help topics.</summary>
    public enum FscHelpTopic
    {
        None,
        ApplicationButton,
        Scan,
        Home,
        Imprint,
        hsBasics
    }

    /// <summary>
    /// Opens the scan console's help: the compiled help file FSC_help.chm of the user's language
    /// when it is installed (topic by context id), else the page of the topic in
    /// Help/&lt;language&gt;/FSC_help/ beside the program's folder.
    /// </summary>
    public class FscHelpManager : BaseHelpManager
    {
        private static FscHelpManager s_instance;

        public static FscHelpManager GetInstance()
        {
            return s_instance ?? (s_instance = new FscHelpManager());
        }

        private FscHelpManager()
        {
        }

        protected override string GetHelpAppName()
        {
            return "FSC_help";
        }

        /// <summary>
        /// The page (and context id) of a topic; None and unknown topics open the welcome page. The
        /// main window names its ribbon pages' topics by position: Scan the first page (Home, with
        /// the Scan group), Home the second (Scan Settings), Imprint the third (Resources).
        /// </summary>
        public static string GetTopicPage(FscHelpTopic topic, out string contextId)
        {
            switch (topic)
            {
                case FscHelpTopic.ApplicationButton:
                    contextId = "30101";
                    return "c_applicationbutton.html";
                case FscHelpTopic.Scan:
                    contextId = "30103";
                    return "c_hometab.html";
                case FscHelpTopic.Home:
                    contextId = "30102";
                    return "c_scansettingstab.html";
                case FscHelpTopic.Imprint:
                    contextId = "30104";
                    return "c_resourcestab.html";
                case FscHelpTopic.hsBasics:
                    contextId = "30105";
                    return "c_basics.html";
                default:
                    contextId = "30100";
                    return "c_welcome.html";
            }
        }

        protected override string GetHelpFileUri(object helpID)
        {
            FscHelpTopic topic = helpID is FscHelpTopic ? (FscHelpTopic)helpID : FscHelpTopic.None;
            string contextId;
            string page = GetTopicPage(topic, out contextId);
            string helpFile = GetHelpLangugePathName();
            UriBuilder uri;
            if (UseHelpContextID())
            {
                uri = new UriBuilder(helpFile);
                uri.Scheme = "file";
                return string.Format("{0}?cs={1}", uri.Uri, contextId);
            }
            uri = new UriBuilder(Path.Combine(Path.Combine(Path.GetDirectoryName(helpFile), GetHelpAppName()), page));
            uri.Scheme = "file";
            return uri.Uri.ToString();
        }
    }
}
