using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galtarix.VRS.FSC.Shared;
using GaltarixVRS.Common;
using Galtarix.VRS.UI.Common.Utilities;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
	/// <summary>
	/// About dialog showing the product image and copyright.
	/// </summary>
	public class OEMAboutDialog : XtraForm
	{
		private FastScanConsoleResources m_oScanConsoleResources;
		private System.ComponentModel.IContainer components;
		private SimpleButton simpleButtonClose;
		private LabelControl Copyright;

		public OEMAboutDialog()
		{
			InitializeComponent();

			m_oScanConsoleResources = FastScanConsoleResources.GetInstance();

			// Set after InitializeComponent, so this image replaces any background the designer
			// resources applied.
			this.BackgroundImage = m_oScanConsoleResources.AboutImage;

			this.Copyright.Text = m_oScanConsoleResources.Copyright;
			this.Copyright.ForeColor = Color.FromArgb(0x0, 255, 255, 255);
		}//ctor

		private void OEMAboutDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				FscHelpManager.GetInstance().ShowHelp(FscHelpTopic.hsBasics, null);
			}
			catch (Exception ex)
			{
				// A help failure is shown in an error box owned by this dialog instead of escaping
				// the event handler.
				MsgBox.ShowError(this, UtilityHelper.BuildMessageBasedOnRule(ex.Message));
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// Components are released only on an explicit dispose, not from the finalizer
				// path.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OEMAboutDialog));
			this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
			this.Copyright = new DevExpress.XtraEditors.LabelControl();
			this.SuspendLayout();
			// 
			// simpleButtonClose
			// 
			resources.ApplyResources(this.simpleButtonClose, "simpleButtonClose");
			this.simpleButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.simpleButtonClose.Name = "simpleButtonClose";
			// 
			// Copyright
			// 
			resources.ApplyResources(this.Copyright, "Copyright");
			this.Copyright.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Copyright.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Copyright.Appearance.Font")));
			this.Copyright.Appearance.ForeColor = System.Drawing.Color.Black;
			this.Copyright.Appearance.Options.UseBackColor = true;
			this.Copyright.Appearance.Options.UseFont = true;
			this.Copyright.Appearance.Options.UseForeColor = true;
			this.Copyright.Appearance.Options.UseTextOptions = true;
			this.Copyright.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.Copyright.Name = "Copyright";
			// 
			// OEMAboutDialog
			// 
			this.AcceptButton = this.simpleButtonClose;
			this.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseForeColor = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.simpleButtonClose;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.Copyright);
			this.Controls.Add(this.simpleButtonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OEMAboutDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OEMAboutDialog_HelpRequested);
			this.ResumeLayout(false);
		}
		#endregion

	}//class OEMAboutDialog
}//namespace
