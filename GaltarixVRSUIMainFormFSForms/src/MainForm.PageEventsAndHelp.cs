/*
 * Part of the main ribbon form that turns toolkit barcode and orientation values into display text
 * and reacts to document manager page events by refreshing the ribbon items, quick access toolbar,
 * application menu and status bar. It also calls HideBalloon when the form moves or resizes, keeps
 * key tips consistent across the links of one bar item, and opens help for the hovered application
 * button or the selected ribbon page. Only the page-change handler checks InvokeRequired and
 * reposts itself to the UI thread before touching controls. Help lookup reads the cursor position
 * at the moment help is requested.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using GaltarixVRS.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.Common.JobBaseManager.Events;
using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
        #region Private methods

        /// <summary>
        /// Gets localized BarCode type from the corresponded item.
        /// </summary>
        /// <param name="barCodeType">
        /// BarCodeType.
        /// </param>
        /// <returns>
        /// A localized BarCode type.
        /// </returns>
        private string GetLocalizedBarCodeType(Galtarix.Eclipse.Toolkit.BarcodeTypeFlags barCodeType)
        {
            // The empty start value never reaches the caller, because the switch assigns on every
            // path, including the default branch.
            string localizedBarCodeType = string.Empty;

            // A switch matches exact values only, so a value that equals none of the listed
            // members falls through to the default "none" text.
            switch (barCodeType)
            {
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.AztecBarcode:
                    // Reuses the captions of the scan settings barcode type buttons as display
                    // names, so this text always matches what the ribbon shows.
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_Aztec.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.CODABAR:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_Codabar.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.Code93:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_Code93.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.Code128:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_Code128.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.CODE39:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_Code39.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.DATAMATRX:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_DataMatrix.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.EAN:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_EAN.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.INTER25:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.PDF417:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_PDF417.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.POSTNET:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_PostNet.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.QRCode:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_QR.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.UPCA:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_UPCA.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.UPCE:
                    localizedBarCodeType = barButtonItem_ScanSettings_BarCode_Types_UPCE.Caption;
                    break;

                // Any unlisted value, including a combination of several flags, is shown with the
                // same "none" resource string.
                default:
                    localizedBarCodeType = Properties.Resources.Image_Info_Value_None;
                    break;
            }

            return localizedBarCodeType;
        }

        /// <summary>
        /// Gets localized orientation.
        /// </summary>
        /// <param name="orientation">
        /// orientation.
        /// </param>
        /// <returns>
        /// A localized orientation.
        /// </returns>
        private string GetLocalizedOrientation(Galtarix.Eclipse.Toolkit.Orientation orientation)
        {
            string localizedOrientation = string.Empty;

            // Maps the four patch code directions to resource strings; any other orientation value
            // falls back to the "none" text.
            switch (orientation)
            {
                case Galtarix.Eclipse.Toolkit.Orientation.Down:
                    localizedOrientation = Properties.Resources.Image_Info_PatchCode_Orientation_Value_Down;
                    break;
                case Galtarix.Eclipse.Toolkit.Orientation.Left:
                    localizedOrientation = Properties.Resources.Image_Info_PatchCode_Orientation_Value_Left;
                    break;
                case Galtarix.Eclipse.Toolkit.Orientation.Right:
                    localizedOrientation = Properties.Resources.Image_Info_PatchCode_Orientation_Value_Right;
                    break;
                case Galtarix.Eclipse.Toolkit.Orientation.Up:
                    localizedOrientation = Properties.Resources.Image_Info_PatchCode_Orientation_Value_Up;
                    break;

                default:
                    localizedOrientation = Properties.Resources.Image_Info_Value_None;
                    break;
            }

            return localizedOrientation;
        }

        #endregion

        #region DocumentManager_CurrentPageChanged

        private void DocumentManager_CurrentPageChanged(object sender, CurrentPageChangedEventArgs e)
        {
            // When raised on another thread, BeginInvoke queues this same handler with the same
            // sender and arguments without waiting; that queued call runs on the UI thread and
            // takes the else branch.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CurrentPageChangedEventArgs>(DocumentManager_CurrentPageChanged), new object[] { sender, e });
            }
            else
            {
                // Sets the page before the status bar refresh that follows on the next line.
                SetCurrentPage(e.CurrentPageNumber);
                UpdateStatusBarControls();

                // Only in the Imprint state, DoEvents processes pending window messages before the
                // handler returns; other queued handlers can run inside this call.
                if (_commandsManager.GetCurrentApplicationState() == ApplicationState.Imprint)
                {
                    Application.DoEvents();
                }
            }
        }

        #endregion

        #region DocumentManager_PagesListChanged

        /// <summary>
        /// Unlike the page-change handler, this one does not check InvokeRequired and updates
        /// controls on the thread that raised the event.
        /// </summary>
        private void DocumentManager_PagesListChanged(object sender, PagesListChangedEventArgs e)
        {
            // The new page count drives the page list first; then the file group, quick access
            // toolbar and application menu item states, and finally the status bar, are refreshed.
            UpdatePageList(e.Pages.Count);
            UpdateFileGroupItemsState();
            UpdateQATItemsState();
            UpdateApplicationMenuItemsState();
            UpdateStatusBarControls();
        }

        #endregion

        #region DocumentManager_PagesSelected

        /// <summary>
        /// Selection changes only refresh the file group and quick access toolbar items; the page
        /// list and status bar stay as they are.
        /// </summary>
        private void DocumentManager_PagesSelected(object sender, PagesSelectedEventArgs e)
        {
            UpdateFileGroupItemsState();
            UpdateQATItemsState();
        }

        #endregion

        #region DocumentManager_PagesUnselected

        /// <summary>
        /// Mirrors the selection handler, so selecting and unselecting pages update the same items.
        /// </summary>
        private void DocumentManager_PagesUnselected(object sender, PagesUnselectedEventArgs e)
        {
            UpdateFileGroupItemsState();
            UpdateQATItemsState();
        }

        #endregion

        #region MainForm_Move

        private void MainForm_Move(object sender, EventArgs e)
        {
            // Called on every move, as on every resize below.
            HideBalloon();
        }

        #endregion

        #region MainForm_Resize

        private void MainForm_Resize(object sender, EventArgs e)
        {
            HideBalloon();
        }

        #endregion

        #region barButtonItem_Printing_Cancel_ItemClick

        private void barButtonItem_Printing_Cancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Cancels through the shared print manager; this handler does not change any ribbon
            // state itself.
            _printManager.CancelPrinting();
        }

        #endregion

        #region ItemLinks_CollectionChanged

        private void ItemLinks_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Only added links are handled; removals, refreshes and elements that are not
            // BarItemLink are ignored.
            if (e.Action == CollectionChangeAction.Add && e.Element is BarItemLink barItemLink)
            {
                // The Delete button always gets the fixed key tip "D", whatever key tips its other
                // links carry.
                if (barItemLink.Item == barButtonItem_Home_File_Delete)
                {
                    barItemLink.KeyTip = "D";
                    return;
                }

                // If no link of the item has a key tip, this empty value is assigned and clears
                // any key tip on the new link.
                string keyTip = string.Empty;

                if (barItemLink.Item != null)
                {
                    // The first non-empty key tip among the item's links is copied; for example,
                    // if the item's ribbon link has "S" and a new toolbar link is added, the new
                    // link also gets "S".
                    foreach (BarItemLink link in barItemLink.Item.Links)
                    {
                        if (!string.IsNullOrEmpty(link.KeyTip))
                        {
                            keyTip = link.KeyTip;
                            break;
                        }
                    }
                }

                barItemLink.KeyTip = keyTip;
            }
        }

        #endregion

        /// <summary>
        /// Hovering the application button takes priority over the selected page; otherwise the
        /// page index picks the topic, and an index other than 0, 1 or 2 returns None.
        /// </summary>
        private FscHelpTopic GetHelpID()
        {
            FscHelpTopic helpType = FscHelpTopic.None;
            if (ApplicationButtonIsHovered())
            {
                helpType = FscHelpTopic.ApplicationButton;
            }
            else
            {
                // Depends on the ribbon page order: index 0 maps to Scan, 1 to Home and 2 to
                // Imprint, so reordering pages changes which topic opens.
                switch (Ribbon.SelectedPage.PageIndex)
                {
                    case 0:
                        helpType = FscHelpTopic.Scan;
                        break;
                    case 1:
                        helpType = FscHelpTopic.Home;
                        break;
                    case 2:
                        helpType = FscHelpTopic.Imprint;
                        break;
                    default:
                        break;
                }
            }
            return helpType;
        }
        private bool ApplicationButtonIsHovered()
        {
            Point mousePosition;
            // GetCursorPos gives screen coordinates; PointToClient converts them to this form's
            // client coordinates before the ribbon hit test.
            GetCursorPos(out mousePosition);

            RibbonHitInfo hitInfo = this.Ribbon.CalcHitInfo(PointToClient(mousePosition));

            return hitInfo.HitTest == RibbonHitTest.ApplicationButton;
        }
        /// <summary>
        /// Handles help requests for the form by showing the topic chosen by GetHelpID.
        /// </summary>
        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                FscHelpTopic helpType = GetHelpID();
                FscHelpManager.GetInstance().ShowHelp(helpType, null);
                // Handled is set only after ShowHelp returns, so if it throws, the event stays
                // unhandled.
                hlpevent.Handled = true;
            }
            catch (Exception ex)
            {
                // A failure is logged at Error level and then shown to the user as a message built
                // from the exception text.
                LogManager.GetInstance().Log(this, ex, LogLevel.Error);
                MsgBox.ShowError(this, UtilityHelper.BuildMessageBasedOnRule(ex.Message));
            }
        }
    }
}
