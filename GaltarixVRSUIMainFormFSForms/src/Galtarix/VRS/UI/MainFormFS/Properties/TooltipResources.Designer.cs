namespace Galtarix.VRS.UI.MainFormFS.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TooltipResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TooltipResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galtarix.VRS.UI.MainFormFS.Properties.TooltipResources", typeof(TooltipResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ApplicationMenu {
            get {
                return ResourceManager.GetString("ApplicationMenu", resourceCulture);
            }
        }
        
        internal static string BarcodeType_Tooltip {
            get {
                return ResourceManager.GetString("BarcodeType_Tooltip", resourceCulture);
            }
        }
        
        internal static string Not_Available_During_Reserving_Scanner {
            get {
                return ResourceManager.GetString("Not_Available_During_Reserving_Scanner", resourceCulture);
            }
        }
        
        internal static string Not_Available_During_Saving {
            get {
                return ResourceManager.GetString("Not_Available_During_Saving", resourceCulture);
            }
        }
        
        internal static string Not_Available_During_Scanning {
            get {
                return ResourceManager.GetString("Not_Available_During_Scanning", resourceCulture);
            }
        }
        
        internal static string Not_Available_When_No_Scanner {
            get {
                return ResourceManager.GetString("Not_Available_When_No_Scanner", resourceCulture);
            }
        }
    }
}
