/*
 * Gives out one shared instance that reads the console's texts and images from the project
 * resources for the resources' culture.
 */
using System.Drawing;
using Galtarix.VRS.Administration.Console.Properties;

namespace Galtarix.VRS.Administration.Console
{
    /// <summary>
    /// The OEM-branded texts and images of the console's main window.
    /// </summary>
    public class VACResourceManager
    {
        private static VACResourceManager _instance;

        public static VACResourceManager GetInstance()
        {
            // Created on the first call; later calls return the same object.
            return _instance ?? (_instance = new VACResourceManager());
        }

        public string GetString(string name)
        {
            return Resources.ResourceManager.GetString(name, Resources.Culture);
        }

        public Image GetImage(string name)
        {
            // A missing name gives null; a resource that is not an image throws
            // InvalidCastException.
            return (Image)Resources.ResourceManager.GetObject(name, Resources.Culture);
        }

        public Icon ApplicationIcon
        {
            get { return Resources.VRSAdministrationConsole; }
        }
    }
}
