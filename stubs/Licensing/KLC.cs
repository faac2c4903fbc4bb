// Stand-in for the Galtarix licensing library (KLC). It keeps the user's EULA consent and the
// identification the console sends in the VRS configuration store, and grants nothing: this
// installation is never registered, every licence operation is refused and every registration
// code is one nobody can supply.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Galtarix.GaltarixLicensing.KLC
{
    /// <summary>
    /// Registration state of the installation; above OEMSTATE_THIRD_PARTY registration cannot be skipped.
    /// </summary>
    public enum OEMState
    {
        OEMSTATE_UNKNOWN = 0,
        OEMSTATE_THIRD_PARTY = 1,
        OEMSTATE_OEM_UNREGISTERED = 2,
        OEMSTATE_OEM_REGISTERED = 3
    }

    public enum LicError
    {
        K3_ERR_NONE = 0,
        K3_ERR_CANNOT_CONNECT = 1,
        K3_ERR_NOT_LICENSED = 2,
        K3_ERR_NOT_ACTIVATED = 3
    }

    public static class KAdminServices
    {
        private const string Category = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan\Licensing";

        [DllImport("DorvolinConfigIO.dll")]
        private static extern int KCIO_GetConfigParamStr(string category, string name, StringBuilder value, ref int size, string defaultValue);

        [DllImport("DorvolinConfigIO.dll")]
        private static extern int KCIO_SetConfigParamStr(string category, string name, string value);

        private static string Get(string name)
        {
            int size = 0;
            if (KCIO_GetConfigParamStr(Category, name, null, ref size, "") != 0)
                return "";
            StringBuilder value = new StringBuilder(size);
            return KCIO_GetConfigParamStr(Category, name, value, ref size, "") == 0 ? value.ToString() : "";
        }

        private static void Set(string name, string value)
        {
            KCIO_SetConfigParamStr(Category, name, value ?? "");
        }

        /// <summary>Never registered, whatever was stored.</summary>
        public static OEMState GetOEMState()
        {
            return OEMState.OEMSTATE_THIRD_PARTY;
        }

        public static bool IsEULAAccepted()
        {
            return Get("EULAAccepted") == "1";
        }

        public static void EULAAccepted()
        {
            Set("EULAAccepted", "1");
        }

        public static void SetUserIdent(string userName, string company, string email, bool save)
        {
            Set("UserName", userName);
            Set("Company", company);
            Set("Email", email);
        }

        /// <summary>Records what was entered; it does not register the installation.</summary>
        public static void SetRegistration(string registrationName, string registrationCode, bool corporate)
        {
            Set("RegistrationName", registrationName);
            Set("RegistrationCode", registrationCode);
        }

        public static void SkipRegistration()
        {
            Set("RegistrationSkipped", DateTime.Now.ToString("s"));
        }

        /// <summary>The six licensed modules: none is granted.</summary>
        public static string[] GetLicensedModules()
        {
            return new[] { "", "", "", "", "", "" };
        }

        /// <summary>Refused: there is no activated licence to deactivate.</summary>
        public static int Deactivate()
        {
            return (int)LicError.K3_ERR_NOT_ACTIVATED;
        }

        /// <summary>Refused: demo mode cannot be changed without a licence.</summary>
        public static int ToggleDemoMode()
        {
            return (int)LicError.K3_ERR_NOT_LICENSED;
        }
    }

    public class LicenseMgr
    {
        /// <summary>A fresh code on every call, so no entered code ever matches.</summary>
        public string GetRegistrationCode(string text)
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }
}

namespace Galtarix.GaltarixLicensing.KLC.com.galtarix.activate
{
    /// <summary>
    /// The activation web service client: the service cannot be reached from here.
    /// </summary>
    public class VRSActivationServerInterface
    {
        public LicError RegisterVrsOem(string userName, string company, string email, string oemName, string vrsVersion,
                                       string scanner, string machineId, string locale,
                                       out string registrationString, out string registrationCode, out string errorMessage)
        {
            registrationString = string.Empty;
            registrationCode = string.Empty;
            errorMessage = "The activation server cannot be reached.";
            return LicError.K3_ERR_CANNOT_CONNECT;
        }
    }
}
