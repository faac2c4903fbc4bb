/*
 * Shows a modal dialog that collects a file name and one file type. The caller sets Extension
 * (stored through SetSelectedFileType) and FileName before showing the form. SaveAsForm_Load then
 * fills the combo box with the single type matching that extension and selects it. After the
 * dialog returns OK, the caller reads FileName and Extension back from the controls.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using GaltarixVRS.Common;
using Galtarix.VRS.FSC.Shared;


namespace Galtarix.VRS.UI.MainFormFS.Forms
{
	public class SaveAsForm : XtraForm
	{
		#region private data member
		/// <summary>
		/// Guards Dispose so a second call returns before unhooking handlers or calling
		/// base.Dispose again.
		/// </summary>
		private bool m_bDisposed = false;
		private String m_strFolderPath = "";
		private String m_strFileName;
		private String m_strExtension;
		#region For OIV
		private int m_nPageCount;
		private String m_strFileType;
		#endregion

		#endregion

		#region controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private DevExpress.XtraEditors.LabelControl lblFileName;
		private DevExpress.XtraEditors.TextEdit txtFileName;
		private DevExpress.XtraEditors.LabelControl lblFileType;
		private DevExpress.XtraEditors.ComboBoxEdit cboBoxFileType;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		#endregion
		
		#region default constructor
		public SaveAsForm()
		{
			InitializeComponent();

			m_strFolderPath = "";
			m_strFileType = "";
			Load += new System.EventHandler(SaveAsForm_Load);
		} 
		#endregion

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			// Once set at the end of the first pass, later calls do nothing.
			if (m_bDisposed)
			{
				return;
			}
			
			// Need to dispose the data member last.
			if (disposing && (null != components))
			{
				components.Dispose();
			}

			btnOK.Click -= new System.EventHandler(this.btnOK_Click);
			Load -= new System.EventHandler(SaveAsForm_Load);

			base.Dispose(disposing);
			m_bDisposed = true;
		}
		
		#region private Event Handlers

		private void SaveAsForm_Load(object sender, EventArgs e)
		{
			// Items are built only here, once per load, so Extension must be set before the form
			// is shown; setting it later does not change the list.
			ComboBoxItemCollection oFileTypeItems = cboBoxFileType.Properties.Items;
			try
			{
				oFileTypeItems.BeginUpdate();

				VrsStrings _oVrsStrings = VrsStrings.GetInstance();
				String strTemp = string.Empty;

				// The comparison ignores case. For example, Extension = ".PNG" matches this chain
				// at ".png", adds FileTypeInfo(".png", File_Type_PNG), and the Extension getter
				// later returns ".png" in lower case.
				if (string.Compare(m_strFileType, ".tif", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_TIF;
					oFileTypeItems.Add(new FileTypeInfo(".tif", strTemp));
				}
				else if (string.Compare(m_strFileType, ".bmp", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_BMP;
					oFileTypeItems.Add(new FileTypeInfo(".bmp", strTemp));
				}
				else if (string.Compare(m_strFileType, ".jpg", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_JPG_JPEG;
					oFileTypeItems.Add(new FileTypeInfo(".jpg", strTemp));
				}
				else if (string.Compare(m_strFileType, ".png", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_PNG;
					oFileTypeItems.Add(new FileTypeInfo(".png", strTemp));
				}
				else if (string.Compare(m_strFileType, ".docx", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_DOCX;
					oFileTypeItems.Add(new FileTypeInfo(".docx", strTemp));
				}
				else if (string.Compare(m_strFileType, ".pptx", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_PPTX;
					oFileTypeItems.Add(new FileTypeInfo(".pptx", strTemp));
				}
				else if (string.Compare(m_strFileType, ".xlsx", StringComparison.OrdinalIgnoreCase) == 0)
				{
					strTemp = _oVrsStrings.File_Type_XLSX;
					oFileTypeItems.Add(new FileTypeInfo(".xlsx", strTemp));
				}
				else
				{
					// Any unmatched value falls back to PDF, including the empty string from the
					// constructor and types such as ".gif".
					strTemp = _oVrsStrings.File_Type_PDF;
					oFileTypeItems.Add(new FileTypeInfo(".pdf", strTemp));
				}
			}
			finally
			{
				// EndUpdate runs in finally so the item list leaves update mode even if a resource
				// lookup throws.
				oFileTypeItems.EndUpdate();
			}

			// Selecting index 0 makes the Extension getter read this one item instead of the
			// stored value.
			if (oFileTypeItems.Count > 0)
				cboBoxFileType.SelectedIndex = 0;
		}

		#endregion

		#region public method
		/// <summary>
		/// Setup file type by given file extension.
		/// If the extenion is not one of the formats in
		/// the list, default will be ".pdf"
		/// </summary>
		/// <param name="strFileType"></param>
		public int SetSelectedFileType(String strFileType)
		{
			// Only stores the type; SaveAsForm_Load turns it into a combo item.
			m_strFileType = strFileType;
			return -1;
		}
		#endregion

		#region public member

		public int PageCount
		{
			get { return m_nPageCount; }
			set { m_nPageCount = value; }
		}

		public String FileName 
		{
			// Reads the live text box each time, so edits made in the dialog are returned trimmed.
			get { m_strFileName = txtFileName.Text.Trim(); return m_strFileName; }

			set
			{
				m_strFileName = value;
				// A null value is stored but leaves the text box unchanged.
				if (m_strFileName != null)
				{
					txtFileName.Text = m_strFileName.Trim();
				}
			}
		}

		public String Extension 
		{
			get
			{ 
				// Before Load the combo is empty, its index is -1, and the getter returns whatever
				// value the caller last set.
				if (cboBoxFileType.SelectedIndex > -1)
				{
					FileTypeInfo fileType = 
						(FileTypeInfo)cboBoxFileType.Properties.Items[cboBoxFileType.SelectedIndex];
				
					if (fileType != null)
						m_strExtension = fileType.Extension;
				}
				
				return m_strExtension;
			}
			
			set
			{
				m_strExtension = value;
				
				if (m_strExtension != null)
				{
					SetSelectedFileType(m_strExtension);
				}
			}
		}
		
		public String FolderPath
		{
			get { return m_strFolderPath; }
			
			set 
			{
				m_strFolderPath = value;
			}
		}

		#endregion

		#region private Event Handlers
		private void btnOK_Click(object sender, EventArgs e)
		{
			// assume not OK
			DialogResult = DialogResult.None;

			// make sure there is some texts there
			string strFileNameText = txtFileName.Text.Trim();
			
			// if it's empty, don't bother
			if (strFileNameText.Length < 1)
			{
				// DialogResult was just set to None, so the modal dialog stays open until a name
				// with non-blank characters is entered.
				return;
			}
			
			bool bvalid = true;

			// if all is well than we are OK
			if (bvalid)
			{
				// Setting OK closes the modal dialog; Cancel is handled by btnCancel's own
				// DialogResult.
				DialogResult = DialogResult.OK;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveAsForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblFileName = new DevExpress.XtraEditors.LabelControl();
			this.txtFileName = new DevExpress.XtraEditors.TextEdit();
			this.lblFileType = new DevExpress.XtraEditors.LabelControl();
			this.cboBoxFileType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboBoxFileType.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.lblFileName, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtFileName, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblFileType, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.cboBoxFileType, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// lblFileName
			// 
			resources.ApplyResources(this.lblFileName, "lblFileName");
			this.lblFileName.Name = "lblFileName";
			// 
			// txtFileName
			// 
			resources.ApplyResources(this.txtFileName, "txtFileName");
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Properties.EditFormat.FormatString = "^[\\w,\\s-]+$";
			// 
			// lblFileType
			// 
			resources.ApplyResources(this.lblFileType, "lblFileType");
			this.lblFileType.Name = "lblFileType";
			// 
			// cboBoxFileType
			// 
			resources.ApplyResources(this.cboBoxFileType, "cboBoxFileType");
			this.cboBoxFileType.Name = "cboBoxFileType";
			this.cboBoxFileType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboBoxFileType.Properties.Buttons"))))});
			this.cboBoxFileType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// SaveAsForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveAsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboBoxFileType.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

	}
}//namespace Galtarix.VRS.UI.MainFormFS.Forms
