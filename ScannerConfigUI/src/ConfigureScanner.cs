/*
 * Shows a tree of scanner devices grouped by manufacturer, filtered by two checkboxes and a
 * manufacturer combo box, and lets the user set the system default device, configure its sources
 * or restore its defaults through the native ScannerConfig.dll. The constructor restores saved
 * filter settings, loads a ScannerData list and calls DisplayAll, which filters manufacturers,
 * rebuilds the tree and combo box, reselects a node and updates the buttons. The fields
 * m_defaultDeviceName, m_mfg and m_qualifiedMfgList are shared across these steps. A nesting
 * counter, m_suppresses, makes event handlers ignore the events that this code raises itself while
 * it changes controls. Closing saves the filter state and serializes the scanner data once.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace ScannerConfigUI
{
	/// <summary>
	/// Runs as the application's main window through Main, or as a dialog whose controls and texts
	/// change when RunFromAscent is set; all tree and filter state lives in the fields below.
	/// </summary>
	public class ConfigureScanner : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Pixel gaps used only by the RunFromAscent setter when it moves buttons next to the list
        /// or above CloseButton.
        /// </summary>
        private const int s_HorizontalControlGap = 8;
        private const int s_VerticalControlGap = 9;
		private System.Windows.Forms.TreeView    ScannerList;
		private System.Windows.Forms.ImageList ScannerIcons;
		private System.Windows.Forms.Button	 CheckForUpdates;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxVRSCertified;
		private System.Windows.Forms.ComboBox comboBoxMfgs;
		private System.Windows.Forms.CheckBox checkBoxConfigured;
		private System.Windows.Forms.Button	SetDefaultButton;
		private System.Windows.Forms.Button	ConfigureSourcesButton;
		private System.Windows.Forms.Button	RestoreDefaultsButton;
		private System.Windows.Forms.Button	RefreshListButton;
		private System.Windows.Forms.Label	   labelDefaultScannerName_title;
		private System.Windows.Forms.Label	   labelDefaultSourceName_title;
		private System.Windows.Forms.Button	MyHelpButton;
		private System.Windows.Forms.Button	CloseButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.Label defaultDeviceNameLabel;
		private System.Windows.Forms.Label defaultSourceNameLabel;
        private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ToolTip Scanner_Tooltip;
		/// <summary>
		/// Holds either m_strAll or one manufacturer name; DisplayScanners and MfgPassFilter read
		/// it, and it is saved and restored through the settings between runs.
		/// </summary>
		private string						m_mfg;         // the currently displayed make and models
		/// <summary>
		/// Last cursor position seen by UpdateListItemTooltip, so the tooltip text is rebuilt only
		/// after the mouse has actually moved.
		/// </summary>
		private Point						m_ScannerListPrevCursorPosition;
		private bool						m_bRunFromAscent = false;
		/// <summary>
		/// Capacity of the StringBuilders passed to the native getters; the calls pass 99 as the
		/// size, one below this capacity.
		/// </summary>
		private const int					c_nameMax=100;      // maximum length of a string from the ScannerConfig
		/// <summary>
		/// Init refilters, rebuilds the combo box, applies the default-device selection and
		/// refreshes the labels; FilterChange refilters and rebuilds the combo box; MfgChange only
		/// rebuilds the tree.
		/// </summary>
		private enum DisplayReason {Init, FilterChange, MfgChange}

		/// <summary>
		/// Subset of m_totalMfgList that passes the current filters, rebuilt by FilterMfgs;
		/// DisplayScanners may walk this list directly.
		/// </summary>
		private ArrayList					m_qualifiedMfgList = new ArrayList();
		/// <summary>
		/// Read only by ShowInitialSelection, where it picks between an error message and an offer
		/// to reset the default.
		/// </summary>
		private bool						m_bRefreshForced = false;
		private ScannerData					m_scannerData = null;
		private ArrayList					m_totalMfgList = null;
		private string						m_defaultDeviceName;
		/// <summary>
		/// Node of the current default device, set while the tree is built; ShowInitialSelection
		/// selects it when it is not null.
		/// </summary>
		private TreeNode					m_selectedNode = null;
		/// <summary>
		/// Localized texts; m_strAll is also the first combo item, and m_strOther is used to
		/// recognize the Other folder node.
		/// </summary>
		private string						m_strAll;
		private string						m_strScanners;
		private string						m_strOther;
		//
		// tree node tag types
		//
		private const int					c_ScannerMakerModelsType = 0;
		private const int					c_OtherType = 1;
		private const int					c_ScannerMakerType = 2;
		private const int					c_ScannerType = 3;
		private const int					c_FileImportType = 4;
		//
		// imagelist stuff
		//
		private const int					c_FolderImageInx = 0;
		private const int					c_FolderSelectedImageInx = 1;
		private const int					c_FileImportInx = 2;
		private const int					c_NotVRSCertifiedNoDriverInx = 3;
		private const int					c_VRSCertifiedInx = 4;
		private const int					c_VRSCertifiedDefaultInx = 5;
		private const int					c_VRSCertifiedNoDriverInx = 6;
		private const int					c_VRSCertifiedNoDriverDefaultInx = 7;
		private const int					c_NotVRSCertifiedInx = 8;
		private const int					c_NotVRSCertifiedDefaultInx = 9;
		private const int					c_NotVRSCertifiedDefaultNoDriverInx = 10;
		private const int					c_FileImportDefaultInx = 11;


		// values for the VRS driver type.

		public const int c_VRS_DRIVER_TYPE_UNKNOWN = -1 ;
		public const int c_VRS_DRIVER_TYPE_ISIS = 1;
		public const int c_VRS_DRIVER_TYPE_TWAIN = 2;
		public const int c_VRS_DRIVER_TYPE_KPM   = 3;
		public const int c_VRS_DRIVER_TYPE_ISIS_NO_AIPE = 4 ;
		public const int c_VRS_DRIVER_TYPE_TWAIN_HARDWARE   = 5;
		public const int c_VRS_DRIVER_TYPE_TOGGLE_PATCH_I600 = 6;
		public const int c_VRS_DRIVER_TYPE_FILE_IMPORT = 7;

		/// <summary>
		/// Suffixes appended after the device name in the tooltip.
		/// </summary>
		const string c_strISIS			= " : ISIS";
		const string c_strTWAIN			= " : TWAIN";
		const string c_strKFXSCSI		= " : HVRS KFXSCSI";
		const string c_strFileImport	= " : File Import";

		/// <summary>
		/// Suffix chosen by the most recent tooltip update; it is overwritten before each use.
		/// </summary>
		string		m_strScannerType = new String(' ', 20);
		/// <summary>
		/// Set after the first Serialize, so a Close_Click followed by Dialog_Closed serializes
		/// only once.
		/// </summary>
		bool		m_bDonePersistent = false;
		/// <summary>
		/// Nesting depth of SuppressEvents calls; above zero means a programmatic update is running
		/// and handlers skip their work.
		/// </summary>
		int			m_suppresses = 0;
		/// <summary>
		/// Help topic for the current mode, set by the constructor and the RunFromAscent setter and
		/// read by both help handlers.
		/// </summary>
		string	c_helpTopic;

		/// <summary>
		/// The callers below treat a return of 0 as success and any other value as an error code to
		/// show.
		/// </summary>
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_ConfigScanner(string scannerName, string driverName, int icDefault, int warnDriverNotInstalled, bool bSilent);

		/// <summary>
		/// Called instead of ScannerConfig_ConfigScanner when RunFromAscent is set, with the same
		/// arguments.
		/// </summary>
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_ConfigScanner_ForAscent(string scannerName, string driverName, int icDefault, int warnDriverNotInstalled, bool bSilent);
		
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_RestoreDefaults(string scannerName, string driverName);

		/// <summary>
		/// ShowInitialSelection clears m_defaultDeviceName only when this returns 0.
		/// </summary>
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_ResetDefaultScanner();
		
		/// <summary>
		/// Writes the default device name into the builder; callers pass 99 as its size.
		/// </summary>
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_GetDefaultScanner(StringBuilder defaultScannerName, int sz);

		/// <summary>
		/// ScannerPassFilter excludes a device when this returns 0, and DoButtons enables Restore
		/// Defaults only when it returns exactly 1.
		/// </summary>
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_DeviceHasSources(string deviceName);

		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_GetScannerDefaultSource(string scannerName, StringBuilder sourceName, int sz);

		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_ComponentInstallExists(string scannerName, StringBuilder compInstallName, int compInstallNameLen);



		/// <summary>
		/// The setter must run after construction, because it moves and relabels controls that
		/// InitializeComponent creates.
		/// </summary>
		public bool RunFromAscent
		{
			get
			{
				return m_bRunFromAscent;
			}
			set
			{
			//.....................................................
			//
			// This same ConfigureScanner dialog box is launched from Ascent as well as from the 
			// main application.   Ascent doesn't configure sources or restore defaults,
			// so those controls are hidden and the layout is rearranged.
			//
				m_bRunFromAscent = value;
				// Hides the source, restore, help and Configured controls, moves Refresh beside
				// the list and Set Default above Close, and swaps in the alternate texts, all
				// between SuspendLayout and ResumeLayout.
				if (value == true)
				{								  
					ScannerConfigHelp.RunFromAscent = true;
					helpProvider1.HelpNamespace = ScannerConfigHelp.getHelpFilePath();
					c_helpTopic = Properties.Resources.UI_Help_File_AddScanner_Dialog_HTM;
						this.SuspendLayout();
					ConfigureSourcesButton.Enabled    = false;
					ConfigureSourcesButton.Visible    = false;
					RestoreDefaultsButton.Enabled     = false;
					RestoreDefaultsButton.Visible     = false;
					MyHelpButton.Enabled              = false;
					MyHelpButton.Visible              = false;
					checkBoxConfigured.Enabled        = false;
					checkBoxConfigured.Visible        = false;
					labelDefaultSourceName_title.Enabled       = false;
					labelDefaultSourceName_title.Visible       = false;
					defaultSourceNameLabel.Enabled    = false;
					defaultSourceNameLabel.Visible    = false;
					MinimizeBox                       = false;
					RefreshListButton.Top    = ScannerList.Top;
					// Example: with ScannerList at Left 10 and Width 300, the button's Left
					// becomes 10 + 300 + 8 = 318.
					RefreshListButton.Left   = ScannerList.Left + ScannerList.Width + s_HorizontalControlGap;
					// Places Set Default one gap above CloseButton, at CloseButton.Top minus 9
					// minus the button's own height.
					SetDefaultButton.Top     = CloseButton.Top - s_VerticalControlGap - SetDefaultButton.Height;
					SetDefaultButton.Left    = CloseButton.Left; 
					Text                    = Properties.Resources.AscentUI_Title;
					lblDescription.Text     = Properties.Resources.AscentUI_ScannerListLabelDescription;
					SetDefaultButton.Text   = Properties.Resources.AscentUI_SetDefaultButtonText;
					CloseButton.Text        = Properties.Resources.AscentUI_CloseButtonText;
					// Removes the Other folder; DisplayTreeList also skips adding it while
					// m_bRunFromAscent is true, so it stays away after later rebuilds.
					ShowOtherNode(false);
						this.ResumeLayout(true);
				}
				else
				{													   
					ScannerConfigHelp.RunFromAscent = false;
					helpProvider1.HelpNamespace = ScannerConfigHelp.getHelpFilePath();
					c_helpTopic = Properties.Resources.UI_Help_File_SCU_Dialog1_HTM;
						this.SuspendLayout();
					ConfigureSourcesButton.Enabled    = true;
					ConfigureSourcesButton.Visible    = true;
					RestoreDefaultsButton.Enabled     = true;
					RestoreDefaultsButton.Visible     = true;
					MyHelpButton.Enabled              = true;
					MyHelpButton.Visible              = true;
					checkBoxConfigured.Enabled        = true;
					checkBoxConfigured.Visible        = true;
					labelDefaultSourceName_title.Enabled       = true;
					labelDefaultSourceName_title.Visible       = true;
					defaultSourceNameLabel.Enabled    = true;
					defaultSourceNameLabel.Visible    = true;
					MinimizeBox                       = true;
					SetDefaultButton.Top     = ScannerList.Top;
					SetDefaultButton.Left    = ScannerList.Left + ScannerList.Width + s_HorizontalControlGap; 
					RefreshListButton.Top    = RestoreDefaultsButton.Top + RestoreDefaultsButton.Height + s_VerticalControlGap;
					RefreshListButton.Left   = RestoreDefaultsButton.Left;
					// Reads the same resource keys that InitializeComponent applied, so switching
					// back restores the original texts.
					ResourceManager resources = new ResourceManager(typeof(ConfigureScanner));
					Text                      = resources.GetString("$this.Text");
					lblDescription.Text       = resources.GetString("lblDescription.Text");
					SetDefaultButton.Text     = resources.GetString("SetDefaultButton.Text");
					CloseButton.Text          = resources.GetString("CloseButton.Text");
					 
					// Adds the Other folder back only if ShowOtherNode cannot find it already in
					// the tree.
					ShowOtherNode(true);

				   	this.ResumeLayout(true);

				}
			}
		}

		public ConfigureScanner()
		{
			InitializeComponent();

			//
			// always show the wait form, no matter what.
			//
      WaitForm f = null;
			{
        try {
          f = new WaitForm();
          f.StartPosition = FormStartPosition.CenterScreen;
          f.Show();
          f.Refresh();

				// Raises the count to 1, so the CheckStateChanged and SelectedIndexChanged events
				// raised by the setup below see SuppressEvents return true and do not start their
				// own DisplayAll.
				SuppressEvents();
				m_strAll = Properties.Resources.UI_All;
				m_strScanners = Properties.Resources.UI_Scanners;
				m_strOther = Properties.Resources.UI_Other;;
				c_helpTopic = Properties.Resources.UI_Help_File_SCU_Dialog1_HTM;
				helpProvider1.HelpNamespace = ScannerConfigHelp.getHelpFilePath();
				//
				// get info stored from last time CheckBoxes are used in filters
				//
				InitCheckBoxes();
				//
				// go build (or rebuild)  data structures for tree list
				//
				InitScannerData();
				//
				// Fetch the manufacturer selection stored from last time.
				//
				ConfigureScannerUI_Settings settings = new ConfigureScannerUI_Settings();
				// An empty saved manufacturer falls back to m_strAll, so the tree shows every
				// qualified manufacturer.
				settings.Restored();
				if (! settings.Mfg.Equals(""))
				{
					m_mfg = settings.Mfg;
				}
				else
				{
					m_mfg = m_strAll;
				}
				DisplayAll(DisplayReason.Init);
        } catch (System.Exception e) {
          // Any exception during loading is shown in a message box, and construction continues
          // with whatever state was reached.
          MessageBox.Show(e.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        } finally {
          // Runs even after an exception, keeping the suppress count balanced and always closing
          // the wait form.
          UnSuppressEvents();
          if (f != null) {
            f.Hide();
            f.Dispose();
          }
        }
      }
		}

		/// <summary>
		/// Refreshes the two labels from m_defaultDeviceName; a null or empty name blanks both
		/// labels without calling the native code.
		/// </summary>
		void DoDefaultLabels ()
		{
			if ((m_defaultDeviceName == null) ||
				(m_defaultDeviceName.Equals("")))
			{
				defaultDeviceNameLabel.Text = "";
				defaultSourceNameLabel.Text = "";
				return ;
			}

			// Doubling each ampersand keeps the Label from treating it as a mnemonic marker; "A&B"
			// becomes "A&&B" and displays as "A&B".
			defaultDeviceNameLabel.Text = m_defaultDeviceName.Replace("&", "&&");
			StringBuilder sb = new StringBuilder(c_nameMax, c_nameMax);
			// The source label is filled only when the call returns 0 and wrote at least one
			// character; otherwise it is blanked.
			int hr = ScannerConfig_GetScannerDefaultSource (m_defaultDeviceName, sb, 99);
			if (hr == 0 && sb.Length > 0)
			{
				string s = sb.ToString(0, sb.Length);                            // remove trailing nul character
				defaultSourceNameLabel.Text = s.Replace("&", "&&");
			}
			else
			{
				defaultSourceNameLabel.Text = "";
			}
		}
		/// <summary>
		/// If the default device was found in the list, select it.
		/// If a default device name is set but the device no longer exists,
		/// offer to clear it from the system.
		/// </summary>
		void ShowInitialSelection ()
		{
			// m_selectedNode was set during the tree build when the default device passed the
			// filters.
			if (m_selectedNode != null)
			{
				ScannerList.SelectedNode = m_selectedNode;
				return;
			}
			// Relies on m_defaultDeviceName being non-null, which InitScannerData guarantees by
			// setting it on both of its branches.
			if (m_defaultDeviceName.Equals(""))
			{
				return;		
			}

			//
			// There is a default device specified, but it's not on the list.
			// In that case, we want to clear it from the system.  Unless
			// the refresh was forced.
			//

			if (m_scannerData.ScannerExists(m_defaultDeviceName))
			{
				// The device exists but was filtered out of the tree, so nothing is selected and
				// the default is left alone.
				return;
			}
			string sCaption = Properties.Resources.DialogTitle_Configuration_Error;

			// Reaching here means ScannerData does not know the default device; the forced-refresh
			// case only reports this, while the other case asks the user before resetting.
			if (m_bRefreshForced)					// complain if we could not find it
			{
				string inEx = String.Format(Properties.Resources.Error_CannotFindDefaultDevice, m_defaultDeviceName);
				MessageBox.Show(inEx, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else						                // warn if going to reset the default
			{
				string inEx = String.Format(Properties.Resources.Warning_System_Clear_Default_Scanner, m_defaultDeviceName);
				DialogResult retDlgCode = MessageBox.Show(inEx, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (retDlgCode == DialogResult.Yes)
				{
					int hr = ScannerConfig_ResetDefaultScanner ();
					// The cached name is cleared only on a successful reset, so a failed reset
					// leaves the labels showing the old default.
					if (hr == 0)
					{
						m_defaultDeviceName = "";
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds the second combo box, which is a list of all the currently
		/// qualified manufacturers.
		/// </summary>
		void BuildMfgComboList()
		{
			// m_strAll always sits at index 0, followed by the qualified manufacturers in list
			// order.
			comboBoxMfgs.Items.Clear();
			comboBoxMfgs.Items.Add(m_strAll);
			int c = m_qualifiedMfgList.Count;
			for (int i=0; i<c; i++)
			{ 
				ScannerData.Manufacturer mfg = (ScannerData.Manufacturer) m_qualifiedMfgList[i];
				comboBoxMfgs.Items.Add(mfg.Name);
			}
		}
		/// <summary>
		/// At startup, use last instance's saved settings to know the state
		/// of the two filtering checkboxes.
		/// </summary>
		void InitCheckBoxes ()
		{
			// Setting Checked raises CheckStateChanged; in the constructor that event is
			// suppressed.
			ConfigureScannerUI_Settings settings = new ConfigureScannerUI_Settings();
			settings.Restored();
			checkBoxVRSCertified.Checked = settings.CertifiedChecked;
			checkBoxConfigured.Checked   = settings.ConfiguredChecked;
		}
		void CheckCertifiedList ()
		{
			// Without a certified list, the certified filter is unchecked and disabled, so
			// ScannerPassFilter never excludes a device for being uncertified.
			if (! m_scannerData.CertifiedListExists())
			{	
				checkBoxVRSCertified.Checked = false;
				checkBoxVRSCertified.Enabled =false;
				return ;
			}
			else
			{
				checkBoxVRSCertified.Enabled = true;
			}

		}
		/// <summary>
		/// Disposes the designer container, which owns ScannerIcons and Scanner_Tooltip.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			
			}
			base.Dispose( disposing );
		
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureScanner));
			this.ScannerList = new System.Windows.Forms.TreeView();
			this.ScannerIcons = new System.Windows.Forms.ImageList(this.components);
			this.SetDefaultButton = new System.Windows.Forms.Button();
			this.ConfigureSourcesButton = new System.Windows.Forms.Button();
			this.RestoreDefaultsButton = new System.Windows.Forms.Button();
			this.CheckForUpdates = new System.Windows.Forms.Button();
			this.RefreshListButton = new System.Windows.Forms.Button();
			this.MyHelpButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.checkBoxVRSCertified = new System.Windows.Forms.CheckBox();
			this.comboBoxMfgs = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxConfigured = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelDefaultScannerName_title = new System.Windows.Forms.Label();
			this.labelDefaultSourceName_title = new System.Windows.Forms.Label();
			this.defaultDeviceNameLabel = new System.Windows.Forms.Label();
			this.defaultSourceNameLabel = new System.Windows.Forms.Label();
			this.Scanner_Tooltip = new System.Windows.Forms.ToolTip(this.components);
			this.StatusLabel = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// ScannerList
			// 
			resources.ApplyResources(this.ScannerList, "ScannerList");
			this.ScannerList.FullRowSelect = true;
			this.ScannerList.HideSelection = false;
			this.ScannerList.ImageList = this.ScannerIcons;
			this.ScannerList.ItemHeight = 16;
			this.ScannerList.Name = "ScannerList";
			this.helpProvider1.SetShowHelp(this.ScannerList, ((bool)(resources.GetObject("ScannerList.ShowHelp"))));
			this.ScannerList.DoubleClick += new System.EventHandler(this.List_DoubleClick);
			this.ScannerList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewItem_Selected);
			this.ScannerList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseMove);
			this.ScannerList.MouseHover += new System.EventHandler(this.TreeView_MouseHover);
			// 
			// ScannerIcons
			// 
			this.ScannerIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ScannerIcons.ImageStream")));
			this.ScannerIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ScannerIcons.Images.SetKeyName(0, "");
			this.ScannerIcons.Images.SetKeyName(1, "");
			this.ScannerIcons.Images.SetKeyName(2, "");
			this.ScannerIcons.Images.SetKeyName(3, "");
			this.ScannerIcons.Images.SetKeyName(4, "");
			this.ScannerIcons.Images.SetKeyName(5, "");
			this.ScannerIcons.Images.SetKeyName(6, "");
			this.ScannerIcons.Images.SetKeyName(7, "");
			this.ScannerIcons.Images.SetKeyName(8, "");
			this.ScannerIcons.Images.SetKeyName(9, "");
			this.ScannerIcons.Images.SetKeyName(10, "");
			this.ScannerIcons.Images.SetKeyName(11, "");
			// 
			// SetDefaultButton
			// 
			resources.ApplyResources(this.SetDefaultButton, "SetDefaultButton");
			this.SetDefaultButton.Name = "SetDefaultButton";
			this.helpProvider1.SetShowHelp(this.SetDefaultButton, ((bool)(resources.GetObject("SetDefaultButton.ShowHelp"))));
			this.SetDefaultButton.Click += new System.EventHandler(this.SetDefaultScanner_Click);
			// 
			// ConfigureSourcesButton
			// 
			resources.ApplyResources(this.ConfigureSourcesButton, "ConfigureSourcesButton");
			this.ConfigureSourcesButton.Name = "ConfigureSourcesButton";
			this.helpProvider1.SetShowHelp(this.ConfigureSourcesButton, ((bool)(resources.GetObject("ConfigureSourcesButton.ShowHelp"))));
			this.ConfigureSourcesButton.Click += new System.EventHandler(this.ConfigureSource_Click);
			// 
			// RestoreDefaultsButton
			// 
			resources.ApplyResources(this.RestoreDefaultsButton, "RestoreDefaultsButton");
			this.RestoreDefaultsButton.Name = "RestoreDefaultsButton";
			this.helpProvider1.SetShowHelp(this.RestoreDefaultsButton, ((bool)(resources.GetObject("RestoreDefaultsButton.ShowHelp"))));
			this.RestoreDefaultsButton.Click += new System.EventHandler(this.RestoreDefaults_Click);
			// 
			// CheckForUpdates
			// 
			resources.ApplyResources(this.CheckForUpdates, "CheckForUpdates");
			this.CheckForUpdates.Name = "CheckForUpdates";
			this.helpProvider1.SetShowHelp(this.CheckForUpdates, ((bool)(resources.GetObject("CheckForUpdates.ShowHelp"))));
			// 
			// RefreshListButton
			// 
			resources.ApplyResources(this.RefreshListButton, "RefreshListButton");
			this.RefreshListButton.Name = "RefreshListButton";
			this.helpProvider1.SetShowHelp(this.RefreshListButton, ((bool)(resources.GetObject("RefreshListButton.ShowHelp"))));
			this.RefreshListButton.Click += new System.EventHandler(this.RefreshList_Click);
			// 
			// MyHelpButton
			// 
			resources.ApplyResources(this.MyHelpButton, "MyHelpButton");
			this.MyHelpButton.Name = "MyHelpButton";
			this.helpProvider1.SetShowHelp(this.MyHelpButton, ((bool)(resources.GetObject("MyHelpButton.ShowHelp"))));
			this.MyHelpButton.Click += new System.EventHandler(this.Help_Click);
			// 
			// CloseButton
			// 
			resources.ApplyResources(this.CloseButton, "CloseButton");
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Name = "CloseButton";
			this.helpProvider1.SetShowHelp(this.CloseButton, ((bool)(resources.GetObject("CloseButton.ShowHelp"))));
			this.CloseButton.Click += new System.EventHandler(this.Close_Click);
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			this.helpProvider1.SetShowHelp(this.lblDescription, ((bool)(resources.GetObject("lblDescription.ShowHelp"))));
			// 
			// checkBoxVRSCertified
			// 
			resources.ApplyResources(this.checkBoxVRSCertified, "checkBoxVRSCertified");
			this.checkBoxVRSCertified.Checked = true;
			this.checkBoxVRSCertified.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxVRSCertified.Name = "checkBoxVRSCertified";
			this.helpProvider1.SetShowHelp(this.checkBoxVRSCertified, ((bool)(resources.GetObject("checkBoxVRSCertified.ShowHelp"))));
			this.checkBoxVRSCertified.CheckStateChanged += new System.EventHandler(this.VRSCertified_StateChanged);
			// 
			// comboBoxMfgs
			// 
			resources.ApplyResources(this.comboBoxMfgs, "comboBoxMfgs");
			this.comboBoxMfgs.Name = "comboBoxMfgs";
			this.helpProvider1.SetShowHelp(this.comboBoxMfgs, ((bool)(resources.GetObject("comboBoxMfgs.ShowHelp"))));
			this.comboBoxMfgs.SelectedIndexChanged += new System.EventHandler(this.comboBoxMfgs_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			// 
			// checkBoxConfigured
			// 
			resources.ApplyResources(this.checkBoxConfigured, "checkBoxConfigured");
			this.checkBoxConfigured.Name = "checkBoxConfigured";
			this.helpProvider1.SetShowHelp(this.checkBoxConfigured, ((bool)(resources.GetObject("checkBoxConfigured.ShowHelp"))));
			this.checkBoxConfigured.CheckStateChanged += new System.EventHandler(this.ConfiguredCheckBox_Changed);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.tableLayoutPanel1);
			this.groupBox1.Name = "groupBox1";
			this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
			this.groupBox1.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.checkBoxVRSCertified, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.checkBoxConfigured, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxMfgs, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelDefaultScannerName_title
			// 
			resources.ApplyResources(this.labelDefaultScannerName_title, "labelDefaultScannerName_title");
			this.labelDefaultScannerName_title.Name = "labelDefaultScannerName_title";
			this.helpProvider1.SetShowHelp(this.labelDefaultScannerName_title, ((bool)(resources.GetObject("labelDefaultScannerName_title.ShowHelp"))));
			// 
			// labelDefaultSourceName_title
			// 
			resources.ApplyResources(this.labelDefaultSourceName_title, "labelDefaultSourceName_title");
			this.labelDefaultSourceName_title.Name = "labelDefaultSourceName_title";
			this.helpProvider1.SetShowHelp(this.labelDefaultSourceName_title, ((bool)(resources.GetObject("labelDefaultSourceName_title.ShowHelp"))));
			// 
			// defaultDeviceNameLabel
			// 
			resources.ApplyResources(this.defaultDeviceNameLabel, "defaultDeviceNameLabel");
			this.defaultDeviceNameLabel.Name = "defaultDeviceNameLabel";
			this.helpProvider1.SetShowHelp(this.defaultDeviceNameLabel, ((bool)(resources.GetObject("defaultDeviceNameLabel.ShowHelp"))));
			// 
			// defaultSourceNameLabel
			// 
			resources.ApplyResources(this.defaultSourceNameLabel, "defaultSourceNameLabel");
			this.defaultSourceNameLabel.Name = "defaultSourceNameLabel";
			this.helpProvider1.SetShowHelp(this.defaultSourceNameLabel, ((bool)(resources.GetObject("defaultSourceNameLabel.ShowHelp"))));
			// 
			// StatusLabel
			// 
			resources.ApplyResources(this.StatusLabel, "StatusLabel");
			this.StatusLabel.Name = "StatusLabel";
			this.helpProvider1.SetShowHelp(this.StatusLabel, ((bool)(resources.GetObject("StatusLabel.ShowHelp"))));
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.labelDefaultScannerName_title, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelDefaultSourceName_title, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.defaultDeviceNameLabel, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.defaultSourceNameLabel, 2, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// ConfigureScanner
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.CloseButton;
			this.Controls.Add(this.tableLayoutPanel2);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.MyHelpButton);
			this.Controls.Add(this.RefreshListButton);
			this.Controls.Add(this.CheckForUpdates);
			this.Controls.Add(this.RestoreDefaultsButton);
			this.Controls.Add(this.ConfigureSourcesButton);
			this.Controls.Add(this.SetDefaultButton);
			this.Controls.Add(this.ScannerList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ConfigureScanner";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.Dialog_Load);
			this.Closed += new System.EventHandler(this.Dialog_Closed);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Dlg_HelpRequested);
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Windows Forms requires a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new ConfigureScanner());
		}

		/// <summary>
		/// Must run before DisplayAll: it fills m_totalMfgList, sets the certified checkbox state
		/// and caches the default device name used to pick icons.
		/// </summary>
		void InitScannerData ()
		{
			//
			// load the data from wherever in a manner more efficient than ScannerConfig.dll (can be really slow)
			//
			m_scannerData = new ScannerData();
			// BuildList must come before GetManufacturers so that the manufacturer list reflects
			// the loaded data.
			m_scannerData.BuildList();
			m_totalMfgList = m_scannerData.GetManufacturers();
			//
			// check to see if certified list exists, enable the checkbox or disable it respectively.
			//
			CheckCertifiedList();
			//
			// get the device name of the current system default scanner if there is one.
			//
			StringBuilder sb = new StringBuilder(c_nameMax, c_nameMax);
			// On any nonzero result the default name becomes empty, so no node is marked as the
			// default.
			int hr = ScannerConfig_GetDefaultScanner (sb, 99);
			if (hr == 0)
			{
				m_defaultDeviceName = sb.ToString(0, sb.Length);                            // remove trailing nul character
			}
			else
			{
				m_defaultDeviceName = "";
			}

		}
		/// <summary>
		/// Increments the event suppression count.
		/// </summary>
		/// <returns>true if events were already being suppressed.</returns>
		bool SuppressEvents()
		{
			// Example: the first call moves the count from 0 to 1 and returns false; a nested call
			// moves it from 1 to 2 and returns true.
			m_suppresses ++;
			return (m_suppresses > 1);
		}
		void UnSuppressEvents()
		{
			// Each SuppressEvents call, whatever it returned, must be matched by one call here, or
			// handlers stay muted.
			m_suppresses--;
		}

		/// <summary>
		/// Rebuilds the whole view for the given reason while suppressing events, so selection and
		/// combo changes made here do not re-enter the handlers.
		/// </summary>
		void DisplayAll (DisplayReason reason)
		{
			SuppressEvents();
			//
			// if there is a current selection in the view that is not the one we are adding
			// then we save it for later.
			//
			string oldPath = null;
			bool bExpanded = false;
			// On Init the previous selection is not kept, because the default device selection
			// replaces it.
			if ((reason != DisplayReason.Init) && (ScannerList.SelectedNode != null))
			{
				TreeNode prevNode = ScannerList.SelectedNode;
				oldPath = prevNode.FullPath;
				bExpanded = prevNode.IsExpanded;
			}
			if ((reason == DisplayReason.Init) ||
				(reason == DisplayReason.FilterChange))
			{
				FilterMfgs();
			}
			// Rebuilds all nodes, so any TreeNode reference held from before this call no longer
			// belongs to the tree.
			DisplayTreeList();

			//
			// do this only on Initial Display
			//
			if (reason == DisplayReason.Init)
			{
				ShowInitialSelection();
			}
           //
			// do this on Initial Display, or on deltas in the filterings by checkboxes 
			//
			if ((reason == DisplayReason.Init)||
				(reason == DisplayReason.FilterChange))
			{
				BuildMfgComboList();
				// Setting SelectedItem raises SelectedIndexChanged, but the handler's
				// SuppressEvents returns true here, so it does nothing.
				comboBoxMfgs.SelectedItem = m_mfg;
			}
			if (oldPath != null)
			{
				// Restores the prior selection by walking the node texts of its old full path in
				// the new tree.
				SetSelectionByPath(oldPath, bExpanded);
			}
			// Compares string values, so a manufacturer chosen from the combo box matches the
			// m_strAll text only when the strings are equal.
			if (m_mfg != m_strAll)
			{
				TreeNode mfgNode = FindNodeByName(m_mfg);
				if (mfgNode != null)
				{
					mfgNode.Expand();
					mfgNode.Parent.Expand();
					// The manufacturer node takes the selection only when nothing is selected or
					// the Scanners root is selected, so a restored model selection is kept.
					if (( ScannerList.SelectedNode == null) ||
						( ScannerList.SelectedNode.Text == m_strScanners))
						{
							ScannerList.SelectedNode = mfgNode;	
						}
				}
			}
			DoButtons();
			if (reason == DisplayReason.Init)
			{
				// Only Init refreshes the labels; the filter and manufacturer changes do not alter
				// the default device.
				DoDefaultLabels();
			}
			UnSuppressEvents();
		}
		/// <summary>
		/// Builds the Tree View List..
		/// </summary>
		void DisplayTreeList ()
		{
			// Batches all node changes into one repaint; DisplayScanners clears the tree, so the
			// Other folder has to be added again after it.
			ScannerList.BeginUpdate();
			DisplayScanners();
			if (! m_bRunFromAscent)
			{
				DisplayFileImport();
			}
			ScannerList.EndUpdate();
		}
		void DisplayFileImport ()
		{
			ScannerData.FileImport fi = new ScannerData.FileImport();

			bool bFileImportDefault = false;
			// Equals on fi.Name assumes that Name is not null.
			if (fi.Name.Equals(m_defaultDeviceName))
			{
				bFileImportDefault = true;
			}
			// Uses the default variant of the File Import icon when File Import is the current
			// default device.
			TreeNode[] subNodes = {new TreeNode("File Import", (bFileImportDefault ? c_FileImportDefaultInx : c_FileImportInx), (bFileImportDefault ? c_FileImportDefaultInx : c_FileImportInx))};
			DeviceListNodeTag subNodeTag = new DeviceListNodeTag(c_FileImportType, null, fi);
			subNodes[0].Tag = subNodeTag;
			if (bFileImportDefault)
			{
				m_selectedNode = subNodes[0];
			}
			// Folder node that holds the File Import child, tagged with c_OtherType so
			// ShowOtherNode can find it.
			TreeNode topNode = new TreeNode(m_strOther, c_FolderImageInx, c_FolderSelectedImageInx, subNodes); 
			DeviceListNodeTag topNodeTag = new DeviceListNodeTag(c_OtherType, null, null);
			topNode.Tag = topNodeTag;
			ScannerList.Nodes.Add (topNode);
		}
		void ShowOtherNode (bool bShow)
		{
			ScannerList.BeginUpdate();
			//
			// find existing "Other" try and remove it if you are not supposed to show it
			//
			TreeNode otherNode = null;
			for (int i=0; i<ScannerList.Nodes.Count; i++)
			{
				TreeNode node = ScannerList.Nodes[i];
				// The cast assumes every root node carries a DeviceListNodeTag, as all nodes built
				// in this class do.
				DeviceListNodeTag tag = (DeviceListNodeTag) node.Tag;
				if ((node.Text == m_strOther) ||
					(tag.typ == c_OtherType))
				{
					otherNode = node;
				}
			}
			// Adds the folder only when it is missing and removes it only when present, so
			// repeated calls do not duplicate it.
			if (bShow && (otherNode == null))
			{
				DisplayFileImport();
			}
			else if ((! bShow) && (otherNode != null))
			{
				ScannerList.Nodes.Remove(otherNode);
			}
			ScannerList.EndUpdate();
		}
		/// <summary>
		/// Edits the m_mfg_list removing mfgs that cannot pass the filters.
		/// </summary>
		void FilterMfgs ()
		{
			// Leaves the qualified list unchanged when the data was never loaded.
			if (m_totalMfgList == null)
			{
				return ;
			}
			//
			// this rebuilds the mfg list from the total list according to 
			// qualifications .
			//
			m_qualifiedMfgList.Clear();
			int c = m_totalMfgList.Count;
			for (int i=0; i<c; i++)
			{
				ScannerData.Manufacturer mfg = (ScannerData.Manufacturer) m_totalMfgList[i];
				if (MfgPassFilter(mfg))
				{
					m_qualifiedMfgList.Add(mfg);
				}
			}
		}	
		/// <summary>
		/// The chosen manufacturer always passes, so it stays in the combo box even when none of
		/// its scanners pass; any other manufacturer needs at least one passing scanner.
		/// </summary>
		bool MfgPassFilter (ScannerData.Manufacturer mfg)
		{
			//
			// If we are to show this maker in particular, then pass him through the filter.
			// 
			if (mfg.Name.Equals(m_mfg))
			{
				return true;
			}
			int c = mfg.ScannerList.Count;
			for (int i=0; i<c; i++)
			{
				if (ScannerPassFilter((ScannerData.ScannerInfo) mfg.ScannerList[i]))
				{
					return true;
				}
			}
			return false;
		}
		bool ScannerPassFilter (ScannerData.ScannerInfo si)
		{
			bool pass = true;

			// The two checks are combined with AND: a device must pass every checked filter.
			if (checkBoxVRSCertified.Checked)          // filter vrsCertified
			{
				if (! si.VRSCertified)
				{
					pass = false;
				}
			}
			if (checkBoxConfigured.Checked)
			{
				//
				// filter hasPrestinedSetupValues, but according only to sources 
				// that have been recorded in DeviceSettings.
				//
				int hr = ScannerConfig_DeviceHasSources(si.Name);
				if (hr == 0)
				{
					pass = false;
				}
			}
			return pass;
		}
		/// <summary>
		/// Chooses the icon to show in tree view to represent this device.
		/// Takes into account whether the device is certified, has a driver installed,
		/// and is the current system default device.
		/// </summary>
		int GetIconInx (ScannerData.ScannerInfo si)
		{
			// Three yes/no tests give eight icons; example: certified, no driver and default
			// returns c_VRSCertifiedNoDriverDefaultInx, which is 7.
			if (si.VRSCertified)
			{
				if (si.DriverInstalled)
				{
					if (si.Name.Equals(m_defaultDeviceName))
					{
						return c_VRSCertifiedDefaultInx;
					}
					else
					{
						return c_VRSCertifiedInx;
					}
				}
				else
				{
					if (si.Name.Equals(m_defaultDeviceName))
					{
						return c_VRSCertifiedNoDriverDefaultInx;
					}
					else
					{
						return c_VRSCertifiedNoDriverInx;
					}
				}
			}
			else												// non-certified
			{
				if (si.DriverInstalled)
				{
					if (si.Name.Equals(m_defaultDeviceName))
					{
						return c_NotVRSCertifiedDefaultInx;
					}
					else
					{
						return c_NotVRSCertifiedInx;
					}
				}
				else
				{
					if (si.Name.Equals(m_defaultDeviceName))
					{
						return c_NotVRSCertifiedDefaultNoDriverInx;
					}
					else
					{
						return c_NotVRSCertifiedNoDriverInx;
					}
				}
			}
		}
		void DisplayScanners()
		{
			// Clearing the tree also drops the Other folder, and m_selectedNode is reset so that
			// only the new nodes can be marked as the default.
			ScannerList.Nodes.Clear();
			m_selectedNode = null;
			//
			// create the top treeview node into which all the mfgs/models will be placed.
			//
			TreeNode scannerTreeNode = new TreeNode(m_strScanners, c_FolderImageInx, c_FolderSelectedImageInx);
			DeviceListNodeTag topNodeTag = new DeviceListNodeTag(c_ScannerMakerModelsType, null, null);
			scannerTreeNode.Tag = topNodeTag;
			ScannerList.Nodes.Add (scannerTreeNode);
			//
			// build a temp list of all the mfgs and models that pass the filter
			//
			ArrayList l = new ArrayList();
			string cs = m_mfg;
			int i =0;
			// With one manufacturer chosen, the list holds just that entry, or stays empty if it
			// is not among the qualified manufacturers.
			if (cs != null && !cs.Equals(m_strAll))
			{
				i=0;
				while (i<m_qualifiedMfgList.Count)
				{
					ScannerData.Manufacturer mfg = (ScannerData.Manufacturer) m_qualifiedMfgList[i];
					if (mfg.Name.Equals(cs))
					{
						l.Add(mfg);
						break;
					}
					i ++;
				}
			}
			else
			{
				// Aliases the qualified list instead of copying it; the loop below only reads it.
				l = m_qualifiedMfgList;
			}

			int count = l.Count;
			i = 0;
			while (i<count)
			{
				ScannerData.Manufacturer mfg = (ScannerData.Manufacturer)l[i];
				int msc = mfg.ScannerList.Count;
				int j = 0;
				int c = 0;
				// The first pass counts the passing devices so the child array can be sized
				// exactly; example: 5 models with 3 passing gives an array of 3.
				for (int k=0; k<msc; k++)
				{
					if (ScannerPassFilter((ScannerData.ScannerInfo) mfg.ScannerList[k]))
					{
						c++;
					}
				}
				TreeNode[] modelTreeList = null;
				// When no device passes, the array stays null, but the second pass then adds
				// nothing and never indexes it.
				if (c > 0)
				{
					modelTreeList = new TreeNode[c];
				}
				j = 0;
				for (int k=0; k<msc; k++)
				{
					ScannerData.ScannerInfo si = (ScannerData.ScannerInfo) mfg.ScannerList[k];
					if (ScannerPassFilter(si))
					{
						int iconInx = GetIconInx(si);
						modelTreeList[j] = new TreeNode(si.Name, iconInx, iconInx);
						DeviceListNodeTag modelTag = new DeviceListNodeTag(c_ScannerType, mfg, si);
						modelTreeList[j].Tag = modelTag;
                        // If several devices share the default name, the last one built wins as
                        // m_selectedNode.
                        if ((m_defaultDeviceName != null) && (si.Name.Equals(m_defaultDeviceName)))
						{
							m_selectedNode = modelTreeList[j];
						}
						j++;
					}
				}
				TreeNode newNode = null;
				if (j > 0)
				{
					// A manufacturer with no passing devices still gets an empty folder;
					// MfgPassFilter lets only the chosen manufacturer reach this point in that
					// state.
					newNode = new TreeNode(mfg.Name, c_FolderImageInx, c_FolderSelectedImageInx, modelTreeList);
				}
				else
				{
					newNode = new TreeNode(mfg.Name, c_FolderImageInx, c_FolderSelectedImageInx);
				}
				DeviceListNodeTag tag = new DeviceListNodeTag(c_ScannerMakerType, mfg, null);
				newNode.Tag = tag;
				// Nodes[0] is the Scanners root added at the top of this method.
				ScannerList.Nodes[0].Nodes.Add(newNode);
				i ++;
			}
		}

		/// <summary>
		/// Stores some settings amongst instances so you can re-start in same state as last instance left you.
		/// </summary>
		void DoPersist ()
		{
			// Does nothing before data is loaded or after the first successful call.
			if ((m_scannerData != null) && (! m_bDonePersistent))
			{
				m_scannerData.Serialize();
				m_bDonePersistent = true;
			}
		}
		void Close_Click(object sender, System.EventArgs e)
		{
			DoPersist();
			Close ();
		}
		void ConfigureSource_Click(object sender, System.EventArgs e)
		{
			ScannerData.ScannerInfo si = GetSelectedScannerInfo ();
			if (si == null)
			{
				return ;
			}
			// The child dialog may change sources, so the labels and the Restore Defaults state
			// are recomputed after it closes.
			ConfigureSources dlg = new ConfigureSources(si);
            dlg.ClientIsAscent = m_bRunFromAscent;
			dlg.ShowDialog();
			dlg.Dispose();
			DoDefaultLabels();
			DoButtons();
		}
		/// <summary>
		/// Returns null for folder nodes or when nothing is selected, so callers can treat null as
		/// a request to do nothing.
		/// </summary>
		ScannerData.ScannerInfo GetSelectedScannerInfo ()
		{
			TreeNode node = ScannerList.SelectedNode;
			if (node ==  null)
			{
				return null;
			}
			DeviceListNodeTag tag = (DeviceListNodeTag) node.Tag;
			if (! ((tag.typ == c_ScannerType)  ||
				  (tag.typ == c_FileImportType)))
			{
				return null;
			}
			return tag.scanner;
		}
		void RestoreDefaults_Click(object sender, System.EventArgs e)
		{
			ScannerData.ScannerInfo si = GetSelectedScannerInfo ();
			if (si == null)
			{
				return ;
			}
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// Restores the selected device's settings in the native configuration and returns 0 on
			// success.
			int hr = ScannerConfig_RestoreDefaults (si.Name, si.Driver);
			if (hr != 0)    // error
			{
				string sCaption = Properties.Resources.DialogTitle_Configuration_Error;
				string inEx = String.Format(Properties.Resources.Error_Restore_Defaults, hr.ToString());
				MessageBox.Show(inEx, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return ;
			}
			else
			{
				// Restoring may change or clear the system default, so the cached name, icons and
				// labels are refreshed.
				CheckForNewDefaultDevice();
			}
			DoButtons();
			Cursor.Current = oldCursor;
		}
		void RefreshList_Click(object sender, System.EventArgs e)
		{
			DoRefresh ();
		}
		/// <summary>
		/// Reloads the device data and redraws as if starting up, so the combo box is rebuilt and
		/// the default device is reselected.
		/// </summary>
		void DoRefresh ()
		{
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			SuppressEvents();
			StatusLabel.Text = Properties.Resources.Info_System_Busy_Loading;
			// Forces an immediate repaint, because the reload below blocks the UI thread.
			StatusLabel.Refresh();
			m_scannerData.DoRefresh();
			m_totalMfgList = m_scannerData.GetManufacturers();
			// m_defaultDeviceName is not re-read here; the tree uses the value cached before the
			// refresh.
			DisplayAll(DisplayReason.Init);
			StatusLabel.Text = Properties.Resources.Info_Blank;
			StatusLabel.Refresh();
			UnSuppressEvents();
			Cursor.Current = oldCursor;
		}
		void Help_Click(object sender, System.EventArgs e)
		{
			ScannerConfigHelp.ShowHelp (this, c_helpTopic);
		}

		void comboBoxMfgs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Acts only on a user change, when events are not already suppressed and the selected
			// text differs from m_mfg.
			if (! SuppressEvents())
			{
				if ((comboBoxMfgs.SelectedIndex >= 0) &&
					(m_mfg != (string) comboBoxMfgs.SelectedItem))
				{
					m_mfg = (string) comboBoxMfgs.SelectedItem;
					DisplayAll(DisplayReason.MfgChange);
				}
			}
			UnSuppressEvents();
		}
		/// <summary>
		/// Walks the path one segment at a time, selecting each node found; example:
		/// "Scanners\MfgA\ModelB" selects and expands Scanners and MfgA, then selects ModelB and
		/// expands it only if expand is true.
		/// </summary>
		void SetSelectionByPath (string path, bool expand)
		{
			if (path == null)
			{
				return ;
			}
			TreeNodeCollection coll = ScannerList.Nodes;
			while ((path.Length > 0) && (coll != null))
			{
				string name;
				int i = path.IndexOf(ScannerList.PathSeparator);
				if (i >= 0)
				{
					name = path.Substring(0, i);
					path = path.Substring(i+1);
				}
				else
				{
					name = path;
					path = "";
				}
				TreeNode node = FindNodeByName (coll, name);
				if (node == null)
				{
					// Stops at the first missing segment, leaving the deepest node found selected.
					break;
				}
				ScannerList.SelectedNode = node;

				// A found index means more segments follow, so each intermediate node is expanded
				// to reveal its child.
				if ((i >= 0) || (expand))
				{
					ScannerList.SelectedNode.Expand();
				}
				coll = node.Nodes;
			}
		}
		/// <summary>
		/// Depth-first search that checks each child before that child's subtree and returns the
		/// first match.
		/// </summary>
		TreeNode FindRecursive (TreeNode treeNode, string name)
		{
			foreach (TreeNode tn in treeNode.Nodes)
			{
				if(tn.Text.Equals(name))
				{
					return tn;
				} 
				TreeNode n =  FindRecursive(tn, name);
				if (n != null)
				{
					return n;
				}
			}
			return null;
		}
		/// <summary>
		/// Searches the whole tree, root nodes first, and returns the first node whose text equals
		/// the name, whether it is a folder or a device.
		/// </summary>
		TreeNode FindNodeByName (string name)
		{
			TreeNodeCollection tnc = ScannerList.Nodes;
			foreach (TreeNode treeNode in tnc)
			{
				if(treeNode.Text.Equals(name))
				{
					return treeNode;
				}
				TreeNode node = FindRecursive(treeNode, name);
				if (node != null)
				{
					return node;
				}
			}
			return null;
		}
		/// <summary>
		/// Checks direct children only, with no descent into the subtree.
		/// </summary>
		TreeNode FindNodeByName (TreeNodeCollection nodes, string name)
		{
			foreach (TreeNode treeNode in nodes)
			{
				if(treeNode.Text == name)
				{
					return treeNode;
				}
			}
			return null;
		}
		/// <summary>
		/// Flips a device node's icon between its default and non-default variant, keeping the
		/// certified and driver state; example: 4 becomes 5, and 5 becomes 4.
		/// </summary>
		void ToggleIcon (string deviceName)
		{
			TreeNode node = FindNodeByName (deviceName);
			if (node == null)
			{
				return ;
			}
			DeviceListNodeTag tag = (DeviceListNodeTag) node.Tag;
			if (! ((tag.typ == c_ScannerType) ||
							(tag.typ == c_FileImportType)))
			{
				return ;
			}
			// Confirms the node found by text really belongs to that device before changing its
			// icon.
			if (tag.scanner.Name.Equals(deviceName)) 
			{
				int inx = node.ImageIndex;
				int newInx = -1;
				switch (inx)
				{
					case c_NotVRSCertifiedNoDriverInx:
					{
						newInx = c_NotVRSCertifiedDefaultNoDriverInx;
						break;
					}
					case c_VRSCertifiedInx:
					{
						newInx = c_VRSCertifiedDefaultInx;
						break;
					}
					case c_VRSCertifiedDefaultInx:
					{
						newInx = c_VRSCertifiedInx;
						break;
					}
					case c_VRSCertifiedNoDriverInx:
					{
						newInx = c_VRSCertifiedNoDriverDefaultInx;
						break;
					}
					case c_VRSCertifiedNoDriverDefaultInx:
					{
						newInx = c_VRSCertifiedNoDriverInx;
						break;
					}
					case c_NotVRSCertifiedInx:
					{
						newInx = c_NotVRSCertifiedDefaultInx;
						break;
					}
					case c_NotVRSCertifiedDefaultInx:
					{
						newInx = c_NotVRSCertifiedInx;
						break;
					}
					case c_NotVRSCertifiedDefaultNoDriverInx:
					{
						newInx = c_NotVRSCertifiedNoDriverInx;
						break;
					}
					case c_FileImportInx:
					{
						newInx = c_FileImportDefaultInx;
						break;
					}
					case c_FileImportDefaultInx:
					{
						newInx = c_FileImportInx;
						break;
					}
				}
				// Both indices are set so that the node shows the same icon whether it is selected
				// or not.
				node.ImageIndex = newInx;
				node.SelectedImageIndex = newInx;
			}
		}

		/// <summary>
		/// Handler for the Set Default click event. 
		/// Configures the selected scanner as the system default device.
		/// </summary>
		void SetDefaultScanner_Click(object sender, System.EventArgs e)
		{
			ScannerData.ScannerInfo si = GetSelectedScannerInfo ();
			if (si == null)
			{
				return ;
			}
			// A missing driver only triggers a warning; configuration still proceeds.
			if (! si.DriverInstalled)
			{
				string inEx = Properties.Resources.Warning_ScannerDriver_NotInstalledYet;
				inEx = String.Format(inEx, si.Driver, si.Name);
				String sCaption = Properties.Resources.DialogTitle_ScannerDriver_NotFound;
				MessageBox.Show(inEx, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Passed as icDefault, warnDriverNotInstalled and bSilent in the native calls below.
			int init_config = 0;

			int warnIfDriverNotInstalled = 0;


			int hr = 0;
			if (m_bRunFromAscent)
			{
				hr = ScannerConfig_ConfigScanner_ForAscent (si.Name, si.Driver, init_config, warnIfDriverNotInstalled, false);
			}
			else
			{
				hr = ScannerConfig_ConfigScanner (si.Name, si.Driver, init_config, warnIfDriverNotInstalled, false);
			}

			// On failure the native error code is shown inside the message, and the method returns
			// without refreshing the icons.
			if (hr != 0)                                // error
			{
				String sCaption = Properties.Resources.DialogTitle_Configuration_Error;
				String inEx = String.Format(Properties.Resources.Error_Configure_Scanner, hr.ToString());
				MessageBox.Show(inEx, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return ;
	
			}
			DoButtons();

			// Re-reads the default from the native side, which updates the icons and labels to
			// match.
			CheckForNewDefaultDevice();
			Cursor.Current = oldCursor;
			//
			// if I am Ascent in command line mode, then close on set default
			//
			if (m_bRunFromAscent)
			{
				Close_Click(sender, e);
			}
		}
		/// <summary>
		/// Example: when the default moves from A to B, A's icon toggles from default to plain and
		/// B's from plain to default; if the name did not change, no icon is toggled.
		/// </summary>
		void CheckForNewDefaultDevice ()
		{
			string prevDefaultDeviceName = m_defaultDeviceName;
			StringBuilder sb = new StringBuilder(c_nameMax, c_nameMax);
			int hr = ScannerConfig_GetDefaultScanner (sb, 99);
			if (hr != 0)
			{
				m_defaultDeviceName = "";                                        // maybe it got cleared.
			}
			else
			{
				m_defaultDeviceName = sb.ToString(0, sb.Length);                 // remove trailing nul character
			}
			if (prevDefaultDeviceName != m_defaultDeviceName)
			{
				//
				// replace devices icon with one that indicated they are/aren't the system default device
				//
				if ((prevDefaultDeviceName != null) && (! prevDefaultDeviceName.Equals("")))
				{
					ToggleIcon(prevDefaultDeviceName);
				}
				if ((m_defaultDeviceName != null) && (! m_defaultDeviceName.Equals("")))
				{
					ToggleIcon(m_defaultDeviceName);
				}
			}
			// Runs even when the name did not change, so a changed default source is still shown.
			DoDefaultLabels();
		}
		void VRSCertified_StateChanged(object sender, System.EventArgs e)
		{
			FiltersChanged ();
		}
		void FiltersChanged ()
		{
			// Ignores check changes made while a rebuild is already running, such as those made by
			// CheckCertifiedList during startup.
			if (! SuppressEvents())
			{
				DisplayAll(DisplayReason.FilterChange);
			}
			UnSuppressEvents();
		}
		void Dialog_Closed(object sender, System.EventArgs e)
		{
			ConfigureScannerUI_Settings settings;
			// Saves the checkbox states and the combo text, which the next constructor restores
			// through InitCheckBoxes and settings.Mfg.
			settings = new ConfigureScannerUI_Settings (checkBoxVRSCertified.Checked, checkBoxConfigured.Checked, comboBoxMfgs.Text);
			settings.Saved();
			// Does nothing when Close_Click has already serialized the data.
			DoPersist();
		}


		void TreeView_MouseHover(object sender, System.EventArgs e)
		{
			//
			// It's the only way I know of to get an event for MouseIn or the Tree entering the tooltip window.
			//
			UpdateListItemTooltip();
		}
			/// <summary>
			/// Shows the device name, driver type suffix and driver only while the cursor is over a
			/// device node's own bounds; any other position clears the tooltip.
			/// </summary>
			void UpdateListItemTooltip(){
			TreeNode node = ScannerList.GetNodeAt( ScannerList.PointToClient(Cursor.Position ));
			if (node != null)
			{
				DeviceListNodeTag tag = (DeviceListNodeTag)node.Tag;
				if ((tag.typ == c_ScannerType) ||
					(tag.typ == c_FileImportType))
				{
					// GetNodeAt can return a row's node even when the cursor is outside that
					// node's bounds, so the bounds are tested again here.
					if (node.Bounds.Contains(ScannerList.PointToClient(Cursor.Position)))
					{
						// Skips resetting the tooltip when the cursor has not moved, since
						// SetToolTip is called on every hover and move.
						if (m_ScannerListPrevCursorPosition != Cursor.Position)
						{
							switch (tag.scanner.VrsSupportType)
							{
								case c_VRS_DRIVER_TYPE_ISIS:
								case c_VRS_DRIVER_TYPE_ISIS_NO_AIPE:
								case c_VRS_DRIVER_TYPE_TOGGLE_PATCH_I600 :
								{
									m_strScannerType = c_strISIS;
									break;
								}
								case c_VRS_DRIVER_TYPE_TWAIN:
								case c_VRS_DRIVER_TYPE_TWAIN_HARDWARE:
								{
									m_strScannerType = c_strTWAIN;
									break;
								}
								case c_VRS_DRIVER_TYPE_KPM:
								{
									m_strScannerType = c_strKFXSCSI;
									break;
								}
								case c_VRS_DRIVER_TYPE_FILE_IMPORT:
								{
									m_strScannerType = c_strFileImport;
									break;
								}
								default:
								{
									m_strScannerType = "";
									break;
								}
							}
							// Example: device "S1" of ISIS type with driver "d" gives the text "S1
							// : ISIS d".
							string driverName = " " + tag.scanner.Driver.ToString();
							Scanner_Tooltip.SetToolTip(ScannerList, tag.scanner.Name + m_strScannerType + driverName);
						}
					}
					else
					{		 
						Scanner_Tooltip.SetToolTip(ScannerList, "");						
					}
				}
				else
				{
					Scanner_Tooltip.SetToolTip(ScannerList, "");
				}
		 	}
			else
			{		 
				Scanner_Tooltip.SetToolTip(ScannerList, "");
			}
			// Recorded on every call, including those that cleared the tooltip.
			m_ScannerListPrevCursorPosition = Cursor.Position;
			}
		void TreeViewItem_Selected(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Selection changes made by DisplayAll are skipped here, because DisplayAll calls
			// DoButtons itself at the end.
			if (! SuppressEvents())
			{
				DoButtons();
			}
			UnSuppressEvents();
		}
		/// <summary>
		/// Set Default and Configure Sources need a scanner or File Import node; Restore Defaults
		/// needs a scanner node whose native source check returns exactly 1; with no selection all
		/// three are disabled.
		/// </summary>
		void DoButtons()
		{
			TreeNode node = ScannerList.SelectedNode;
			if (node == null)
			{
				SetDefaultButton.Enabled          = false;
				ConfigureSourcesButton.Enabled    = false;
				RestoreDefaultsButton.Enabled     = false;
				return ;
			}
			DeviceListNodeTag tag = (DeviceListNodeTag) node.Tag;
			//
			// SetDefaultButton is enabled only for scanner and file import items.
			//
			if ((tag.typ == c_ScannerType) || (tag.typ == c_FileImportType))
			{
				SetDefaultButton.Enabled = true;
			}
			else
			{
				SetDefaultButton.Enabled = false;
			}
			//
			// ConfigureSourcesButton should always be enabled for any supported scanner.
			//
			if ((tag.typ == c_ScannerType) || (tag.typ == c_FileImportType))
			{
				ConfigureSourcesButton.Enabled = true;
			}
			else
			{
				ConfigureSourcesButton.Enabled = false;
			}
			//
			// RestoreDefaultsButton can only be enabled for scanners that have configured sources.
			//
			if (tag.typ == c_ScannerType)
			{
				// Makes one native call on every selection change that lands on a scanner node.
				int hr = ScannerConfig_DeviceHasSources(tag.scanner.Name);
				if (hr == 1)
				{
					RestoreDefaultsButton.Enabled = true;
				}
				else
				{
					RestoreDefaultsButton.Enabled = false;				}
			}
			else
			{
				RestoreDefaultsButton.Enabled = false;
			}
		}

		void TreeView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			UpdateListItemTooltip();
		}

		void ConfiguredCheckBox_Changed(object sender, System.EventArgs e)
		{
			FiltersChanged();
		}

		void Dialog_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Marking the event handled stops it from being passed on to the parent controls.
		/// </summary>
		private void Dlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ScannerConfigHelp.ShowHelp (this, c_helpTopic);
			hlpevent.Handled = true;
		}
		private void List_DoubleClick(object sender, System.EventArgs e)	
		{
			// Reuses the Configure Sources handler, which ignores double-clicks on folder nodes
			// because GetSelectedScannerInfo returns null for them.
			ConfigureSource_Click(sender, e);
		}	
	}
}
