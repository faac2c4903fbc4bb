/*
 * Writes Debug-level trace lines through the shared LogManager.
 */
using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.Administration.Console
{
    /// <summary>
    /// Debug tracing of the console into the log.
    /// </summary>
    public static class VacUtility
    {
        public static void AdminLogMethodEnter(string method)
        {
            AdminLog("Enter {0}", method);
        }

        public static void AdminLogMethodExit(string method)
        {
            AdminLog("Exit {0}", method);
        }

        public static void AdminLog(string format, params object[] args)
        {
            // The text is built by string.Format, so literal braces in format must be doubled;
            // AdminLogMethodEnter("Load") logs "Enter Load".
            LogManager.GetInstance().Log(null, string.Format(format, args), LogLevel.Debug);
        }
    }
}
