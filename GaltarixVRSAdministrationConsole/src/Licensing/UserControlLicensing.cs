using DevExpress.XtraEditors;
using Galtarix.Eclipse.Toolkit;
using Galtarix.GaltarixLicensing.KLC;

namespace Galtarix.VRS.Administration.Console.Licensing
{
    /// <summary>
    /// The console's licence page. Created by the VRS engine's tray to learn the licensed modules.
    /// </summary>
    public class UserControlLicensing : XtraUserControl
    {
        /// <summary>
        /// moduleInfo receives one entry per licensed module, empty where the module is not granted.
        /// </summary>
        public UserControlLicensing(out string[] moduleInfo, CondorSettings condorSettings)
        {
            moduleInfo = KAdminServices.GetLicensedModules();
        }
    }
}
