/*
 * Dialog for one scanner's sources: it lists them, creates standard ones, adds, deletes, edits and
 * picks the default, calling exported functions of ScannerConfig.dll and mirroring each successful
 * result in a sorted tree view. The constructor builds the form, fills the list through InitList,
 * then builds the source-type dictionary, whose labels feed the hover tooltips and map the type
 * chosen in the new-source dialog back to its integer code. Each node's tag carries the source
 * name and type code. The default source shows image index 1 and is remembered in m_defaultSource,
 * which the delete, set-default and new handlers keep in step with the library. DoButtons enables
 * the per-source buttons from the current selection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace ScannerConfigUI
{
	/// <summary>
	/// Summary description for ConfigureSources.
	/// </summary>
	public class ConfigureSources : System.Windows.Forms.Form
	{
		/// <summary>
		/// Flat, sorted tree: Sorted is set in InitializeComponent, so nodes are ordered by text
		/// whatever order the library returns them in, and each node's Tag is a SourceListNodeTag.
		/// </summary>
		private System.Windows.Forms.TreeView SourceList;
		private System.Windows.Forms.ToolTip Source_Tooltip;
		private System.Windows.Forms.Label lblSources;
		private System.Windows.Forms.ImageList SourceListImages;
		private System.Windows.Forms.Button SetDeviceDefaultSourceButton;
		private System.Windows.Forms.Button NewButton;
		private System.Windows.Forms.Button DeleteButton;
		private System.Windows.Forms.Button PropertiesButton;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.Button CreateStandardSourcesButton;
		private System.Windows.Forms.Button myHelpButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private HelpProvider helpProvider1;

		/// <summary>
		/// The scanner whose Name keys every library call in this dialog; set once in the
		/// constructor.
		/// </summary>
		private ScannerData.ScannerInfo m_ScannerInfo;

		/// <summary>
		/// Cursor position at the last tooltip update, compared to skip resetting the tip when the
		/// mouse has not moved.
		/// </summary>
		private Point m_SourceListPrevCursorPosition;

		/// <summary>
		/// Name of the source drawn with the default icon. It is null until a default is read or
		/// set, and again after the default is deleted.
		/// </summary>
		private string			m_defaultSource;
		private bool			m_ClientIsAscent;

		/// <summary>
		/// Image indexes into SourceListImages. ToggleSourceIcon flips a node between these two
		/// values.
		/// </summary>
		const int c_nonDefaultInx = 0;
		const int c_defaultInx = 1;
		/// <summary>
		/// Per-name capacity. Times c_sourcesMax it gives the 100 * 100 = 10000-character buffer
		/// for the name list.
		/// </summary>
		const int c_nameMax = 100;
		const int c_sourcesMax = 100;
  
		public ScannerData.ScannerInfo GetScannerInfo()
		{
			return m_ScannerInfo;
		}

		public bool ClientIsAscent
		{
			get{ return m_ClientIsAscent; }
			set{ m_ClientIsAscent = value; }
		}

		private SourceTypeDictionary m_sourceTypeDictionary;
		/// <summary>
		/// Keys are the integer type codes as decimal strings and values are display labels. Labels
		/// must stay distinct because SourceTypeString2int returns the first value match, and
		/// adding a duplicate key throws from the underlying Hashtable.
		/// </summary>
		private void initSourceTypeDictionary()
		{
			m_sourceTypeDictionary = new SourceTypeDictionary();
			
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_isis_vrs_aipe.ToString(), "Software VRS -- ISIS scanning with Image Processing (AIPE)");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_isis_vrs.ToString(), "Software VRS -- ISIS scanning");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_isis_aipe.ToString(), "ISIS scanning with Image Processing (AIPE)");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_isis.ToString(), "ISIS scanning");

			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_twain_vrs_aipe.ToString(), "Software VRS -- TWAIN scanning with Image Processing (AIPE)");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_twain_vrs.ToString(), "Software VRS -- TWAIN scanning");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_twain_aipe.ToString(), "TWAIN scanning with Image Processing (AIPE)");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_twain.ToString(), "TWAIN scanning");
			
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_kfxscsi_aipe.ToString(), "Hardware VRS -- SCSI scanning with Image processing (AIPE)");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_kfxscsi.ToString(), "Hardware  VRS -- SCSI scanning");

			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_file_import_aipe.ToString(), "Galtarix Software -- Import from disk with image processing");
			m_sourceTypeDictionary.Add( ScannerData.ScannerInfo.c_source_file_import.ToString(), "Galtarix Software -- Import from disk without image processing");
		}

		/// <summary>
		/// Returns "" only before the dictionary is built. A code with no entry yields null, since
		/// the Hashtable indexer returns null for a missing key.
		/// </summary>
		public string SourceTypeInt2String(int sourceType)
		{
			if(m_sourceTypeDictionary == null)
			{
				return "";
			}
			return m_sourceTypeDictionary[sourceType.ToString()];
		}

		/// <summary>
		/// Reverse lookup by a linear scan of the values with an exact, case-sensitive comparison.
		/// It returns -1 when no label matches.
		/// </summary>
		public int SourceTypeString2int(string sourceType)
		{
			foreach(DictionaryEntry de in m_sourceTypeDictionary)
			{
				string val = (string)de.Value;
				if( val.Equals(sourceType) )
				{
					String key = (string)de.Key;
					return int.Parse(key);
				}
			}

			return -1;  //Error
		}

		/// <summary>
		/// Rebuilds the tree from the library, reselecting the previously selected name if it still
		/// exists and otherwise the default source.
		/// </summary>
		private void InitList()
		{
			string[] sourceNames = null;
			string[] sourceTypes = null;

			//Cache the selected node.
			string selectedNode = null;
			// Cached by text before Clear, since clearing the nodes drops the selected node.
			if(SourceList.SelectedNode != null)
			    selectedNode = SourceList.SelectedNode.Text;


			SourceList.Nodes.Clear();

			// Capacity and maximum capacity are equal and match the size passed to the call: 10000
			// characters for names and 10 * 100 = 1000 for types.
			StringBuilder sbSourceNames = new  StringBuilder(c_nameMax * c_sourcesMax, c_nameMax * c_sourcesMax);
			StringBuilder sbSourceTypes = new StringBuilder(10 * c_sourcesMax, 10 * c_sourcesMax);
			int hr = ScannerConfig_GetScannerSources(m_ScannerInfo.Name, sbSourceNames, c_nameMax * c_sourcesMax, sbSourceTypes, 10 * c_sourcesMax);
			// After the warning the code falls through and lists whatever names and types came
			// back.
			if (hr == -181) { //EAT_TWAIN_BUFFER_TOO_SMALL
				string warningMsg = string.Format(Properties.Resources.Warning_Too_Many_Sources_To_Display, m_ScannerInfo.Name);
				MessageBox.Show(warningMsg,
					Properties.Resources.DialogTitle_Configuration_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else if (hr != 0) {
				string errorMsg = string.Format(Properties.Resources.Error_Failed_Get_Source_Info, hr.ToString());
				MessageBox.Show(errorMsg,
					Properties.Resources.DialogTitle_Configuration_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// With no names the tree stays empty and DoButtons disables the per-source buttons.
			if(sbSourceNames.Length <= 0)
			{
				DoButtons();
				return;  //There are no sources defined
			}

			StringBuilder defaultSource = new StringBuilder(c_nameMax, c_nameMax);
			// m_defaultSource changes only on a 0 result; otherwise it keeps its earlier value.
			if(0 == ScannerConfig_GetScannerDefaultSource(m_ScannerInfo.Name, defaultSource, c_nameMax))
			{
				m_defaultSource = defaultSource.ToString(0, defaultSource.Length);
			}

			//Now split the names into a string array.
			sourceNames = sbSourceNames.ToString(0, sbSourceNames.Length).Split(new char[] { ';' });
			// Names and types pair by position: type i belongs to name i and must parse as an int,
			// or int.Parse throws. Every returned pair is listed, also when the buffers were too
			// small for all of them.
			sourceTypes = sbSourceTypes.ToString(0, sbSourceTypes.Length).Split(new char[] { ';' });

			TreeNode nodeToSelect = null;

			//Now add the name to the  list
			if(sourceNames.Length > 0)
			{
				for(int i = 0; i < sourceNames.Length; i++)
				{
					// The same index is used for both the normal and the selected image, so the
					// default mark survives selection.
					int defNdx = c_nonDefaultInx;
					if(m_defaultSource != null)
					{
						if(sourceNames[i].Equals(m_defaultSource))
						{
							defNdx = c_defaultInx;
						}
					}
				
					TreeNode node = new TreeNode(sourceNames[i], defNdx, defNdx);
					int sourceType = int.Parse(sourceTypes[i]);
					
					SourceListNodeTag tag = new SourceListNodeTag(sourceNames[i], sourceType);
					node.Tag = tag;
					
					SourceList.Nodes.Add(node);

					// A later match of either kind replaces an earlier one in library order. With
					// names "B;A", previous selection B and default A, node A ends up selected.
					if(selectedNode != null && selectedNode.Equals(sourceNames[i]))
					{
						nodeToSelect = node;
					}
					else if(defNdx == c_defaultInx)
					{
						nodeToSelect = node;
					}
				}  //End of for each source
			}

			// Setting SelectedNode raises AfterSelect, which also calls DoButtons. The explicit
			// call below covers the case where nothing gets selected.
			if(nodeToSelect != null)
			    SourceList.SelectedNode = nodeToSelect;

			//Update the buttons
			DoButtons();
			return;
		}// End of InitList

        /// <summary>
        /// InitializeComponent must run before InitList, which uses SourceList and the buttons.
        /// InitList does not read the type dictionary, so building it afterwards is enough for the
        /// tooltip and New handlers.
        /// </summary>
        public ConfigureSources(ScannerData.ScannerInfo scannerInfo)
		{
			m_ScannerInfo = scannerInfo;

			InitializeComponent();

			// Topic shown by both the Help button and the F1 handler.
			c_helpTopic = Properties.Resources.UI_Help_File_SCU_Dialog2_HTM;
			helpProvider1.HelpNamespace = ScannerConfigHelp.getHelpFilePath();

			this.Text = string.Format(Properties.Resources.DialogTitle_ConfigureSourcesFor,m_ScannerInfo.Name);

			InitList();

			initSourceTypeDictionary();
		}

		/// <summary>
		/// Clean up any resources being used.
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

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureSources));
            this.lblSources = new System.Windows.Forms.Label();
            this.SourceListImages = new System.Windows.Forms.ImageList(this.components);
            this.SetDeviceDefaultSourceButton = new System.Windows.Forms.Button();
            this.NewButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.PropertiesButton = new System.Windows.Forms.Button();
            this.myHelpButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.CreateStandardSourcesButton = new System.Windows.Forms.Button();
            this.SourceList = new System.Windows.Forms.TreeView();
            this.Source_Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();

            resources.ApplyResources(this.lblSources, "lblSources");
            this.lblSources.Name = "lblSources";
            helpProvider1.SetShowHelp(this.lblSources, ((bool)(resources.GetObject("lblSources.ShowHelp"))));

            this.SourceListImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SourceListImages.ImageStream")));
            this.SourceListImages.TransparentColor = System.Drawing.Color.Transparent;
            this.SourceListImages.Images.SetKeyName(0, "");
            this.SourceListImages.Images.SetKeyName(1, "");

            resources.ApplyResources(this.SetDeviceDefaultSourceButton, "SetDeviceDefaultSourceButton");
            this.SetDeviceDefaultSourceButton.Name = "SetDeviceDefaultSourceButton";
            helpProvider1.SetShowHelp(this.SetDeviceDefaultSourceButton, ((bool)(resources.GetObject("SetDeviceDefaultSourceButton.ShowHelp"))));
            this.SetDeviceDefaultSourceButton.Click += new System.EventHandler(this.SetDeviceDefaultSource_Clicked);

            resources.ApplyResources(this.NewButton, "NewButton");
            this.NewButton.Name = "NewButton";
            helpProvider1.SetShowHelp(this.NewButton, ((bool)(resources.GetObject("NewButton.ShowHelp"))));
            this.NewButton.Click += new System.EventHandler(this.New_Clicked);

            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.Name = "DeleteButton";
            helpProvider1.SetShowHelp(this.DeleteButton, ((bool)(resources.GetObject("DeleteButton.ShowHelp"))));
            this.DeleteButton.Click += new System.EventHandler(this.Delete_Clicked);

            resources.ApplyResources(this.PropertiesButton, "PropertiesButton");
            this.PropertiesButton.Name = "PropertiesButton";
            helpProvider1.SetShowHelp(this.PropertiesButton, ((bool)(resources.GetObject("PropertiesButton.ShowHelp"))));
            this.PropertiesButton.Click += new System.EventHandler(this.Properties_Click);

            resources.ApplyResources(this.myHelpButton, "myHelpButton");
            this.myHelpButton.Name = "myHelpButton";
            helpProvider1.SetShowHelp(this.myHelpButton, ((bool)(resources.GetObject("myHelpButton.ShowHelp"))));
            this.myHelpButton.Click += new System.EventHandler(this.Help_Clicked);

            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Name = "CloseButton";
            helpProvider1.SetShowHelp(this.CloseButton, ((bool)(resources.GetObject("CloseButton.ShowHelp"))));
            this.CloseButton.Click += new System.EventHandler(this.Close_Click);

            resources.ApplyResources(this.CreateStandardSourcesButton, "CreateStandardSourcesButton");
            this.CreateStandardSourcesButton.Name = "CreateStandardSourcesButton";
            helpProvider1.SetShowHelp(this.CreateStandardSourcesButton, ((bool)(resources.GetObject("CreateStandardSourcesButton.ShowHelp"))));
            this.CreateStandardSourcesButton.Click += new System.EventHandler(this.CreateStandardSources_Clicked);

            resources.ApplyResources(this.SourceList, "SourceList");
            this.SourceList.HideSelection = false;
            this.SourceList.ImageList = this.SourceListImages;
            this.SourceList.ItemHeight = 16;
            this.SourceList.Name = "SourceList";
            helpProvider1.SetShowHelp(this.SourceList, ((bool)(resources.GetObject("SourceList.ShowHelp"))));
            this.SourceList.ShowLines = false;
            this.SourceList.ShowPlusMinus = false;
            this.SourceList.ShowRootLines = false;
            this.SourceList.Sorted = true;
            this.SourceList.DoubleClick += new System.EventHandler(this.List_DoubleClick);
            this.SourceList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SourceList_AfterSelect);
            this.SourceList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseMove);
            this.SourceList.MouseHover += new System.EventHandler(this.TreeView_MouseHover);

            this.AcceptButton = this.CloseButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.SourceList);
            this.Controls.Add(this.CreateStandardSourcesButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.myHelpButton);
            this.Controls.Add(this.PropertiesButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.NewButton);
            this.Controls.Add(this.SetDeviceDefaultSourceButton);
            this.Controls.Add(this.lblSources);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureSources";
            helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.ConfigureSources_Load);

            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(Dlg_HelpRequested);

            this.ResumeLayout(false);
        }
       
		#endregion
		private void TreeView_MouseHover(object sender, System.EventArgs e)
		{
			UpdateListItemTooltip();
		}

		/// <summary>
		/// Shows the hovered source's type label. GetNodeAt finds the node under the cursor, and
		/// the extra Bounds test limits the tip to the node's own label area; anywhere else the tip
		/// is cleared.
		/// </summary>
		private void UpdateListItemTooltip()
		{
			TreeNode node = SourceList.GetNodeAt( SourceList.PointToClient(Cursor.Position ) );
			if(node != null)
			{ 
				if ( node.Bounds.Contains(SourceList.PointToClient(Cursor.Position)) )
				{
					// Skips SetToolTip while the cursor stays still, so repeated hover events do
					// not reset a tip that is already showing. An unknown type code gives a null
					// text.
					if(m_SourceListPrevCursorPosition != Cursor.Position)
					{
						SourceListNodeTag tag = (SourceListNodeTag)node.Tag;
						Source_Tooltip.SetToolTip(this.SourceList,m_sourceTypeDictionary[tag.m_sourceTypeInt.ToString()]);
					}
				}
				else
				{
					Source_Tooltip.SetToolTip(this.SourceList,"");
				}
			}
			else
			{
				Source_Tooltip.SetToolTip(this.SourceList,"");
			}

			// Updated on every path so the next call compares against the latest position.
			m_SourceListPrevCursorPosition = Cursor.Position;
		}

		private void TreeView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			UpdateListItemTooltip();
		}

		private void SourceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			return;
		}

		/// <summary>
		/// Opens the properties dialog for the selected source. The list is not reloaded
		/// afterwards, so node names and icons stay as they were. Double-click comes here too.
		/// </summary>
		private void Properties_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = SourceList.SelectedNode;
			if(selectedNode == null)
			{
				return;
			}

			SourceListNodeTag tag = (SourceListNodeTag)selectedNode.Tag;
			string sourceName = tag.m_sourceName;

			SourceProperties frm = new SourceProperties(this, sourceName);
			frm.ShowDialog();
			// Forms shown with ShowDialog are not disposed when closed, so the dialog is disposed
			// explicitly.
			frm.Dispose();
			return;
		}

		private void Close_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ConfigureSources_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Only the selection matters: with no selected node, Set Default, Properties and Delete
		/// are disabled, while New, Create Standard Sources, Help and Close stay enabled.
		/// </summary>
		private void DoButtons()
		{
			bool hasSources = true;
			if(SourceList.SelectedNode == null)
			{
				hasSources = false;
			}
			SetDeviceDefaultSourceButton.Enabled = hasSources;
			PropertiesButton.Enabled = hasSources;
			DeleteButton.Enabled = hasSources;
			return;
		}

		private void SourceList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			DoButtons();
		}

		#region Create Standard Sources Button Clicked
		/// <summary>
		/// Asks the library to create the standard sources for this scanner's driver, then reloads
		/// the list even after a failure so any partial result shows.
		/// </summary>
		private void CreateStandardSources_Clicked(object sender, System.EventArgs e)
		{
			Cursor oldCursor = Cursor.Current;
			// The wait cursor covers the blocking native call and the reload, and the old cursor
			// is restored at the end.
			Cursor.Current = Cursors.WaitCursor;

			int hresult = ScannerConfig_CreateStandardSources(m_ScannerInfo.Name, m_ScannerInfo.Driver);
			if(hresult != 0)
			{
				string errorMsg = string.Format(Properties.Resources.Error_Create_Standard_Sources, hresult.ToString());
				MessageBox.Show(errorMsg,
								Properties.Resources.DialogTitle_Configuration_Error,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
			}

			InitList();

			Cursor.Current = oldCursor;
		}//End of CreateStandardSources_Clicked

		/// <summary>
		/// Used after the default is deleted. Because the tree is sorted, Nodes[0] is the first
		/// name in text order: with "Gray" and "Black" left, "Black" becomes the default. On
		/// failure m_defaultSource stays null and no icon changes.
		/// </summary>
		private void AssignFirstSourceAsDefaultSource()
		{
			if(SourceList.Nodes.Count <= 0)
			{
				return;
			}

			TreeNode firstNode = SourceList.Nodes[0];
			SourceListNodeTag tag = (SourceListNodeTag)firstNode.Tag;
			string sourceName = tag.m_sourceName;

			int hresult = ScannerConfig_SetScannerDefaultSource(m_ScannerInfo.Name, sourceName);
			if(hresult == 0)
			{
				// The node currently has the plain icon, so the toggle turns it into the default
				// mark.
				ToggleSourceIcon(sourceName);
				m_defaultSource = sourceName;
			}
			else
			{
				string err = string.Format(Properties.Resources.Error_Set_Device_Default_Source, hresult.ToString());
				MessageBox.Show(err,
								Properties.Resources.DialogTitle_Configuration_Error,
								MessageBoxButtons.OK, 
								MessageBoxIcon.Error);
			}


		}//End of AssignFirstSourceAsDefaultSource
		#endregion Create Standard Sources Button Clicked

		#region Delete Button Clicked
		private void Delete_Clicked(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = SourceList.SelectedNode;
			if(selectedNode == null)
			{
				return;
			}
			SourceListNodeTag tag = (SourceListNodeTag)selectedNode.Tag;
			string sourceName = tag.m_sourceName;


			//We must warn the user
			string warning = string.Format(Properties.Resources.Warning_Delete_Source, sourceName);
			DialogResult dr = MessageBox.Show(warning,
										Properties.Resources.DialogTitle_Delete_Source,
										MessageBoxButtons.YesNo, 
										MessageBoxIcon.Warning);

			if(dr == DialogResult.No)
			{
				return;
			}

			// Decided before the delete, while sourceName can still be compared with the recorded
			// default.
			bool selectedNodeIsTheDefaultSource = false;
			if(m_defaultSource != null)
			{ 
				if(sourceName.Equals(m_defaultSource))
				{
					selectedNodeIsTheDefaultSource = true;
				}
			}

			//First delete the source on the device.
			int hresult = ScannerConfig_DeleteSource(m_ScannerInfo.Name, sourceName);
			// On failure the tree is left untouched and no new default is chosen.
			if(hresult != 0)
			{
				string errorMsg = string.Format(Properties.Resources.Error_Delete_Source, hresult.ToString());
				MessageBox.Show(errorMsg,
								Properties.Resources.DialogTitle_Configuration_Error, 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Error);
                return;
            }
            //Now delete it from the list

            SourceList.Nodes.Remove(selectedNode);
            // Clearing the selection and calling DoButtons disables the per-source buttons until
            // the user picks another node.
            SourceList.SelectedNode = null;
            DoButtons();

            // Only deleting the default triggers picking a new one, and only if any source is
            // left.
            if (selectedNodeIsTheDefaultSource)
            {
                m_defaultSource = null;
                if (SourceList.Nodes.Count > 0)
                {
                    AssignFirstSourceAsDefaultSource();
                }
            }

        }//End of Delete_Clicked
        #endregion Delete Button Clicked

        /// <summary>
        /// Flips the icon of the first node whose name matches; nothing changes if none does.
        /// Callers rely on the current state: moving the default turns the old node off and then
        /// the new one on.
        /// </summary>
        private void ToggleSourceIcon(string sourceName)
        {
            foreach (TreeNode node in SourceList.Nodes)
            {
                SourceListNodeTag tag = (SourceListNodeTag)node.Tag;
                if (tag.m_sourceName.Equals(sourceName))
                {
                    int imageIndex = node.ImageIndex;
                    if (imageIndex == c_nonDefaultInx)
                    {
                        node.ImageIndex = c_defaultInx;
                        node.SelectedImageIndex = c_defaultInx;
                    }
                    else
                    {
                        node.ImageIndex = c_nonDefaultInx;
                        node.SelectedImageIndex = c_nonDefaultInx;
                    }
                    return;
                }
            }
        }

        #region New Button Clicked
        /// <summary>
        /// Runs the properties dialog with an empty name to create a source. If one was made, it is
        /// added with the plain icon, and the library's current default is read; when that comes
        /// back empty, the new source becomes the default.
        /// </summary>
        private void New_Clicked(object sender, System.EventArgs e)
		{
			SourceProperties frm = new SourceProperties(this, "");
			DialogResult dr = frm.ShowDialog();
			if(dr == System.Windows.Forms.DialogResult.OK)
			{
				if(frm.NewSourceCreated() == true)
				{
					string sourceName = frm.GetSourceName();
					string sourceTypeStr = frm.GetSourceType();
					// Gives -1 when the dialog's type label is not in the dictionary; the tooltip
					// lookup then finds no entry for it.
					int sourceType = SourceTypeString2int(sourceTypeStr);

					TreeNode node = new TreeNode(sourceName,
							c_nonDefaultInx,
							c_nonDefaultInx);
					
					SourceListNodeTag tag = new SourceListNodeTag(sourceName, sourceType);
					node.Tag = tag;
					SourceList.Nodes.Add(node);

					//Is there at least one source already defined?
					//We use the fact that there is NO default source to
					//determine whether there is at least one source already defined
					StringBuilder defaultSource = new StringBuilder(c_nameMax, c_nameMax);
					int hresult = ScannerConfig_GetScannerDefaultSource(m_ScannerInfo.Name, defaultSource, c_nameMax);
					// Only the buffer length is checked; the result code of the read is not, so a
					// failed read that leaves the buffer empty also makes the new source the
					// default.
					if(defaultSource.Length == 0)
					{
						hresult = ScannerConfig_SetScannerDefaultSource(m_ScannerInfo.Name, sourceName);
						if(hresult == 0)
						{
							ToggleSourceIcon(sourceName);
							m_defaultSource = sourceName;
						}
						else
						{
							string err = string.Format(Properties.Resources.Error_Set_Device_Default_Source, hresult.ToString());
							MessageBox.Show(err,
									Properties.Resources.DialogTitle_Configuration_Error,
									MessageBoxButtons.OK, 
									MessageBoxIcon.Error);
						}
					}


				}
			}
		}
		#endregion New Button Clicked

		#region Set Device Default Source Button Clicked
		/// <summary>
		/// Makes the selected source the library's default. The old default's icon is turned off
		/// before m_defaultSource is replaced. If the current default is picked again, it is
		/// toggled off and back on, so it keeps the mark.
		/// </summary>
		private void SetDeviceDefaultSource_Clicked(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = SourceList.SelectedNode;
			if(selectedNode == null)
			{
				return;
			}

			SourceListNodeTag tag = (SourceListNodeTag)selectedNode.Tag;
			string sourceName = tag.m_sourceName;


			int hresult = ScannerConfig_SetScannerDefaultSource(m_ScannerInfo.Name, sourceName);
			if(hresult == 0)
			{
				if(m_defaultSource != null)
				{
					ToggleSourceIcon(m_defaultSource);
				}
				m_defaultSource = sourceName;
				ToggleSourceIcon(sourceName);
				// Repaints the tree so both icon changes show at once.
				SourceList.Refresh();
				return;
			}

			// Reached only when the library call fails; the icons and m_defaultSource are
			// unchanged.
			string errorMsg = string.Format(Properties.Resources.Error_Set_Device_Default_Source, hresult.ToString());
			MessageBox.Show(errorMsg,
					Properties.Resources.DialogTitle_Configuration_Error,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);

		}
		#endregion Set Device Default Source

		private string c_helpTopic;
		private void Help_Clicked(object sender, System.EventArgs e)
		{
			ScannerConfigHelp.ShowHelp(this,c_helpTopic);
		}
		/// <summary>
		/// Marking the event handled stops F1 from being passed on after the help is shown.
		/// </summary>
		private void Dlg_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ScannerConfigHelp.ShowHelp(this,c_helpTopic);
			hlpevent.Handled = true;
		}

		/// <summary>
		/// Exports of ScannerConfig.dll, loaded from the assembly's directory with the Cdecl
		/// convention. Each returns 0 on success, and callers show any other value in an error
		/// message. The size arguments give the StringBuilder capacities in characters; lists come
		/// back separated by ';'.
		/// </summary>
		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_GetScannerSources(string scannerName, 
																  StringBuilder sourceNameList, 
																  int sz,
																  StringBuilder sourceTypeList, 
																  int sz2);

		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_DeleteSource(string scannerName, 
															 string sourceName);

		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_CreateStandardSources(string scannerName, 
																	  string driverName);

		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_GetScannerDefaultSource(string scannerName, 
																		StringBuilder sbDefaultSourceName, 
																		int sz);

		[DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		private static extern int ScannerConfig_SetScannerDefaultSource(string scannerName, 
																		string defaultSourceName);

		/// <summary>
		/// Double-clicking a source does the same as the Properties button.
		/// </summary>
		private void List_DoubleClick(object sender, System.EventArgs e)
		{
			Properties_Click(sender, e);
		}
	} //End of Class

	#region Class SourceListNodeTag
	/// <summary>
	/// Tag stored on each source node. m_sourceTypeInt is the type code used as a dictionary key
	/// after ToString; the constructor does not set m_sourceType, so it stays "".
	/// </summary>
	public class SourceListNodeTag
	{
		public string m_sourceName = "";
		public string m_sourceType = "";
		public int m_sourceTypeInt = 0;
		public SourceListNodeTag(string sourceName, int sourceType)
		{
			m_sourceName = sourceName;
			m_sourceTypeInt = sourceType;
		}
	}
	#endregion Class SourceListNodeTag

	#region Source Type Dictionary
	/// <summary>
	/// String-to-string map over DictionaryBase. The On* hooks reject keys and values that are not
	/// exactly System.String with ArgumentException, and a lookup of a missing key returns null.
	/// </summary>
	public class SourceTypeDictionary : DictionaryBase
	{
		public string this[string key]
		{
			get{
					return((string) Dictionary[key]);
				}
			set{
					Dictionary[key] = value;
				}
		}

		public ICollection Keys
		{
			get{
					return( Dictionary.Keys );
				}
		}

		public ICollection Values
		{
			get{
					return( Dictionary.Values );
				}
		}

		public void Add(string key, string value)
		{
			Dictionary.Add(key, value);
		}

		public bool Contains(string key )
		{
			return(Dictionary.Contains(key));
		}

		public void Remove(string key)
		{
			Dictionary.Remove(key);
		}

		protected override void OnInsert(Object key, Object value)
		{
			if(key.GetType() != System.Type.GetType("System.String"))
			throw new ArgumentException("key must be of type String.","key");
			 
			if (value.GetType() != System.Type.GetType("System.String"))
				throw new ArgumentException("value must be of type String.","value");
		}

		protected override void OnRemove(Object key, Object value)
		{
			if (key.GetType() != System.Type.GetType("System.String"))
				throw new ArgumentException("key must be of type String.","key");
		}

		protected override void OnSet(Object key, Object oldValue, Object newValue)
		{
			if (key.GetType() != System.Type.GetType("System.String"))
				throw new ArgumentException("key must be of type String.","key");
			 
			if (newValue.GetType() != System.Type.GetType("System.String"))
				throw new ArgumentException("newValue must be of type String.","newValue");
		}

		/// <summary>
		/// DictionaryBase calls this before the insert, set or remove hook, so Add runs the type
		/// checks twice before the entry is stored.
		/// </summary>
		protected override void OnValidate(Object key, Object value)
		{
			if (key.GetType() != System.Type.GetType("System.String"))
				throw new ArgumentException("key must be of type String.","key");
			 
			if (value.GetType() != System.Type.GetType("System.String"))
				throw new ArgumentException("value must be of type String.","value");
		}

	}
	#endregion

}  //End of namespace
