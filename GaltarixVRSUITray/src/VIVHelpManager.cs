using System;
using System.IO;

using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.UI.Tray
{
	/// <summary>
	/// This class provides the interface to the help system for Administration Console snap-in components.
	/// </summary>
	////////////////////////////////////////////////////////////////
	public class VIVHelpManager : BaseHelpManager
	{
		/// <summary>Singleton instance</summary>
		private static VIVHelpManager m_helpManager;

		/// <summary>
		/// Gets the most recently created(and thus current) Help Manager object.
		/// </summary>
		/// <returns>Singleton instance of the Help Manager class</returns>
		/// <remarks>
		/// This depends on SetAppComponentPrefix being called by the snap-in. If the prefix is not
		/// set then the system will just display whatever default help topic has been specified
		/// in the help engine.
		/// </remarks>
		public static VIVHelpManager GetInstance()
		{
			if (m_helpManager == null)
				m_helpManager = new VIVHelpManager();
			return m_helpManager;
		}

		/// <summary>Name of the help application.</summary>
		protected override string GetHelpAppName()
		{
			return "VRS";
		}

		/// <summary>
		/// Returns the file URI to the current CHM; is used to check that current version of help file is up to date. Could take into account a
		/// user's language preference if the localized version of the file is installed on a local machine. A null or empty return value prevents
		/// checking.
		/// </summary>
		protected override string GetHelpFileUri(object helpID)
		{
			string pageName = "0";
			// Unboxing throws when helpID is null or is not a VivHelpTopic, so callers must pass a
			// topic value.
			VivHelpTopic helpTopic = (VivHelpTopic)helpID;

			System.UriBuilder uri = null;
			string helpfileUri = string.Empty;
			string ChmFilePath = string.Empty;

			switch (helpTopic)
			{
				case VivHelpTopic.ImageQuality:
					pageName = "25619";
					ChmFilePath = "VRS_help/c_imagequalitytab.html";
					break;
				case VivHelpTopic.Resources:
					pageName = "25620";
					ChmFilePath = "VRS_help/c_resourcestab.html";
					break;
				case VivHelpTopic.GaltarixButton:
					pageName = "25622";
					ChmFilePath = "VRS_help/c_kofaxbutton.html";
					break;
				// Any topic without its own case falls back to the welcome page, so the result is
				// never empty.
				default:
					pageName = "25607";
					ChmFilePath = "VRS_help/c_welcome.html";
					break;
			}

			string helpLanguagePath = GetHelpLangugePathName();
			if (UseHelpContextID())
			{
				uri = new System.UriBuilder(helpLanguagePath);
				// The scheme is forced so the result is always a file address.
				uri.Scheme = "file";
				// In context mode the address points at the help file itself, with the topic's
				// context number appended as the "cs" query value, for example "...?cs=25620" for
				// Resources.
				helpfileUri = string.Format("{0}?cs={1}", uri.Uri.ToString(), pageName);
			}
			else
			{
				// In page mode the topic's relative page path is resolved against the folder that
				// holds the language-specific help file, not the file itself.
				uri = new System.UriBuilder(Path.Combine(Path.GetDirectoryName(helpLanguagePath),ChmFilePath));
				uri.Scheme = "file";
				helpfileUri = uri.Uri.ToString();
			}

			return helpfileUri;
		}

	}
}
