namespace Galtarix.VRS.Administration.Console.VRSRepository.Properties
{
    // Auto-generated strongly-typed resource class.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galtarix.VRS.Administration.Console.VRSRepository.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Error_CannotCreateDownloadService
        {
            get
            {
                return ResourceManager.GetString("Error_CannotCreateDownloadService", resourceCulture);
            }
        }

        internal static string Error_CannotCreatePublishService
        {
            get
            {
                return ResourceManager.GetString("Error_CannotCreatePublishService", resourceCulture);
            }
        }

        internal static string ServiceProxy_Error_NotInitialized
        {
            get
            {
                return ResourceManager.GetString("ServiceProxy_Error_NotInitialized", resourceCulture);
            }
        }
    }
}
