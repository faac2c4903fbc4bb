// Stand-in for the Eclipse toolkit's licensing: the Security Manager licence level that unlocks
// the 2D barcode types (Aztec, DataMatrix, PDF417, QR) in the scan console. No licence is
// installed on this machine and none can be: the answer is always Unload (unlicensed), and no
// setting, file or environment variable changes it. The console's licence check stays in force.
namespace Galtarix.Eclipse.Toolkit
{
    public enum EclipseLicenseLevel
    {
        Unload = 0,
        Level1 = 1,
        Level2 = 2,
    }

    public static class EclipseLicensing
    {
        /// <summary>The Security Manager licence level: always Unload (not licensed).</summary>
        public static EclipseLicenseLevel GetSecurityManagerLicense()
        {
            return EclipseLicenseLevel.Unload;
        }
    }
}
