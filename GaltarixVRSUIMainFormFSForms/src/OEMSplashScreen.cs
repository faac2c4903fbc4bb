using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galtarix.VRS.FSC.Shared;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
	/// <summary>
	/// Summary description for SplashScreen.
	/// </summary>
	public class OEMSplashScreen : Form
	{
		private FastScanConsoleResources m_oScanConsoleResources;
		private System.Timers.Timer m_oTimer;
		private string m_strCopyRight;
		private string m_strStatus;
		private int m_nSecondCount;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Status;
		private System.Windows.Forms.Label Copyright;
		
		public OEMSplashScreen()
		{
			InitializeComponent();

			m_oScanConsoleResources = FastScanConsoleResources.GetInstance();

			using (LabelControl labelControlDefaultFontDefinition = new LabelControl())
			{
				m_strCopyRight = m_oScanConsoleResources.Copyright;
				Copyright.Font = labelControlDefaultFontDefinition.Font;
				Copyright.Text = "";
				Copyright.ForeColor = Color.FromArgb(0x0, 255, 255, 255);

				// get the status text from the Status label... defined in RC
				m_strStatus = Status.Text;
				Status.Font = labelControlDefaultFontDefinition.Font;
				Status.Text = "";
				Status.ForeColor = Color.FromArgb(0x0, 255, 255, 255);
			}

			this.BackgroundImage = m_oScanConsoleResources.AboutImage;
			// The form takes the about image's size, so AboutImage must not be null here.
			this.Size = this.BackgroundImage.Size;

			// Starts invisible. The Load handler fades it in.
			this.Opacity = 0;
			this.TopMost = true;
			this.ShowInTaskbar = false;

			// tick every second
			m_oTimer = new System.Timers.Timer(1000);
			// Elapsed fires on a thread-pool thread, not the UI thread. That is why EndSplashForm
			// marshals its call.
			m_oTimer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
		}//ctor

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

			if (disposing)
			{
				this.Shown     -= new System.EventHandler(this.OEMSplashScreen_Shown);
				this.Load      -= new System.EventHandler(OEMSplashScreen_Load);

				if (null != m_oTimer)
				{
					// Unhook before stopping and disposing, so a late tick cannot call into a
					// disposed form.
					m_oTimer.Elapsed -= new System.Timers.ElapsedEventHandler(Timer_Elapsed);

					using (m_oTimer)
					{
						m_oTimer.Stop();
					}
				}
			}

			base.Dispose( disposing );
		}

		private void Timer_Elapsed(System.Object sender, System.Timers.ElapsedEventArgs e)
		{
			// after a few seconds close the window
			if (m_nSecondCount < 3)
			{
				m_nSecondCount++;
				return;
			}
			
			// no need for this timer anymore
			m_oTimer.Enabled = false;
			// close the window
			this.EndSplashForm();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// 0x80 is WS_EX_TOOLWINDOW, which keeps the splash out of the Alt+Tab list.
				cp.ExStyle |= 0x80; // Turn on WS_EX_TOOLWINDOW style bit.
				return cp;
			}
		}

		/// <summary>
		/// Closes the Splash Form, marshalling the call to its own thread if needed.
		/// </summary>
		public void EndSplashForm()
		{
			if (InvokeRequired)
			{
				// BeginInvoke does not wait, so the timer thread is never blocked on the UI
				// thread.
				BeginInvoke (new MethodInvoker(EndSplashForm));
			}
			else
			{
				Hide();
				Close();
			}
		}

		// second thread is trying to set the text
		// for the controls on the main UI thread
		private delegate void SetStatusTextCallback(string text);
		private delegate void SetCopyRightTextCallback  (string text);

		public void SetStatusText(string statusText)
		{
			// check to see if InvokeRequired is requested or not
			if (this.InvokeRequired)
			{
				SetStatusTextCallback d = new SetStatusTextCallback(SetStatusText);
				// Invoke waits until the UI thread has set the text. The window handle must
				// already exist.
				this.Invoke(d, new object[] { statusText });
			}
			else
			{
				if (null != Status)
				{
					Status.Text = statusText;
				}
			}
		}

		public void SetCopyRightText(string strCopyRightText)
		{
			// check to see if InvokeRequired is requested or not
			if (this.InvokeRequired)
			{
				SetCopyRightTextCallback d = new SetCopyRightTextCallback(SetCopyRightText);
				this.Invoke(d, new object[] { strCopyRightText });
			}
			else
			{
				if (null != Copyright)
				{
					Copyright.Text = strCopyRightText;
				}
			}
		}

		private void OEMSplashScreen_Shown(object sender, System.EventArgs e)
		{
			// start counting the seconds until the splash closes
			m_oTimer.Start();
		}

		private void OEMSplashScreen_Load(object sender, System.EventArgs e)
		{
			// Stays hidden while the texts are filled in, so the labels never show empty.
			this.Hide();

			// now need to call the SetStatusText and redraw the whole form
			// to display the proper status
			this.SetStatusText(m_strStatus);
			this.SetCopyRightText (m_strCopyRight);
			Application.DoEvents();

			this.Show();
			this.Opacity = 0;

			// Raises opacity by 0.1 about every 10 ms, so the fade-in takes roughly ten steps.
			while (this.Opacity < 1)
			{
				Thread.Sleep(10);
				Application.DoEvents();
				this.Opacity = this.Opacity + 0.1;
			}
		}
   
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OEMSplashScreen));
			this.Status = new System.Windows.Forms.Label();
			this.Copyright = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Status
			// 
			resources.ApplyResources(this.Status, "Status");
			this.Status.BackColor = System.Drawing.Color.Transparent;
			this.Status.ForeColor = System.Drawing.Color.Black;
			this.Status.Name = "Status";
			// 
			// Copyright
			// 
			resources.ApplyResources(this.Copyright, "Copyright");
			this.Copyright.BackColor = System.Drawing.Color.Transparent;
			this.Copyright.ForeColor = System.Drawing.Color.Black;
			this.Copyright.Name = "Copyright";
			// 
			// OEMSplashScreen
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.Copyright);
			this.Controls.Add(this.Status);
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OEMSplashScreen";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.OEMSplashScreen_Load);
			this.Shown += new System.EventHandler(this.OEMSplashScreen_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}//class OEMSplashScreen
}//namespace
