/*
 * Shows a modal dialog that either creates a new scanning source for the parent's current scanner
 * or edits an existing source's image-formatting settings, through functions exported by the
 * native ScannerConfig.dll. The constructor picks the mode from whether the given source name is
 * empty. In create mode it fills the source-type list from the scanner's support type. In edit
 * mode it reads the stored properties into the controls and locks the name and type. On OK, create
 * mode validates the name and JPEG value before calling the create and property setters, while
 * edit mode validates only the JPEG value and writes every property back. The parent
 * ConfigureSources supplies the scanner info and converts source types between ints and display
 * strings, and after closing it can read back the creation flag, name and type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ScannerConfigUI
{
	/// <summary>
	/// Dialog form whose mode is fixed at construction and whose results are applied to the native
	/// configuration directly, before the form closes.
	/// </summary>
	public class SourceProperties : System.Windows.Forms.Form
	{
		//---------------------------------------------------------------
		//  DLL imports 
		//---------------------------------------------------------------
		[System.Runtime.InteropServices.DllImport("ScannerConfig.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_CreateSource(string scannerName, string sourceName, string driverName, int sourceType, int certified);

		/// <summary>
		/// Writes the four formatting settings for one source of one scanner; returns 0 on success,
		/// and callers show any other value in an error message.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("ScannerConfig.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_SetSourceProperties(string scannerName, string sourceName, int enableWidthAlignment, int alignmentOption, int jpegCompression, int nTIFF_JPEG_Style);

		/// <summary>
		/// Reads the source type and the same four formatting settings back through out parameters;
		/// the alignment option comes back 1-based, matching what the setters write.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("ScannerConfig.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_GetSourceProperties(string scannerName, string sourceName, out int sourceType, out int enableWidthAlignment, out int alignmentOption, out int jpegCompression, out int nTIFF_JPEG_Style);
		
		/// <summary>
		/// The TWAIN enable flag is keyed by driver name rather than by source, so every source on
		/// the same driver shares this setting.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("ScannerConfig.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_SetSourceProperty_TwainSourceEnable(string driverName, int twainUIenabled);

		/// <summary>
		/// Reads the driver-level TWAIN enable flag; callers treat only the value 1 as enabled.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("ScannerConfig.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_GetSourceProperty_TwainSourceEnable(string driverName, out int twainUIenabled);

		/// <summary>
		/// Checks whether a source name is already used, filling the caller's buffer with the
		/// owning device name up to the given length; a return of 1 means the name is taken.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("ScannerConfig.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_SourceExists(string sourceName, System.Text.StringBuilder deviceName, int deviceNameLen);

		//---------------------------------------------------------------
		//  end of DLL imports 
		//---------------------------------------------------------------

		
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.GroupBox ImageFormatting;
		private System.Windows.Forms.Label lblCompressionQuality;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button Help;
		private System.Windows.Forms.TextBox SourceNameText;
		private System.Windows.Forms.NumericUpDown JPEGCompressionQualityNum;
		private System.Windows.Forms.ComboBox WidthAlignmentTypeCombo;
		private System.Windows.Forms.CheckBox EnableWidthAlignmentCheckbox;
		private System.Windows.Forms.CheckBox ShowTWAIN_UICheckBox;
		private System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// Set only by the constructor and never changed afterwards, so both the constructor and
		/// OK_Clicked can use it to tell create mode from edit mode.
		/// </summary>
		private string m_sourceNameGiven;  // source name -- "" if creating a new source
		private System.Windows.Forms.RadioButton rbTIFFJPEGStyle_GaltarixClassic;
		private System.Windows.Forms.Label lblTIFFJPEGStyle;
		private System.Windows.Forms.RadioButton rbTIFFJPEGStyle_TIFF6;
		private System.Windows.Forms.RadioButton rbTIFFJPEGStyle_TTN2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.ComboBox SourceTypesCombo;
		/// <summary>
		/// Owning dialog, used for scanner info and for converting source types between int codes
		/// and display strings.
		/// </summary>
		private ConfigureSources m_parent;
		/// <summary>
		/// Stays false unless DoSourceCreation gets a 0 from the native create call.
		/// </summary>
		private bool m_bNewSourceCreated;
		/// <summary>
		/// Used both as the StringBuilder capacity and as the maximum capacity, and passed to the
		/// native call as the buffer length.
		/// </summary>
		private const int c_nameMax = 100;          // max of MaxStoredString, ScannerName, SourceName, and DeviceName
		/// <summary>
		/// Enforced in ValidSourceName by offering to cut longer names down to this length.
		/// </summary>
		private const int c_sourceNameMax = 78;     // "max source name" is 78
		/// <summary>
		/// Inclusive bounds checked by ValidJPEGValue.
		/// </summary>
		private const int c_jpegMin = 0;
		private const int c_jpegMax = 100;

		/// <summary>
		/// Instance field set in the constructor from a resource string and passed to the help
		/// viewer by both help handlers.
		/// </summary>
		private string c_helpTopic;

		/// <summary>
		/// Each scanner support type maps to a fixed, ordered list of source types, and the first
		/// entry in each list becomes the preselected choice. A support type with no matching case
		/// leaves the combo empty.
		/// </summary>
		private void AddAllApplicableSourceTypes()
		{
			// Adds the "to be created" source type to the sources in the drop-down box of source types.
			ScannerData.ScannerInfo si= m_parent.GetScannerInfo();

			string st;
			// The cases compare against the int value of the DisplayableSupportTypes enum, because
			// VrsSupportType holds a plain int.
			switch(si.VrsSupportType)
			{
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis_vrs_aipe);	
					// Trimming makes the added item and the Text assignment below identical, so
					// the drop-down list can select the item by its text.
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					// Setting Text on a DropDownList combo selects the matching item; this is done
					// for the first item of each case.
					this.SourceTypesCombo.Text = st;
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis_vrs);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis_aipe);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					break;
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_MICR:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_twain_vrs_aipe);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					this.SourceTypesCombo.Text = st;
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_twain_vrs);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					st= m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_twain_aipe);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_twain);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					break;	
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_AUTOFEED:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_kfxscsi_aipe);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					this.SourceTypesCombo.Text = st;
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_kfxscsi);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					break;
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI_MICR:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_twain_vrs_aipe);		
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					this.SourceTypesCombo.Text = st;
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_twain_vrs);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					break;
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI_AUTOFEED:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis_aipe);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					this.SourceTypesCombo.Text = st;
					break;
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI_MICR_AUTOFEED:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis_vrs);		
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					this.SourceTypesCombo.Text = st;
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_isis);		
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					break;
				case (int)ScannerData.DisplayableSupportTypes.SUPPORT_TWAIN_BI_GRAY:
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_file_import_aipe);	
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					this.SourceTypesCombo.Text = st;
					st = m_parent.SourceTypeInt2String(ScannerData.ScannerInfo.c_source_file_import);		
					st=st.Trim();
					this.SourceTypesCombo.Items.Add(st);
					break;
			}
		}

		/// <summary>
		/// Read by the parent after the dialog closes to learn whether a source was actually
		/// created.
		/// </summary>
		public bool NewSourceCreated()
		{
			return m_bNewSourceCreated;
		}
		public string GetSourceName()
		{
			return this.SourceNameText.Text;
		}
		/// <summary>
		/// Returns the display string, not the int code; DoSourceCreation converts it back with
		/// SourceTypeString2int.
		/// </summary>
		public string GetSourceType()
		{
			return this.SourceTypesCombo.Text;
		}
		//--------------------------------------------------------------------------
		// Display a source's properties
		//  The scanner Name is contained in ScannerInfo
		//  The source Name is stored in this object and it was copied from the parent.
		//--------------------------------------------------------------------------
		private void DisplaySourceProperties()
		{
			int sourceType;
			int enableWidthAlignment;
			int alignmentOption;
			int jpegCompression;
			int nTIFF_JPEG_Style;
			ScannerData.ScannerInfo tempScannerInfo = m_parent.GetScannerInfo();
			int retcode;
			retcode = ScannerConfig_GetSourceProperties(tempScannerInfo.Name, m_sourceNameGiven, out sourceType, out enableWidthAlignment, out alignmentOption, out jpegCompression, out nTIFF_JPEG_Style);
			// A nonzero code is reported, but the method still goes on to fill the controls from
			// the out values.
			if (retcode != 0)
			{
				string sMsg = String.Format(ScannerConfigUI.Properties.Resources.Error_Retrieve_Source_Properties, retcode.ToString());
				MessageBox.Show(sMsg,ScannerConfigUI.Properties.Resources.DialogTitle_Delete_Source,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			string st;
			st = m_parent.SourceTypeInt2String(sourceType);	
			st=st.Trim();
			// In edit mode the type combo holds only this one entry and is disabled by the
			// constructor, so the type can't be changed.
			this.SourceTypesCombo.Items.Add(st);
			this.SourceTypesCombo.Text = st;
			// Only the stored value 1 checks the box; any other value leaves it unchecked.
			EnableWidthAlignmentCheckbox.Checked = enableWidthAlignment == 1? true:false;
			// The stored option is 1-based and the combo index is 0-based, so a stored 2 selects
			// index 1; DoSourceProperties adds the 1 back when saving.
			WidthAlignmentTypeCombo.SelectedIndex = alignmentOption-1;
			// New Combo Box TIFF/JPEG format style.
			SetTiffJpegStyleToUI(nTIFF_JPEG_Style);
			// A quality outside the control's configured range would make the NumericUpDown throw
			// here.
			JPEGCompressionQualityNum.Value = jpegCompression;
			// The TWAIN flag is only read for the two MICR support types, which are the same types
			// for which the constructor leaves the checkbox visible.
			if((m_parent.GetScannerInfo().VrsSupportType == (int)ScannerData.DisplayableSupportTypes.SUPPORT_MICR) ||
				(m_parent.GetScannerInfo().VrsSupportType == (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI_MICR))
			{
				int twainSourceEnable;
				retcode = ScannerConfig_GetSourceProperty_TwainSourceEnable(tempScannerInfo.Driver, out twainSourceEnable);
				// If the read fails, the checkbox keeps its designer default.
				if(retcode == 0){
					ShowTWAIN_UICheckBox.Checked = twainSourceEnable == 1? true:false;
				}
			}
		}

		/// <summary>
		/// Builds the controls first, because every following step reads or sets them. An empty
		/// sourceName selects create mode; any other value is treated as the name of an existing
		/// source to edit.
		/// </summary>
		public SourceProperties(ConfigureSources cs, string sourceName )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
			m_parent = cs;
			this.m_sourceNameGiven = sourceName;
			this.c_helpTopic = ScannerConfigUI.Properties.Resources.UI_Help_File_SCU_Dialog3_HTM;
			this.helpProvider1.HelpNamespace = ScannerConfigHelp.getHelpFilePath();

			//---------------------------------------------------
			//  Fill in initial values for controls
			//---------------------------------------------------

			WidthAlignmentTypeCombo.SelectedIndex = 0;

			// An empty name means create mode: the title shows the scanner name and the type list
			// is filled from the scanner's support type.
			if (sourceName.Equals(""))
			{
				this.Text = String.Format(ScannerConfigUI.Properties.Resources.UI_CreateSourceFor, m_parent.GetScannerInfo().Name);

				this.AddAllApplicableSourceTypes();
			}
			else // We are modifying existing source
			{
				// In edit mode the title shows the source name, and the stored properties are
				// loaded before the name box is filled and locked.
				this.Text = String.Format(ScannerConfigUI.Properties.Resources.UI_SourcePropertiesFor, sourceName);

				this.DisplaySourceProperties();
				this.SourceNameText.Text = sourceName;
				// Name and type are locked because the edit path neither validates nor renames,
				// and it writes properties only under the original name.
				this.SourceNameText.Enabled = false;
				this.SourceTypesCombo.Enabled = false;
			}

			// Hide the Twain source enabled if we don't have a Galtarix MICR Twain supporting driver.
			if((m_parent.GetScannerInfo().VrsSupportType != (int)ScannerData.DisplayableSupportTypes.SUPPORT_MICR) &&
               (m_parent.GetScannerInfo().VrsSupportType != (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI_MICR))
			{
				// DoSourceProperties uses this Visible flag to decide whether to write the TWAIN
				// setting, so hiding the box here also keeps it from being saved.
				ShowTWAIN_UICheckBox.Visible=false;
			}


		}

		/// <summary>
		/// Disposes the designer components container when disposing is true, then lets the base
		/// form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls from the form's resources. The JPEG quality default of 82 and the
		/// preselected default-style radio button are the values DoSourceCreation compares against
		/// to decide whether properties need writing. Cancel carries DialogResult.Cancel and is the
		/// form's CancelButton, and OK is the AcceptButton.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceProperties));
			this.lblName = new System.Windows.Forms.Label();
			this.SourceNameText = new System.Windows.Forms.TextBox();
			this.lblType = new System.Windows.Forms.Label();
			this.ImageFormatting = new System.Windows.Forms.GroupBox();
			this.rbTIFFJPEGStyle_TTN2 = new System.Windows.Forms.RadioButton();
			this.rbTIFFJPEGStyle_TIFF6 = new System.Windows.Forms.RadioButton();
			this.lblTIFFJPEGStyle = new System.Windows.Forms.Label();
			this.rbTIFFJPEGStyle_GaltarixClassic = new System.Windows.Forms.RadioButton();
			this.JPEGCompressionQualityNum = new System.Windows.Forms.NumericUpDown();
			this.lblCompressionQuality = new System.Windows.Forms.Label();
			this.WidthAlignmentTypeCombo = new System.Windows.Forms.ComboBox();
			this.EnableWidthAlignmentCheckbox = new System.Windows.Forms.CheckBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.Help = new System.Windows.Forms.Button();
			this.ShowTWAIN_UICheckBox = new System.Windows.Forms.CheckBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.SourceTypesCombo = new System.Windows.Forms.ComboBox();
			this.ImageFormatting.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.JPEGCompressionQualityNum)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblName.Name = "lblName";
			this.helpProvider1.SetShowHelp(this.lblName, ((bool)(resources.GetObject("lblName.ShowHelp"))));
			// 
			// SourceNameText
			// 
			resources.ApplyResources(this.SourceNameText, "SourceNameText");
			this.SourceNameText.Name = "SourceNameText";
			this.helpProvider1.SetShowHelp(this.SourceNameText, ((bool)(resources.GetObject("SourceNameText.ShowHelp"))));
			// 
			// lblType
			// 
			resources.ApplyResources(this.lblType, "lblType");
			this.lblType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblType.Name = "lblType";
			this.helpProvider1.SetShowHelp(this.lblType, ((bool)(resources.GetObject("lblType.ShowHelp"))));
			// 
			// ImageFormatting
			// 
			resources.ApplyResources(this.ImageFormatting, "ImageFormatting");
			this.ImageFormatting.Controls.Add(this.rbTIFFJPEGStyle_TTN2);
			this.ImageFormatting.Controls.Add(this.rbTIFFJPEGStyle_TIFF6);
			this.ImageFormatting.Controls.Add(this.lblTIFFJPEGStyle);
			this.ImageFormatting.Controls.Add(this.rbTIFFJPEGStyle_GaltarixClassic);
			this.ImageFormatting.Controls.Add(this.JPEGCompressionQualityNum);
			this.ImageFormatting.Controls.Add(this.lblCompressionQuality);
			this.ImageFormatting.Controls.Add(this.WidthAlignmentTypeCombo);
			this.ImageFormatting.Controls.Add(this.EnableWidthAlignmentCheckbox);
			this.ImageFormatting.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ImageFormatting.Name = "ImageFormatting";
			this.helpProvider1.SetShowHelp(this.ImageFormatting, ((bool)(resources.GetObject("ImageFormatting.ShowHelp"))));
			this.ImageFormatting.TabStop = false;
			// 
			// rbTIFFJPEGStyle_TTN2
			// 
			resources.ApplyResources(this.rbTIFFJPEGStyle_TTN2, "rbTIFFJPEGStyle_TTN2");
			this.rbTIFFJPEGStyle_TTN2.Name = "rbTIFFJPEGStyle_TTN2";
			this.helpProvider1.SetShowHelp(this.rbTIFFJPEGStyle_TTN2, ((bool)(resources.GetObject("rbTIFFJPEGStyle_TTN2.ShowHelp"))));
			// 
			// rbTIFFJPEGStyle_TIFF6
			// 
			resources.ApplyResources(this.rbTIFFJPEGStyle_TIFF6, "rbTIFFJPEGStyle_TIFF6");
			this.rbTIFFJPEGStyle_TIFF6.Name = "rbTIFFJPEGStyle_TIFF6";
			this.helpProvider1.SetShowHelp(this.rbTIFFJPEGStyle_TIFF6, ((bool)(resources.GetObject("rbTIFFJPEGStyle_TIFF6.ShowHelp"))));
			// 
			// lblTIFFJPEGStyle
			// 
			this.lblTIFFJPEGStyle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.lblTIFFJPEGStyle, "lblTIFFJPEGStyle");
			this.lblTIFFJPEGStyle.Name = "lblTIFFJPEGStyle";
			this.helpProvider1.SetShowHelp(this.lblTIFFJPEGStyle, ((bool)(resources.GetObject("lblTIFFJPEGStyle.ShowHelp"))));
			// 
			// rbTIFFJPEGStyle_GaltarixClassic
			// 
			resources.ApplyResources(this.rbTIFFJPEGStyle_GaltarixClassic, "rbTIFFJPEGStyle_GaltarixClassic");
			this.rbTIFFJPEGStyle_GaltarixClassic.Checked = true;
			this.rbTIFFJPEGStyle_GaltarixClassic.Name = "rbTIFFJPEGStyle_GaltarixClassic";
			this.helpProvider1.SetShowHelp(this.rbTIFFJPEGStyle_GaltarixClassic, ((bool)(resources.GetObject("rbTIFFJPEGStyle_GaltarixClassic.ShowHelp"))));
			this.rbTIFFJPEGStyle_GaltarixClassic.TabStop = true;
			// 
			// JPEGCompressionQualityNum
			// 
			resources.ApplyResources(this.JPEGCompressionQualityNum, "JPEGCompressionQualityNum");
			this.JPEGCompressionQualityNum.Name = "JPEGCompressionQualityNum";
			this.helpProvider1.SetShowHelp(this.JPEGCompressionQualityNum, ((bool)(resources.GetObject("JPEGCompressionQualityNum.ShowHelp"))));
			this.JPEGCompressionQualityNum.Value = new decimal(new int[] {
            82,
            0,
            0,
            0});
			// 
			// lblCompressionQuality
			// 
			this.lblCompressionQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.lblCompressionQuality, "lblCompressionQuality");
			this.lblCompressionQuality.Name = "lblCompressionQuality";
			this.helpProvider1.SetShowHelp(this.lblCompressionQuality, ((bool)(resources.GetObject("lblCompressionQuality.ShowHelp"))));
			// 
			// WidthAlignmentTypeCombo
			// 
			resources.ApplyResources(this.WidthAlignmentTypeCombo, "WidthAlignmentTypeCombo");
			this.WidthAlignmentTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.WidthAlignmentTypeCombo.Items.AddRange(new object[] {
            resources.GetString("WidthAlignmentTypeCombo.Items"),
            resources.GetString("WidthAlignmentTypeCombo.Items1")});
			this.WidthAlignmentTypeCombo.Name = "WidthAlignmentTypeCombo";
			this.helpProvider1.SetShowHelp(this.WidthAlignmentTypeCombo, ((bool)(resources.GetObject("WidthAlignmentTypeCombo.ShowHelp"))));
			// 
			// EnableWidthAlignmentCheckbox
			// 
			resources.ApplyResources(this.EnableWidthAlignmentCheckbox, "EnableWidthAlignmentCheckbox");
			this.EnableWidthAlignmentCheckbox.Name = "EnableWidthAlignmentCheckbox";
			this.helpProvider1.SetShowHelp(this.EnableWidthAlignmentCheckbox, ((bool)(resources.GetObject("EnableWidthAlignmentCheckbox.ShowHelp"))));
			this.EnableWidthAlignmentCheckbox.CheckedChanged += new System.EventHandler(this.EnableWidthAlignment_CheckedChanged);
			// 
			// OK
			// 
			resources.ApplyResources(this.OK, "OK");
			this.OK.Name = "OK";
			this.helpProvider1.SetShowHelp(this.OK, ((bool)(resources.GetObject("OK.ShowHelp"))));
			this.OK.Click += new System.EventHandler(this.OK_Clicked);
			// 
			// Cancel
			// 
			resources.ApplyResources(this.Cancel, "Cancel");
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Name = "Cancel";
			this.helpProvider1.SetShowHelp(this.Cancel, ((bool)(resources.GetObject("Cancel.ShowHelp"))));
			this.Cancel.Click += new System.EventHandler(this.Cancel_Clicked);
			// 
			// Help
			// 
			resources.ApplyResources(this.Help, "Help");
			this.Help.Name = "Help";
			this.helpProvider1.SetShowHelp(this.Help, ((bool)(resources.GetObject("Help.ShowHelp"))));
			this.Help.Click += new System.EventHandler(this.Help_Clicked);
			// 
			// ShowTWAIN_UICheckBox
			// 
			resources.ApplyResources(this.ShowTWAIN_UICheckBox, "ShowTWAIN_UICheckBox");
			this.ShowTWAIN_UICheckBox.Name = "ShowTWAIN_UICheckBox";
			this.helpProvider1.SetShowHelp(this.ShowTWAIN_UICheckBox, ((bool)(resources.GetObject("ShowTWAIN_UICheckBox.ShowHelp"))));
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.lblType, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblName, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.SourceNameText, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.SourceTypesCombo, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// SourceTypesCombo
			// 
			resources.ApplyResources(this.SourceTypesCombo, "SourceTypesCombo");
			this.SourceTypesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SourceTypesCombo.Name = "SourceTypesCombo";
			// 
			// SourceProperties
			// 
			this.AcceptButton = this.OK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.Cancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.ShowTWAIN_UICheckBox);
			this.Controls.Add(this.Help);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.ImageFormatting);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SourceProperties";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Dlg_HelpRequested);
			this.ImageFormatting.ResumeLayout(false);
			this.ImageFormatting.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.JPEGCompressionQualityNum)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		//-------------------------------------------
		// validate the name
		// true == valid name
		// false ==invalid name
		//-------------------------------------------
		private bool ValidSourceName()
		{
			// Runs the checks in order: blank, reserved name, surrounding spaces, forbidden
			// characters, length, then an existing name. A rule failure or a declined prompt
			// returns false with the dialog left open.
			string sourcename = SourceNameText.Text;

			// Check for blank names
			string safesourcename = sourcename.Trim();
			// A name made only of whitespace trims to empty and is rejected.
			if (safesourcename.Equals(""))
			{
				string msg = ScannerConfigUI.Properties.Resources.Error_Blank_Source_Name;
				string cap = ScannerConfigUI.Properties.Resources.DialogTitle_Invalid_Source_Name;
				MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// VRS QC Later is a reserved name.
			if (safesourcename.Equals("VRS QC Later"))
			{
				// The reserved name is compared after trimming, so adding spaces around it does
				// not get past this check.
				string msg = ScannerConfigUI.Properties.Resources.Error_Cannot_Use_QCLater_Source_Name;
				string cap = ScannerConfigUI.Properties.Resources.DialogTitle_Invalid_Source_Name;
				MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Disallow leading and trailing spaces in source names.
			if (!safesourcename.Equals(sourcename))
			{
				// The user may accept removal of leading and trailing spaces or cancel; accepting
				// only changes the local copy, and the text box is updated at the end.
				string msg = ScannerConfigUI.Properties.Resources.Warning_Blanks_To_Remove;
				string cap = ScannerConfigUI.Properties.Resources.DialogTitle_No_Blanks_In_Source_Name;
				DialogResult erv = MessageBox.Show(msg, cap, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if(erv== DialogResult.Cancel)
				{
					return false;	// User doesn't want blank removal, get out now.
				}
				sourcename = safesourcename;
			}

			// Check for chars that are invalid in registry keys.
			if(sourcename.IndexOf('[') != -1 || sourcename.IndexOf(']') != -1
				|| sourcename.IndexOf('|') != -1 || sourcename.IndexOf('=') != -1
				|| sourcename.IndexOf(';') != -1)
			{ 
				// The brackets, pipe, equals sign and semicolon are refused outright, with no
				// offer to remove them.
				MessageBox.Show(ScannerConfigUI.Properties.Resources.Error_Invalid_Chars_In_Source_Name, ScannerConfigUI.Properties.Resources.DialogTitle_Invalid_Source_Name,
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// If the name is longer than 78, we need to truncate it.
			if (sourcename.Length > c_sourceNameMax)
			{
				// For example, a 90-character name can be accepted as its first 78 characters or
				// the user can cancel.
				string msg = ScannerConfigUI.Properties.Resources.Warning_Source_Name_Over_78;
				string cap = ScannerConfigUI.Properties.Resources.DialogTitle_Source_Name_Too_Long;
				DialogResult erv = MessageBox.Show(msg, cap, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (erv == DialogResult.Cancel)
				{
					return false;
				}
				// The text box is updated right away, so the shortened name stays visible even if
				// the duplicate check below then fails.
				SourceNameText.Text = sourcename.Substring(0, c_sourceNameMax);
				sourcename = sourcename.Substring(0, c_sourceNameMax);
			}


			// Make sure source does not already exist
			System.Text.StringBuilder deviceName = new System.Text.StringBuilder(c_nameMax, c_nameMax);
			// Only a return of 1 blocks the name; every other return value lets validation go on.
			int retcode = ScannerConfig_SourceExists(sourcename, deviceName, c_nameMax);
			if (retcode == 1) // source in use by scanner
			{
				string msg;
				// When the native call names the owning device it goes into the message; otherwise
				// a generic duplicate message is shown.
				if (deviceName.Length > 0)
				{
					msg = String.Format(ScannerConfigUI.Properties.Resources.Error_Source_Exists, deviceName.ToString(0, deviceName.Length), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					msg = ScannerConfigUI.Properties.Resources.Error_Source_Exists2;
				}
				MessageBox.Show(msg, ScannerConfigUI.Properties.Resources.DialogTitle_Duplicate_Source_Name,
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			
			// Put the sanitized (truncated) name into the display box.
			SourceNameText.Text = sourcename;
			// By this point the text box holds the trimmed and shortened name, which
			// DoSourceCreation then reads through GetSourceName.
			return true;
		}
		//-----------------------------------------------------
		//  Check JPEG value
		//-----------------------------------------------------
		private bool ValidJPEGValue()
		{
			// Parses the control's displayed text rather than its Value, so the check covers
			// exactly what the user typed.
			int val = int.Parse(JPEGCompressionQualityNum.Text);
			// Both ends are inclusive: 0 and 100 pass, while -1 or 101 are reported and rejected.
			if(val < c_jpegMin || val > c_jpegMax)
			{
				string msg = String.Format(ScannerConfigUI.Properties.Resources.Error_JPEG_Value, val.ToString());
				string cap = ScannerConfigUI.Properties.Resources.DialogTitle_Invalid_JPEG;
				MessageBox.Show(msg, cap,
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		//-----------------------------------------------------
		//  Sets which radio button is selected based on the sent nTIFF_JPEG_Style
		//  val
		//    1 (default) == Match the new "Galtarix Classic" TIFF/JPEG format
		//    0 == TIFF6 standard.
		//    2 == TTN2 format.
		//-----------------------------------------------------
		private void SetTiffJpegStyleToUI(int nTIFF_JPEG_Style)
		{
			// Any value other than 0 or 2, for example 5, falls through to the default style 1.
			if(nTIFF_JPEG_Style == 0)
			{
				this.rbTIFFJPEGStyle_TIFF6.Checked = true;
				return;
			}
			if(nTIFF_JPEG_Style == 2)
			{
				this.rbTIFFJPEGStyle_TTN2.Checked = true;
				return;
			}
			// Default case.
			this.rbTIFFJPEGStyle_GaltarixClassic.Checked = true;
			return;
		}
		//-----------------------------------------------------
		//  Gets which radio button is selected and returns the TIFF/JPEG style
		//  This function returns the integer value of the TIFF/JPEG format style
		//  based on the selection of the radio buttons.  This is a mutually exclusive
		//  set of radio buttons.
		//
		//  The return code is the controller value for TIFF/JPEG style
		//    1 (default) == Match the new "Galtarix Classic" TIFF/JPEG format
		//    0 == TIFF6 standard.
		//    2 == TTN2 format.
		//-----------------------------------------------------
		private int GetTiffJpegStyleFromUI()
		{
			// If no radio button is checked the starting value 1 is returned, so the result is
			// always 0, 1 or 2.
			int nTIFF_JPEG_Style = 1;  // Default value.
			if(this.rbTIFFJPEGStyle_GaltarixClassic.Checked == true)
			{
				nTIFF_JPEG_Style=1;
			}
			else
			{
				if(this.rbTIFFJPEGStyle_TTN2.Checked == true)
				{
					nTIFF_JPEG_Style=2;
				}
				else
				{
					if(this.rbTIFFJPEGStyle_TIFF6.Checked == true)
					{
						nTIFF_JPEG_Style=0;
					}
				}
			}
			return nTIFF_JPEG_Style;
		}
		//-----------------------------------------------------
		//  Create Source
		//-----------------------------------------------------
		private void DoSourceCreation()
		{
			// Called only after name and JPEG validation succeeded in OK_Clicked.
			ScannerData.ScannerInfo si= m_parent.GetScannerInfo();
			string sourcename = GetSourceName();
			// Turns the selected display string back into the native int type code.
			int sourcetype = m_parent.SourceTypeString2int(GetSourceType());
			int retcode = ScannerConfig_CreateSource(si.Name,
												sourcename,
												si.Driver,
												sourcetype,
												si.VRSCertified == true? 1:0);
			// After a successful create, properties are written only if some field differs from
			// the dialog defaults (box unchecked, index 0, style 1, quality 82); otherwise no
			// property call is made.
			if (retcode == 0)
			{
				// Only write properties if fields apply.
				if(EnableWidthAlignmentCheckbox.Checked == true || WidthAlignmentTypeCombo.SelectedIndex != 0 || 
					GetTiffJpegStyleFromUI() != 1 || int.Parse(JPEGCompressionQualityNum.Text) != 82)
				{
					retcode = ScannerConfig_SetSourceProperties(si.Name, 
						sourcename,
						EnableWidthAlignmentCheckbox.Checked == true? 1:0,
						WidthAlignmentTypeCombo.SelectedIndex+1, 
						int.Parse(JPEGCompressionQualityNum.Text), GetTiffJpegStyleFromUI());
				}
				if((m_parent.GetScannerInfo().VrsSupportType == (int)ScannerData.DisplayableSupportTypes.SUPPORT_MICR) ||
					(m_parent.GetScannerInfo().VrsSupportType == (int)ScannerData.DisplayableSupportTypes.SUPPORT_BI_MICR))
				{
					// The TWAIN flag is written only when checked, so an unchecked box writes
					// nothing for a new source.
					if(ShowTWAIN_UICheckBox.Checked == true)
					{
						ScannerConfig_SetSourceProperty_TwainSourceEnable(si.Driver, ShowTWAIN_UICheckBox.Checked == true? 1:0);
					}
				}

				// The result and the flag are set before Close so the parent sees both once
				// ShowDialog returns.
				this.DialogResult = DialogResult.OK;
				m_bNewSourceCreated = true;
				this.Close();
			}
			else
			{
				// On a failed create, the code is reported and the dialog stays open so the user
				// can change the input and try again.
				string msg = String.Format(ScannerConfigUI.Properties.Resources.Error_Create_Source, retcode.ToString());
				MessageBox.Show(msg, ScannerConfigUI.Properties.Resources.DialogTitle_Configuration_Error,
					MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		//-----------------------------------------------------
		//  Modify Source Properties
		//-----------------------------------------------------
		private void DoSourceProperties()
		{
			// Unlike creation, every property is written on each save, whether or not it changed.
			ScannerData.ScannerInfo si= m_parent.GetScannerInfo();
			string sourcename = GetSourceName();
			int retcode = ScannerConfig_SetSourceProperties(si.Name, 
				sourcename,
				EnableWidthAlignmentCheckbox.Checked == true? 1:0,
				WidthAlignmentTypeCombo.SelectedIndex+1, 
				int.Parse(JPEGCompressionQualityNum.Text),
				GetTiffJpegStyleFromUI());
			
			// Stays 0 when the TWAIN box is hidden, so only the property write can trigger the
			// error below.
			int retcode2 = 0;
			if(ShowTWAIN_UICheckBox.Visible == true)
			{
				retcode2 = ScannerConfig_SetSourceProperty_TwainSourceEnable(si.Driver, ShowTWAIN_UICheckBox.Checked == true? 1:0);
 
			}
			if(retcode != 0 || retcode2 != 0)
			{
				// Reports the property-write code if it is nonzero, and otherwise the TWAIN-write
				// code.
				string msg = String.Format(ScannerConfigUI.Properties.Resources.Error_Save_Source_Properties, retcode != 0? retcode.ToString():retcode2.ToString());
				MessageBox.Show(msg,ScannerConfigUI.Properties.Resources.DialogTitle_Configuration_Error,
					MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			// The dialog closes with OK even after a reported save error.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		// click in OK
		private void OK_Clicked(object sender, System.EventArgs e)
		{
			// In create mode, name validation runs before the JPEG check, so a bad name is
			// reported first. Edit mode skips name validation because the name box is disabled.
			if (m_sourceNameGiven.Equals(""))  // creating a new source
			{
				if (!ValidSourceName())
					return;
				if (!ValidJPEGValue())
					return;
				DoSourceCreation();
			}
			else // modifying an existing source
			{
				if (!ValidJPEGValue())
					return;
				DoSourceProperties();
			}
		}
		
		// click in Cancel
		private void Cancel_Clicked(object sender, System.EventArgs e)
		{
			// Cancel also closes through its DialogResult.Cancel, and nothing is written in this
			// path.
			Close();
		}

		// click in Help
		private void Help_Clicked(object sender, System.EventArgs e)
		{
			// Opens the same help topic as the F1 and title-bar help handler.
			ScannerConfigHelp.ShowHelp(this, c_helpTopic);
		}
		// Change of the check box for enable width alignment.
		private void EnableWidthAlignment_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bEnabled=false;
			if(EnableWidthAlignmentCheckbox.Checked == true)
			{
				bEnabled=true;
			}

			// The alignment type combo is enabled only while alignment is enabled.
			WidthAlignmentTypeCombo.Enabled=bEnabled;
		}

		//------------------------------------------------------------------
		// "Help" key press or "?" in upper right corner.
		//------------------------------------------------------------------
		private void Dlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ScannerConfigHelp.ShowHelp(this, c_helpTopic);
			// Marks the request handled so the form does not process the help request any further.
			hlpevent.Handled=true;
		}
	}
}
