/*
 * Extension methods on string: Compare wraps string.Compare with ordinal ignore-case as the
 * default, and PathQuoteSpaces quotes a path that contains a space.
 */
using System;
namespace VRSInstallUtil
{
    static class StringExts
    {
        public static int Compare(this string str1, string str2, StringComparison eCompare = StringComparison.OrdinalIgnoreCase)
        {
            return string.Compare(str1, str2, eCompare);
        }

        /// <summary>
        /// Null or empty input returns null. Other input is trimmed, and if it contains a space,
        /// only the missing quote on each side is added. " C:\My Dir\a.exe " becomes "\"C:\My
        /// Dir\a.exe\"", and "\"C:\My Dir" gains only the closing quote. A path with no space comes
        /// back trimmed and unquoted.
        /// </summary>
        public static string PathQuoteSpaces(this string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return null;
            }
            string strNew = (string)strPath.Clone();
            strNew = strNew.Trim();
            if (strNew.Contains(" "))
            {
                if (!strNew.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
                {
                    strNew = string.Format("\"{0}", strNew);
                }
                if (!strNew.EndsWith("\"", StringComparison.OrdinalIgnoreCase))
                {
                    strNew = string.Format("{0}\"", strNew);
                }
            }
            return strNew;
        }
    }
}
