/*
 * Runs a hidden, taskbar-less form that owns the tray icon and keeps its popup menu in step with a
 * VrsTraySettingsManager. AddToTray adds the icon and then registers ControllerChanged for every
 * TrayControllerId. From then on, controller changes flow into the menu's check marks, visibility,
 * enabled states and tooltips. Menu clicks and check changes go the other way: they write values
 * back through the same controllers, which GetController looks up. Settings are reloaded each time
 * the menu opens. UpdateTooltip and ShowAlert run their work on the form's thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;
using Galtarix.VRS.UI.Common.ImageResources;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.Administration.Console;
using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.UI.Tray
{
    /// <summary>
    /// Form containing the tray icon.
    /// Responsible for building the tray menu and applying its settings.
	/// </summary>
    partial class VrsTrayForm : Form
    {
        /// <summary>
        /// Created only in InitializeTrayControllers, so it is null until AddToTray has run. The
        /// menu, double-click and preview handlers all dereference it, so AddToTray must come
        /// before any of them fire.
        /// </summary>
        private VrsTraySettingsManager _trayManager;
        /// <summary>
        /// Invisible helper form. PopupMenu_TrayMenu_CloseUp shows and hides it after every menu
        /// close, and OnClosed closes it together with this form.
        /// </summary>
        private Form frm = new Form();
        /// <summary>
        /// True only while BarButtonItem_LaunchAdminConsole_ItemClick is inside Run.
        /// UpdateTrayEnableState reads it to keep the Admin Console item disabled during that time.
        /// </summary>
        private bool _isShowingAdminFromTray;

        #region Constructors
        /// <summary>
        /// Default construction takes the menu caption from the form's ProductName and keeps the
        /// designer's tooltip and balloon settings.
        /// </summary>
        public VrsTrayForm()
        {
            InitializeComponent();
            Icon = Properties.Resources.TrayIcon;
            // Replaces the designer's captions with resource strings and sets the menu caption to
            // the product name.
            InitializeMenuItemsCaption(ProductName);
            //If not then it will not be possible to Show/Hide the form.
            Hide();
        }

        /// <summary>
        /// The title string becomes both the hover tooltip and the balloon title. strTooltip is
        /// used only as the balloon body, and strProductName only as the menu caption.
        /// </summary>
        public VrsTrayForm(string strProductName, string strTooltip, string strTooltipTitle, VrsTrayBalloonTipIconType icon)
        {
            InitializeComponent();
            vrsTrayComponent1.Tooltip = strTooltipTitle;
            vrsTrayComponent1.BalloonTipTitle = strTooltipTitle;
            vrsTrayComponent1.BalloonTipText = strTooltip;
            vrsTrayComponent1.BalloonTipIcon = icon;
            Icon = Properties.Resources.TrayIcon;
            InitializeMenuItemsCaption(strProductName);
            //If not then it will not be possible to Show/Hide the form.
            Hide();
        }

        /// <summary>
        /// Only the fixed menu entries get captions here. The two designer profile entries are left
        /// as they are because UpdateProfileList replaces them with the real profile list.
        /// </summary>
        private void InitializeMenuItemsCaption(string strProductName)
        {
            //Tray Menu Item
            popupMenu_TrayMenu.MenuCaption = strProductName;
            barButtonItem_Help.Caption = Properties.Resources.MenuItem_Help_Caption;
            barButtonItem_LaunchAdminConsole.Caption = Properties.Resources.MenuItem_AdminConsole_Caption;
            barButtonItem_Preview.Caption = Properties.Resources.MenuItem_Preview_Caption;
            barCheckItem_AutoResolve.Caption = Properties.Resources.MenuItem_AutoResolve_Caption;

            barSubItem_Profiles.Caption = Properties.Resources.MenuItem_Profiles_Caption;
            barCheckItem_Profile_AutoSelect.Caption = Properties.Resources.MenuItem_Profiles_AutoProfile_Caption;

            barSubItem_AdjustQuality.Caption = Properties.Resources.MenuItem_QCModes_Caption;
            barCheckItem_AI_FirstPageAndWarnings.Caption = Properties.Resources.MenuItem_QCModes_FirstPage_Caption;
            barCheckItem_AI_Never.Caption = Properties.Resources.MenuItem_QCModes_Disable_Caption;
            barCheckItem_AI_OnEveryPage.Caption = Properties.Resources.MenuItem_QCModes_EveryPage_Caption;
            barCheckItem_AI_OnWarnings.Caption = Properties.Resources.MenuItem_QCModes_Warning_Caption;
            barCheckItem_QCStops_QCLater.Caption = Properties.Resources.MenuItem_QCModes_QCLater;
        }
        #endregion
        #region Override Methods

        /// <summary>
        /// When the form is closed, remove the icon from the tray.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The icon is removed after the base close handling has run, so the tray entry does
            // not outlive the form.
            vrsTrayComponent1.RemoveFromTray();

            // Closing this form also closes the hidden helper form.
            if (frm != null)
            {
                frm.Close();
            }
        }

        #endregion

        #region Tray related Methods

        /// <summary>
        /// Order matters: the icon is added first, then the controllers are created and hooked up.
        /// Calling this again builds a fresh settings manager.
        /// </summary>
        public void AddToTray()
        {
            vrsTrayComponent1.AddToTray();
            InitializeTrayControllers();
        }

        public void RemoveFromTray()
        {
            vrsTrayComponent1.RemoveFromTray();
        }

        /// <summary>
        /// Can be called from any thread. Invoke runs the update on the form's thread and blocks
        /// the caller until it finishes. If there is no window handle yet, or the form is disposed,
        /// the call does nothing.
        /// </summary>
        public void UpdateTooltip(string tooltip, string tooltipTitle, VrsTrayBalloonTipIconType icon)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    vrsTrayComponent1.BalloonTipText = tooltip;
                    vrsTrayComponent1.BalloonTipTitle = tooltipTitle;
                    vrsTrayComponent1.BalloonTipIcon = icon;
                    // Pushes the new balloon text, title and icon to the tray component after all
                    // three are set.
                    vrsTrayComponent1.Update();
                }));
            }
        }

        /// <summary>
        /// The skin name is passed straight to the shared look-and-feel, and this skin is later
        /// handed on to the Admin Console.
        /// </summary>
        public void SetThemes(string skinName)
        {
            defaultLookAndFeel1.LookAndFeel.SetSkinStyle(skinName);
        }

        public void Exit()
        {
            Close();
        }

        /// <summary>
        /// Thread-safe in the same way as UpdateTooltip, and likewise silently skipped without a
        /// live handle.
        /// </summary>
        public void ShowAlert(string title, string message)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    // HTML text is enabled so the bold tags around the title render. The alert
                    // closes on its own after the designer's ten-second AutoFormDelay.
                    alertControl1.AllowHtmlText = true;
                    alertControl1.Show(this, string.Format("<b>{0}</b>", title), message, "", OptionsAndResources.condition_32x32);
                }));
            }
        }

        #endregion

        #region Controller Management

        /// <summary>
        /// Each TrayControllerId is registered under its own id. ControllerChanged later casts
        /// e.Control back to that id to decide which menu items to touch.
        /// </summary>
        private void InitializeTrayControllers()
        {
            _trayManager = new VrsTraySettingsManager();
            foreach (TrayControllerId id in Enum.GetValues(typeof(TrayControllerId)))
            {
                // Every TrayControllerId value needs a case in GetController, because AddControl
                // is called on whatever it returns.
                GetController(id).AddControl(id, ControllerChanged);

            }
            // Initialize runs only after every control is registered with ControllerChanged.
            _trayManager.Initialize();
        }

        /// <summary>
        /// The TrayManager id maps to the manager itself, and every other id maps to one of its
        /// child settings. The callers cast the result to the setting type they expect.
        /// </summary>
        private Controller GetController(TrayControllerId id)
        {
            switch (id)
            {
                case TrayControllerId.TrayManager:
                    return _trayManager;
                case TrayControllerId.ActiveProfile:
                    return _trayManager.ActiveProfile;
                case TrayControllerId.AutoProfiling:
                    return _trayManager.AutoProfiling;
                case TrayControllerId.DisplayPreview:
                    return _trayManager.DisplayPreview;
                case TrayControllerId.QcStopMode:
                    return _trayManager.QCStopMode;
                case TrayControllerId.VrsAutoResolve:
                    return _trayManager.VrsAutoResolve;
                case TrayControllerId.VrsProfiles:
                    return _trayManager.VrsProfiles;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each case reacts only to the change flags it cares about. An EnabledChanged flag copies
        /// the controller's Enabled state to its menu item and sets both tooltips, the normal
        /// description and the message shown while disabled. An id with no case throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ControllerChanged(object sender, ChangedEventArgs e)
        {
            switch ((TrayControllerId)e.Control)
            {
                case TrayControllerId.TrayManager:
                    if (e.Changes.EnabledChanged)
                    {
                        UpdateTrayEnableState();
                    }
                    break;
                case TrayControllerId.ActiveProfile:
                    // The active profile is applied on any change, not only on ValueChanged.
                    var profileController = (Setting<int>)e.Controller;
                    UpdateActiveProfile(profileController.Value);
                    break;
                case TrayControllerId.AutoProfiling:
                    if (e.Changes.ValueChanged)
                    {
                        UpdateAutoProfiling();
                    }
                    if (e.Changes.EnabledChanged)
                    {
                        barCheckItem_Profile_AutoSelect.Enabled = e.Controller.Enabled;
                        TooltipHelper.SetSupertip(barCheckItem_Profile_AutoSelect, SupertipType.Generic, e.Controller.Description);
                        TooltipHelper.SetSupertip(barCheckItem_Profile_AutoSelect, SupertipType.Disabled, e.Controller.DisabledMessage);
                    }
                    break;
                case TrayControllerId.DisplayPreview:
                    if (e.Changes.EnabledChanged)
                    {
                        barButtonItem_Preview.Enabled = e.Controller.Enabled;
                        TooltipHelper.SetSupertip(barButtonItem_Preview, SupertipType.Generic, e.Controller.Description);
                        TooltipHelper.SetSupertip(barButtonItem_Preview, SupertipType.Disabled, e.Controller.DisabledMessage);
                    }
                    break;
                case TrayControllerId.QcStopMode:
                    // Visibility is updated before the check mark, so a newly capable mode's item
                    // is shown before it can be checked.
                    if (e.Changes.CapableChanged)
                    {
                        UpdateQCStopsItemVisibility();
                    }
                    if (e.Changes.ValueChanged)
                    {
                        UpdateQCStopsMode();
                    }
                    if (e.Changes.EnabledChanged)
                    {
                        barSubItem_AdjustQuality.Enabled = e.Controller.Enabled;
                        TooltipHelper.SetSupertip(barSubItem_AdjustQuality, SupertipType.Generic, e.Controller.Description);
                        TooltipHelper.SetSupertip(barSubItem_AdjustQuality, SupertipType.Disabled, e.Controller.DisabledMessage);
                    }
                    break;
                case TrayControllerId.VrsAutoResolve:
                    if (e.Changes.ValueChanged)
                    {
                        UpdateAutoResolve();
                    }
                    if (e.Changes.EnabledChanged)
                    {
                        barCheckItem_AutoResolve.Enabled = e.Controller.Enabled;
                        TooltipHelper.SetSupertip(barCheckItem_AutoResolve, SupertipType.Generic, e.Controller.Description);
                        TooltipHelper.SetSupertip(barCheckItem_AutoResolve, SupertipType.Disabled, e.Controller.DisabledMessage);
                    }
                    break;
                case TrayControllerId.VrsProfiles:
                    // The profile menu is rebuilt when either the list or its capability changes.
                    if (e.Changes.CapableChanged || e.Changes.ValueChanged)
                    {
                        UpdateProfileList();
                    }
                    if (e.Changes.EnabledChanged)
                    {
                        barSubItem_Profiles.Enabled = e.Controller.Enabled;
                        TooltipHelper.SetSupertip(barSubItem_Profiles, SupertipType.Generic, e.Controller.Description);
                        TooltipHelper.SetSupertip(barSubItem_Profiles, SupertipType.Disabled, e.Controller.DisabledMessage);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region Menu Handlers

        /// <summary>
        /// Reloads settings and re-applies the enable state every time the menu is about to open,
        /// so the menu reflects settings changed elsewhere.
        /// </summary>
        private void PopupMenu_TrayMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            UpdateTraySettings();
        }

        private void PopupMenu_TrayMenu_CloseUp(object sender, EventArgs e)
        {
            // The helper form is shown and immediately hidden at zero opacity with no taskbar
            // entry or icon, so the user sees nothing of it.
            frm.Opacity = 0;
            frm.ShowInTaskbar = false;
            frm.ShowIcon = false;
            frm.Show();
            frm.Hide();
        }

        private void UpdateTraySettings()
        {
            _trayManager.LoadSettings();
            UpdateTrayEnableState();
        }

        /// <summary>
        /// Acts as a master switch: when the settings manager is disabled, every top-level menu
        /// item is disabled together.
        /// </summary>
        private void UpdateTrayEnableState()
        {
            bool enabled = _trayManager.Enabled;
            barButtonItem_Help.Enabled = enabled;
            barButtonItem_Preview.Enabled = enabled;
            barSubItem_AdjustQuality.Enabled = enabled;
            barSubItem_Profiles.Enabled = enabled;
            barCheckItem_AutoResolve.Enabled = enabled;
            // The Admin Console item also stays disabled while a console launched from this menu
            // is running.
            barButtonItem_LaunchAdminConsole.Enabled = enabled && !_isShowingAdminFromTray;
        }

        /// <summary>
        /// Indexes outside the current links, including -1, are ignored. Items share GroupIndex 1,
        /// so checking one unchecks the others. For example, with profiles A and B, index 1 checks
        /// B.
        /// </summary>
        private void UpdateActiveProfile(int index)
        {
            if (index >= 0 && index < barSubItem_Profiles.ItemLinks.Count)
            {
                ((BarCheckItem)barSubItem_Profiles.ItemLinks[index].Item).Checked = true;
            }
        }

        /// <summary>
        /// A null profile list leaves the current menu untouched. Otherwise the submenu is rebuilt
        /// in full: one check item per profile name, then Auto Select.
        /// </summary>
        private void UpdateProfileList()
        {
            var profiles = ((Setting<List<string>>)GetController(TrayControllerId.VrsProfiles)).Value;
            if (profiles == null)
            {
                return;
            }

            // The removal and re-adding below are batched between BeginUpdate and EndUpdate.
            barManager1.BeginUpdate();

            // Remove old items
            foreach (var item in barSubItem_Profiles.ItemLinks.Cast<BarItemLink>().Select(itemLink => itemLink.Item).Where(item => item != barCheckItem_Profile_AutoSelect).ToList())
            {
                // The old profile items must be removed from the bar manager as well as unlinked,
                // or every rebuild would leave orphaned items in barManager1.Items. This also
                // removes the designer placeholder profile items on the first rebuild. Auto Select
                // stays in the manager, as it is linked again below.
                barManager1.Items.Remove(item);
            }
            // Clears the links that are left, including Auto Select's link, which is added again
            // at the end.
            barSubItem_Profiles.ItemLinks.Clear();

            // Find current profile
            var profileController = (Setting<int>)GetController(TrayControllerId.ActiveProfile);
            string currentProfile = string.Empty;
            // The active index is turned into a name, so the matching item is found by caption.
            // For example, profiles [A, B] with active index 1 give B. An out-of-range index
            // leaves currentProfile empty.
            if (profileController.Value >= 0 && profileController.Value < profiles.Count)
            {
                currentProfile = profiles[profileController.Value];
            }

            // Add new items
            foreach (var profile in profiles)
            {
                // Each new item joins group 1 so the profiles behave as radio choices. The submenu
                // stays open after a click.
                var item = new BarCheckItem(barManager1)
                {
                    Caption = profile,
                    Checked = (profile == currentProfile),
                    GroupIndex = 1,
                    CloseSubMenuOnClick = false
                };
                // A click resolves the profile by its caption, through ProfileItemClicked.
                item.ItemClick += ProfileItemClicked;

                // Links are added in list order, so link positions match the profile indexes that
                // UpdateActiveProfile uses.
                barSubItem_Profiles.ItemLinks.Add(item);
            }

            // Always keep the Auto Profiling menu item last
            barSubItem_Profiles.ItemLinks.Add(barCheckItem_Profile_AutoSelect, true);

            // The second argument true starts a new group, which puts a separator above Auto
            // Select.
            barManager1.EndUpdate();
        }

        private void ProfileItemClicked(object sender, ItemClickEventArgs e)
        {
            // Caption text is the only link back to the profile, so the index is recovered by name
            // in SetActiveProfile.
            SetActiveProfile(e.Item.Caption);
        }

        /// <summary>
        /// Checks the item for the controller's current mode. Items share GroupIndex 2, so the
        /// previous choice is unchecked. A mode with no item changes nothing.
        /// </summary>
        private void UpdateQCStopsMode()
        {
            var stopsController = (DiscreteSetting<VrsTraySettingsManager.QCStopsMode>)GetController(TrayControllerId.QcStopMode);
            var item = GetQCStopsBarItem(stopsController.Value);
            if (item != null)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// A one-to-one map between modes and menu items, used both to check the current mode and
        /// to control visibility. Unmapped modes return null.
        /// </summary>
        private BarCheckItem GetQCStopsBarItem(VrsTraySettingsManager.QCStopsMode mode)
        {
            switch (mode)
            {
                case VrsTraySettingsManager.QCStopsMode.AlwaysOn:
                    return barCheckItem_AI_OnEveryPage;
                case VrsTraySettingsManager.QCStopsMode.DependentOnBlankAndNoisePageThresholds:
                    return barCheckItem_AI_OnWarnings;
                case VrsTraySettingsManager.QCStopsMode.JustOnFirstPage:
                    return barCheckItem_AI_FirstPageAndWarnings;
                case VrsTraySettingsManager.QCStopsMode.QCLater:
                    return barCheckItem_QCStops_QCLater;
                case VrsTraySettingsManager.QCStopsMode.AlwaysOff:
                    return barCheckItem_AI_Never;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Every mode item is hidden first, and then only the controller's capable modes are shown.
        /// Modes not listed as capable stay hidden even if they were visible before.
        /// </summary>
        private void UpdateQCStopsItemVisibility()
        {
            var stopsController = (DiscreteSetting<VrsTraySettingsManager.QCStopsMode>)GetController(TrayControllerId.QcStopMode);
            foreach (VrsTraySettingsManager.QCStopsMode mode in Enum.GetValues(typeof(VrsTraySettingsManager.QCStopsMode)))
            {
                var barItem = GetQCStopsBarItem(mode);
                if (barItem != null)
                {
                    barItem.Visibility = BarItemVisibility.Never;
                }
            }

            foreach (var mode in stopsController.CapableValues)
            {
                var barItem = GetQCStopsBarItem(mode);
                if (barItem != null)
                {
                    barItem.Visibility = BarItemVisibility.Always;
                }
            }
        }

        private void UpdateAutoProfiling()
        {
            // Mirrors the toggle's stored value onto the Auto Select check mark.
            var autoProfilingController = (ToggleSetting)GetController(TrayControllerId.AutoProfiling);
            barCheckItem_Profile_AutoSelect.Checked = autoProfilingController.Value;
        }

        private void UpdateAutoResolve()
        {
            var resolveController = (ToggleSetting)GetController(TrayControllerId.VrsAutoResolve);
            barCheckItem_AutoResolve.Checked = resolveController.Value;
        }

        private void SetActiveProfile(string profileName)
        {
            var profiles = ((Setting<List<string>>)GetController(TrayControllerId.VrsProfiles)).Value;
            // IndexOf returns the first match, so duplicate names resolve to the earlier profile.
            // A name not in the list gives -1.
            var index = profiles.IndexOf(profileName);
            var profileController = (Setting<int>)GetController(TrayControllerId.ActiveProfile);
            profileController.Value = index;
        }

        /// <summary>
        /// Reloads settings before checking Enabled, so a double-click acts on current settings.
        /// When the tray is disabled it only beeps.
        /// </summary>
        private void VrsTrayComponent1_LeftButtonDoubleClicked(object sender, EventArgs e)
        {
            UpdateTraySettings();
            if (_trayManager.Enabled)
            {
                var preview = (ButtonController)GetController(TrayControllerId.DisplayPreview);
                preview.Push();
            }
            else
            {
                Console.Beep();
            }
        }

        private void BarButtonItem_LaunchAdminConsole_ItemClick(object sender, ItemClickEventArgs e)
        {
            _isShowingAdminFromTray = true;

            // The console receives this form and the active skin name along with the two toolkit
            // settings objects.
            var options = new AppStartupOptions(ToolkitManager.CondorSettings,
                ToolkitManager.TrapSettings, this, defaultLookAndFeel1.LookAndFeel.ActiveSkinName);

            // The flag is cleared right after Run returns, so it covers only the time spent inside
            // Run.
            VACInvoker.GetInstance().Run(options);
            _isShowingAdminFromTray = false;
        }

        private void BarButtonItem_Preview_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unlike the double-click path, this does not reload settings first, so it checks the
            // state loaded when the menu opened.
            if (_trayManager.Enabled)
            {
                var preview = (ButtonController)GetController(TrayControllerId.DisplayPreview);
                preview.Push();
            }
        }

        private void BarButtonItem_Help_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Any exception from the help system is shown in a message box instead of
                // propagating out of the menu handler.
                VIVHelpManager.GetInstance().ShowHelp(VivHelpTopic.MainHelp);
            }
            catch (Exception ex)
            {
                MsgBox.ShowException(this, ex);
            }
        }

        /// <summary>
        /// Writes the new check state straight into the auto-profiling toggle.
        /// </summary>
        private void BarCheckItem_Profile_AutoSelect_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            SetAutoProfiling();
        }

        private void BarCheckItem_AutoResolve_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            SetAutoResolve();
        }

        /// <summary>
        /// Items in group 2 uncheck one another. Each handler acts only when its own item became
        /// checked, so the event from the item being unchecked does nothing.
        /// </summary>
        private void BarCheckItem_AI_Never_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (barCheckItem_AI_Never.Checked)
            {
                SetQCStopsMode(VrsTraySettingsManager.QCStopsMode.AlwaysOff);
            }
        }

        private void BarCheckItem_AI_FirstPageAndWarnings_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (barCheckItem_AI_FirstPageAndWarnings.Checked)
            {
                SetQCStopsMode(VrsTraySettingsManager.QCStopsMode.JustOnFirstPage);
            }
        }

        private void BarCheckItem_AI_OnEveryPage_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (barCheckItem_AI_OnEveryPage.Checked)
            {
                SetQCStopsMode(VrsTraySettingsManager.QCStopsMode.AlwaysOn);
            }
        }

        private void BarCheckItem_AI_OnWarnings_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (barCheckItem_AI_OnWarnings.Checked)
            {
                SetQCStopsMode(VrsTraySettingsManager.QCStopsMode.DependentOnBlankAndNoisePageThresholds);
            }
        }

        private void BarCheckItem_QCStops_QCLater_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (barCheckItem_QCStops_QCLater.Checked)
            {
                SetQCStopsMode(VrsTraySettingsManager.QCStopsMode.QCLater);
            }
        }

        /// <summary>
        /// Copies the menu check state into the toggle, the reverse of UpdateAutoProfiling.
        /// </summary>
        private void SetAutoProfiling()
        {
            var autoProfilingController = (ToggleSetting)GetController(TrayControllerId.AutoProfiling);
            autoProfilingController.Value = barCheckItem_Profile_AutoSelect.Checked;
        }

        private void SetQCStopsMode(VrsTraySettingsManager.QCStopsMode stopsMode)
        {
            var stopsController = (DiscreteSetting<VrsTraySettingsManager.QCStopsMode>)GetController(TrayControllerId.QcStopMode);
            stopsController.Value = stopsMode;
        }

        private void SetAutoResolve()
        {
            var resolveController = (ToggleSetting)GetController(TrayControllerId.VrsAutoResolve);
            resolveController.Value = barCheckItem_AutoResolve.Checked;
        }

        /// <summary>
        /// Every alert window is forced to 380 by 125 pixels before it is shown.
        /// </summary>
        private void AlertControl1_BeforeFormShow(object sender, AlertFormEventArgs e)
        {
            e.AlertForm.Size = new Size(380, 125);
        }

        private void AlertControl1_ButtonClick(object sender, AlertButtonClickEventArgs e)
        {
            // Matched by the name the designer gave the copy button, so renaming that button
            // breaks this check.
            if (e.ButtonName.Equals("alertButton_CopyMessage"))
            {
                try
                {
                    // Copies the alert's message text, not its bold HTML title. Clipboard failures
                    // are ignored, so a failed copy shows no error.
                    Clipboard.SetText(e.Info.Text, TextDataFormat.UnicodeText);
                }
                catch { }
            }
        }
        #endregion
    }
}
