namespace Galtarix.VRS.Administration.Console.Tools
{
    public static class SkinNameTranslator
    {
        /// <summary>
        /// The skin name to give the look and feel for a theme name. The themes the VRS engine
        /// sends are skin names already, so they pass unchanged; an empty name gives "".
        /// </summary>
        public static string ToDevXThemeName(string themeName)
        {
            return themeName ?? string.Empty;
        }
    }
}
