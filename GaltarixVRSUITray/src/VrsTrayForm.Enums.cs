/*
 * Declares two enumerations, one naming tray controllers and one naming help topics, with
 * implicitly zero-based values.
 */
namespace Galtarix.VRS.UI.Tray
{
    internal enum TrayControllerId
    {
        TrayManager,
        ActiveProfile,
        AutoProfiling,
        DisplayPreview,
        QcStopMode,
        VrsAutoResolve,
        VrsProfiles
    }

    public enum VivHelpTopic
    {
        MainHelp,
        ImageQuality,
        Resources,
        GaltarixButton
    }
}
