/*
 * Wraps one tray form behind a lazily created shared instance and forwards show, hide, tooltip,
 * theme and alert calls to it. The constructor reads licensing module info to choose the product
 * name, which becomes the form's text and tooltip. Disposing exits the form and clears the shared
 * instance.
 */
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.Administration.Console.Licensing;
using GaltarixVRS.Common.UI;
using System;

namespace Galtarix.VRS.UI.Tray
{
    public class VrsTrayManager : IDisposable
    {
        private static VrsTrayManager _instance;
        private const string GaltarixVRS = "Galtarix VRS";
        private const string GaltarixVRSElite = "Galtarix VRS Elite";
        private VrsTrayForm _vrsTrayForm;
        private bool _disposed;

        public string ProductName = GaltarixVRSElite;

        public static VrsTrayManager Instance
        {
            get
            {
                // Creation is not synchronized, and after Dispose clears _instance the next access
                // builds a fresh manager and form.
                return _instance ?? (_instance = new VrsTrayManager());
            }
        }

        private VrsTrayManager()
        {
            string[] moduleInfo;

            new UserControlLicensing(out moduleInfo, ToolkitManager.CondorSettings);

            // A null or empty sixth entry selects the Elite name and any other value the plain
            // name, so moduleInfo must hold at least six entries.
            ProductName = string.IsNullOrEmpty(moduleInfo[5]) ? GaltarixVRSElite : GaltarixVRS;

            _vrsTrayForm = new VrsTrayForm(ProductName, ProductName, ProductName, VrsTrayBalloonTipIconType.Info);

            _instance = this;
            _disposed = false;
        }

        ~VrsTrayManager()
        {
            Dispose(false);
        }

        public void ShowVrsTray()
        {
            _vrsTrayForm.AddToTray();
        }

        public void HideVrsTray()
        {
            _vrsTrayForm.RemoveFromTray();
        }

        public void UpdateVrsTrayTooltip(String tooltip, String tooltipTitle, VrsTrayBalloonTipIconType icon)
        {
            _vrsTrayForm.UpdateTooltip(tooltip, tooltipTitle, icon);
        }

        public void SetThemes(String skinName)
        {
            _vrsTrayForm.SetThemes(skinName);
        }

        public void ShowAlert(string title, string message)
        {
            _vrsTrayForm.ShowAlert(title, message);
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only an explicit Dispose exits the form and resets the singleton; the finalizer
                // path skips both, so it touches no other managed object.
                if (disposing)
                {
                    _vrsTrayForm.Exit();

                    _instance = null;
                }

                _disposed = true;
            }
        }

        #endregion IDisposable Support

    }
}
