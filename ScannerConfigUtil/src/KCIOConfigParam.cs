using System;
using System.Runtime.InteropServices;

namespace DorvolinConfigIO
{
    /// <summary>
    /// Managed access to the VRS configuration parameters kept by DorvolinConfigIO.dll.
    /// </summary>
    public static class KCIOConfigParam
    {
        [DllImport("DorvolinConfigIO.dll", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int KCIO_GetConfigParamInt(string pszCategoryPath,
                                                         string pszParamName,
                                                         out int pnParamValue,
                                                         ref int pnParamDfltValue);

        /// <summary>
        /// Reads an integer parameter; the default is returned when the parameter is not set.
        /// </summary>
        /// <returns>0 if success, nonzero if error.</returns>
        public static int GetConfigParamInt(string category, string name, out int value, int defaultValue)
        {
            return KCIO_GetConfigParamInt(category, name, out value, ref defaultValue);
        }
    }
}
