using System.Text.RegularExpressions;
using Galtarix.GaltarixLicensing.KLC;

namespace Galtarix.VRS.Administration.Console.Licensing
{
    public static class LicenseUtils
    {
        /// <summary>
        /// A plain address check: one '@', a local part and a dotted domain, no spaces.
        /// </summary>
        public static bool ValidEmailAddress(string address)
        {
            return Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }

        public static string GetEnumString(LicError error)
        {
            return error.ToString();
        }
    }
}
