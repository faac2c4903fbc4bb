using Galtarix.VRS.UI.Common.ImageResources;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.Administration.Console;
using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.UI.Tray
{
    partial class VrsTrayForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.PopupMenu popupMenu_TrayMenu;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Preview;
        private GaltarixVRS.Common.UI.VrsTrayComponent vrsTrayComponent1;
        private DevExpress.XtraBars.BarSubItem barSubItem_Profiles;
        private DevExpress.XtraBars.BarSubItem barSubItem_AdjustQuality;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_LaunchAdminConsole;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Help;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_Profile_Default;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_Profile_Others;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_Profile_AutoSelect;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_AI_FirstPageAndWarnings;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_AI_OnWarnings;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_AI_OnEveryPage;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_AI_Never;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_AutoResolve;
        private DevExpress.XtraBars.Alerter.AlertControl alertControl1;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_QCStops_QCLater;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            //Removing Event Handlers.
            popupMenu_TrayMenu.BeforePopup -= PopupMenu_TrayMenu_BeforePopup;
            barButtonItem_Preview.ItemClick -= BarButtonItem_Preview_ItemClick;
            barCheckItem_Profile_AutoSelect.CheckedChanged -= BarCheckItem_Profile_AutoSelect_CheckedChanged;
            barCheckItem_AI_FirstPageAndWarnings.CheckedChanged -= BarCheckItem_AI_FirstPageAndWarnings_CheckedChanged;
            barCheckItem_AI_OnEveryPage.CheckedChanged -= BarCheckItem_AI_OnEveryPage_CheckedChanged;
            barCheckItem_AI_OnWarnings.CheckedChanged -= BarCheckItem_AI_OnWarnings_CheckedChanged;
            barCheckItem_QCStops_QCLater.CheckedChanged -= BarCheckItem_QCStops_QCLater_CheckedChanged;
            barCheckItem_AI_Never.CheckedChanged -= BarCheckItem_AI_Never_CheckedChanged;
            barCheckItem_AutoResolve.CheckedChanged -= BarCheckItem_AutoResolve_CheckedChanged;
            barButtonItem_LaunchAdminConsole.ItemClick -= BarButtonItem_LaunchAdminConsole_ItemClick;
            barButtonItem_Help.ItemClick -= BarButtonItem_Help_ItemClick;

            vrsTrayComponent1.LeftButtonDoubleClicked -= VrsTrayComponent1_LeftButtonDoubleClicked;

            alertControl1.ButtonClick -= AlertControl1_ButtonClick;
            alertControl1.BeforeFormShow -= AlertControl1_BeforeFormShow;
            popupMenu_TrayMenu.CloseUp -= PopupMenu_TrayMenu_CloseUp;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VrsTrayForm));
            DevExpress.XtraBars.Alerter.AlertButton alertButton_CopyMessage = new DevExpress.XtraBars.Alerter.AlertButton();
            this.popupMenu_TrayMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem_Preview = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem_Profiles = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItem_Profile_Default = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Profile_Others = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Profile_AutoSelect = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem_AdjustQuality = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItem_AI_FirstPageAndWarnings = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_AI_OnEveryPage = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_AI_OnWarnings = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_QCStops_QCLater = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_AI_Never = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_AutoResolve = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem_LaunchAdminConsole = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Help = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.vrsTrayComponent1 = new GaltarixVRS.Common.UI.VrsTrayComponent(this.components);
            this.alertControl1 = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_TrayMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // popupMenu_TrayMenu
            // 
            this.popupMenu_TrayMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_Preview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem_Profiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem_AdjustQuality),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_AutoResolve),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_LaunchAdminConsole),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_Help)});
            this.popupMenu_TrayMenu.Manager = this.barManager1;
            this.popupMenu_TrayMenu.MenuAppearance.MenuCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.popupMenu_TrayMenu.MenuAppearance.MenuCaption.Options.UseFont = true;
            this.popupMenu_TrayMenu.MenuAppearance.MenuCaption.Options.UseTextOptions = true;
            this.popupMenu_TrayMenu.MenuAppearance.MenuCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.popupMenu_TrayMenu.MenuAppearance.MenuCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.popupMenu_TrayMenu.MenuCaption = "Galtarix VRS    ";
            this.popupMenu_TrayMenu.Name = "popupMenu_TrayMenu";
            this.popupMenu_TrayMenu.ShowCaption = true;
            this.popupMenu_TrayMenu.CloseUp += new System.EventHandler(this.PopupMenu_TrayMenu_CloseUp);
            this.popupMenu_TrayMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.PopupMenu_TrayMenu_BeforePopup);
            // 
            // barButtonItem_Preview
            // 
            this.barButtonItem_Preview.Caption = "Preview";
            this.barButtonItem_Preview.CategoryGuid = new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a");
            this.barButtonItem_Preview.Id = 0;
            this.barButtonItem_Preview.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Preview.ImageOptions.Image")));
            this.barButtonItem_Preview.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Preview.ImageOptions.LargeImage")));
            this.barButtonItem_Preview.Name = "barButtonItem_Preview";
            this.barButtonItem_Preview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonItem_Preview_ItemClick);
            // 
            // barSubItem_Profiles
            // 
            this.barSubItem_Profiles.Caption = "Profiles";
            this.barSubItem_Profiles.CategoryGuid = new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a");
            this.barSubItem_Profiles.Id = 4;
            this.barSubItem_Profiles.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barSubItem_Profiles.ImageOptions.Image")));
            this.barSubItem_Profiles.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barSubItem_Profiles.ImageOptions.LargeImage")));
            this.barSubItem_Profiles.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Profile_Default),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Profile_Others),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Profile_AutoSelect, true)});
            this.barSubItem_Profiles.Name = "barSubItem_Profiles";
            // 
            // barCheckItem_Profile_Default
            // 
            this.barCheckItem_Profile_Default.BindableChecked = true;
            this.barCheckItem_Profile_Default.Caption = "F5 - Default";
            this.barCheckItem_Profile_Default.CategoryGuid = new System.Guid("a21b8d16-a34e-4642-b040-06c7321ed1ae");
            this.barCheckItem_Profile_Default.Checked = true;
            this.barCheckItem_Profile_Default.CloseSubMenuOnClick = false;
            this.barCheckItem_Profile_Default.GroupIndex = 1;
            this.barCheckItem_Profile_Default.Id = 9;
            this.barCheckItem_Profile_Default.Name = "barCheckItem_Profile_Default";
            // 
            // barCheckItem_Profile_Others
            // 
            this.barCheckItem_Profile_Others.Caption = "F6 - Some others";
            this.barCheckItem_Profile_Others.CategoryGuid = new System.Guid("a21b8d16-a34e-4642-b040-06c7321ed1ae");
            this.barCheckItem_Profile_Others.CloseSubMenuOnClick = false;
            this.barCheckItem_Profile_Others.GroupIndex = 1;
            this.barCheckItem_Profile_Others.Id = 10;
            this.barCheckItem_Profile_Others.Name = "barCheckItem_Profile_Others";
            // 
            // barCheckItem_Profile_AutoSelect
            // 
            this.barCheckItem_Profile_AutoSelect.Caption = "Auto Select";
            this.barCheckItem_Profile_AutoSelect.CategoryGuid = new System.Guid("a21b8d16-a34e-4642-b040-06c7321ed1ae");
            this.barCheckItem_Profile_AutoSelect.CloseSubMenuOnClick = false;
            this.barCheckItem_Profile_AutoSelect.Id = 12;
            this.barCheckItem_Profile_AutoSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Profile_AutoSelect.ImageOptions.Image")));
            this.barCheckItem_Profile_AutoSelect.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Profile_AutoSelect.ImageOptions.LargeImage")));
            this.barCheckItem_Profile_AutoSelect.Name = "barCheckItem_Profile_AutoSelect";
            this.barCheckItem_Profile_AutoSelect.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_Profile_AutoSelect_CheckedChanged);
            // 
            // barSubItem_AdjustQuality
            // 
            this.barSubItem_AdjustQuality.Caption = "Adjust Quality";
            this.barSubItem_AdjustQuality.CategoryGuid = new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a");
            this.barSubItem_AdjustQuality.Id = 5;
            this.barSubItem_AdjustQuality.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barSubItem_AdjustQuality.ImageOptions.Image")));
            this.barSubItem_AdjustQuality.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barSubItem_AdjustQuality.ImageOptions.LargeImage")));
            this.barSubItem_AdjustQuality.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_AI_FirstPageAndWarnings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_AI_OnEveryPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_AI_OnWarnings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_QCStops_QCLater),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_AI_Never)});
            this.barSubItem_AdjustQuality.Name = "barSubItem_AdjustQuality";
            // 
            // barCheckItem_AI_FirstPageAndWarnings
            // 
            this.barCheckItem_AI_FirstPageAndWarnings.Caption = "On First Page";
            this.barCheckItem_AI_FirstPageAndWarnings.CategoryGuid = new System.Guid("22bc7a44-9d8e-4e83-9cf4-ffe39042e718");
            this.barCheckItem_AI_FirstPageAndWarnings.CloseSubMenuOnClick = false;
            this.barCheckItem_AI_FirstPageAndWarnings.GroupIndex = 2;
            this.barCheckItem_AI_FirstPageAndWarnings.Id = 14;
            this.barCheckItem_AI_FirstPageAndWarnings.Name = "barCheckItem_AI_FirstPageAndWarnings";
            this.barCheckItem_AI_FirstPageAndWarnings.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_AI_FirstPageAndWarnings_CheckedChanged);
            // 
            // barCheckItem_AI_OnEveryPage
            // 
            this.barCheckItem_AI_OnEveryPage.Caption = "On Every Page";
            this.barCheckItem_AI_OnEveryPage.CategoryGuid = new System.Guid("22bc7a44-9d8e-4e83-9cf4-ffe39042e718");
            this.barCheckItem_AI_OnEveryPage.CloseSubMenuOnClick = false;
            this.barCheckItem_AI_OnEveryPage.GroupIndex = 2;
            this.barCheckItem_AI_OnEveryPage.Id = 19;
            this.barCheckItem_AI_OnEveryPage.Name = "barCheckItem_AI_OnEveryPage";
            this.barCheckItem_AI_OnEveryPage.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_AI_OnEveryPage_CheckedChanged);
            // 
            // barCheckItem_AI_OnWarnings
            // 
            this.barCheckItem_AI_OnWarnings.Caption = "On Warnings";
            this.barCheckItem_AI_OnWarnings.CategoryGuid = new System.Guid("22bc7a44-9d8e-4e83-9cf4-ffe39042e718");
            this.barCheckItem_AI_OnWarnings.CloseSubMenuOnClick = false;
            this.barCheckItem_AI_OnWarnings.GroupIndex = 2;
            this.barCheckItem_AI_OnWarnings.Id = 18;
            this.barCheckItem_AI_OnWarnings.Name = "barCheckItem_AI_OnWarnings";
            this.barCheckItem_AI_OnWarnings.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_AI_OnWarnings_CheckedChanged);
            // 
            // barCheckItem_QCStops_QCLater
            // 
            this.barCheckItem_QCStops_QCLater.Caption = "QC Later";
            this.barCheckItem_QCStops_QCLater.CloseSubMenuOnClick = false;
            this.barCheckItem_QCStops_QCLater.GroupIndex = 2;
            this.barCheckItem_QCStops_QCLater.Id = 23;
            this.barCheckItem_QCStops_QCLater.Name = "barCheckItem_QCStops_QCLater";
            this.barCheckItem_QCStops_QCLater.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_QCStops_QCLater_CheckedChanged);
            // 
            // barCheckItem_AI_Never
            // 
            this.barCheckItem_AI_Never.Caption = "Never";
            this.barCheckItem_AI_Never.CategoryGuid = new System.Guid("22bc7a44-9d8e-4e83-9cf4-ffe39042e718");
            this.barCheckItem_AI_Never.CloseSubMenuOnClick = false;
            this.barCheckItem_AI_Never.GroupIndex = 2;
            this.barCheckItem_AI_Never.Id = 20;
            this.barCheckItem_AI_Never.Name = "barCheckItem_AI_Never";
            this.barCheckItem_AI_Never.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_AI_Never_CheckedChanged);
            // 
            // barCheckItem_AutoResolve
            // 
            this.barCheckItem_AutoResolve.Caption = "Auto Resolve";
            this.barCheckItem_AutoResolve.CategoryGuid = new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a");
            this.barCheckItem_AutoResolve.CloseSubMenuOnClick = false;
            this.barCheckItem_AutoResolve.Id = 22;
            this.barCheckItem_AutoResolve.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_AutoResolve.ImageOptions.Image")));
            this.barCheckItem_AutoResolve.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barCheckItem_AutoResolve.ImageOptions.LargeImage")));
            this.barCheckItem_AutoResolve.Name = "barCheckItem_AutoResolve";
            this.barCheckItem_AutoResolve.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.BarCheckItem_AutoResolve_CheckedChanged);
            // 
            // barButtonItem_LaunchAdminConsole
            // 
            this.barButtonItem_LaunchAdminConsole.Caption = "Admin Console...";
            this.barButtonItem_LaunchAdminConsole.CategoryGuid = new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a");
            this.barButtonItem_LaunchAdminConsole.Id = 7;
            this.barButtonItem_LaunchAdminConsole.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_LaunchAdminConsole.ImageOptions.Image")));
            this.barButtonItem_LaunchAdminConsole.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_LaunchAdminConsole.ImageOptions.LargeImage")));
            this.barButtonItem_LaunchAdminConsole.Name = "barButtonItem_LaunchAdminConsole";
            this.barButtonItem_LaunchAdminConsole.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonItem_LaunchAdminConsole_ItemClick);
            // 
            // barButtonItem_Help
            // 
            this.barButtonItem_Help.Caption = "Help";
            this.barButtonItem_Help.CategoryGuid = new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a");
            this.barButtonItem_Help.Id = 8;
            this.barButtonItem_Help.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Help.ImageOptions.Image")));
            this.barButtonItem_Help.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Help.ImageOptions.LargeImage")));
            this.barButtonItem_Help.Name = "barButtonItem_Help";
            this.barButtonItem_Help.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonItem_Help_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("MainMenu", new System.Guid("da23fb72-6681-45c6-a4c6-5420c6b3a86a")),
            new DevExpress.XtraBars.BarManagerCategory("Profiles", new System.Guid("a21b8d16-a34e-4642-b040-06c7321ed1ae")),
            new DevExpress.XtraBars.BarManagerCategory("Adjust Quality", new System.Guid("22bc7a44-9d8e-4e83-9cf4-ffe39042e718"))});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem_Preview,
            this.barSubItem_Profiles,
            this.barSubItem_AdjustQuality,
            this.barButtonItem_LaunchAdminConsole,
            this.barButtonItem_Help,
            this.barCheckItem_Profile_Default,
            this.barCheckItem_Profile_Others,
            this.barCheckItem_Profile_AutoSelect,
            this.barCheckItem_AI_FirstPageAndWarnings,
            this.barCheckItem_AI_OnWarnings,
            this.barCheckItem_AI_OnEveryPage,
            this.barCheckItem_AI_Never,
            this.barCheckItem_AutoResolve,
            this.barCheckItem_QCStops_QCLater});
            this.barManager1.MaxItemId = 24;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(218, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 141);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(218, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 141);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(218, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 141);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2010 Blue";
            // 
            // vrsTrayComponent1
            // 
            this.vrsTrayComponent1.BalloonTipIcon = GaltarixVRS.Common.UI.VrsTrayBalloonTipIconType.Info;
            this.vrsTrayComponent1.BalloonTipText = " ";
            this.vrsTrayComponent1.BalloonTipTitle = "Galtarix VRS Elite";
            this.vrsTrayComponent1.Manager = this.barManager1;
            this.vrsTrayComponent1.Menu = this.popupMenu_TrayMenu;
            this.vrsTrayComponent1.OwnerForm = this;
            this.vrsTrayComponent1.Tooltip = "Galtarix VRS Elite";
            this.vrsTrayComponent1.LeftButtonDoubleClicked += new System.EventHandler(this.VrsTrayComponent1_LeftButtonDoubleClicked);
            // 
            // alertControl1
            // 
            this.alertControl1.AutoFormDelay = 10000;
            alertButton_CopyMessage.Hint = global::Galtarix.VRS.UI.Tray.Properties.Resources.alertButton_CopyMessage_Hint;
            alertButton_CopyMessage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            alertButton_CopyMessage.Name = "alertButton_CopyMessage";
            this.alertControl1.Buttons.Add(alertButton_CopyMessage);
            this.alertControl1.ButtonClick += new DevExpress.XtraBars.Alerter.AlertButtonClickEventHandler(this.AlertControl1_ButtonClick);
            this.alertControl1.BeforeFormShow += new DevExpress.XtraBars.Alerter.AlertFormEventHandler(this.AlertControl1_BeforeFormShow);
            // 
            // VrsTrayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(218, 141);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VrsTrayForm";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VRS Tray";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_TrayMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
