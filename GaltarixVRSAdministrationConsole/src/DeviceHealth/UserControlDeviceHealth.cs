/*
 * Shows scanner component health in six progress bars, using data fetched over a local named pipe
 * from a separate health agent process. Initialize opens the pipe, starting the agent and retrying
 * once if the first connect times out. RefreshData then asks for the scanner source and two data
 * sets, keeps each component's comma-split record in a field and in the matching bar's Tag, and
 * UpdateUI turns those records into bar positions, colours and tooltips. Every request writes a
 * command string and reads one reply through the same pipe and the same 500-byte buffer.
 * Double-clicking a bar edits its thresholds, and the check box and button send enable/disable and
 * clear-history commands.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Galtarix.VRS.Administration.Console.DeviceHealth
{
    public partial class UserControlDeviceHealth : XtraUserControl
    {
        /// <summary>
        /// Native reader for an integer configuration value, loaded only from this assembly's
        /// directory. GetConfigParamInt treats a return of 0 as success and passes IntPtr.Zero for
        /// the default-value pointer.
        /// </summary>
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        [DllImport("DorvolinConfigIO.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int KCIO_GetConfigParamInt(string pszCategoryPath,
                                                                string pszParamName,
                                                                out int pnParamValue,
                                                                IntPtr pnParamDfltValue);

        /// <summary>
        /// Null until Initialize creates it, and reset to null by Terminate so the next Initialize
        /// builds a fresh stream.
        /// </summary>
        private NamedPipeClientStream m_pipeDeviceHealthAgent;
        /// <summary>
        /// Text of the last reply; each request overwrites it.
        /// </summary>
        private string m_ReplyDeviceHealth;
        private byte[] m_commandDeviceHealth;
        /// <summary>
        /// Reused for every reply: each request does a single Read of at most 500 bytes into it.
        /// </summary>
        private byte[] m_ReplyDeviceHealthBytes = new byte[500];
        /// <summary>
        /// Set from settings in LoadSettings, from the header of the "`H~" reply, and after a
        /// successful enable/disable command; SaveSettings persists it.
        /// </summary>
        private bool m_AnalysisEnabled;
        /// <summary>
        /// Mirrors the check box, copied in CheckedChanged; the Click handler sends the opposite of
        /// this value.
        /// </summary>
        private bool m_EnableTargetSheetProcessing;
        private string m_FirmwareVersion = string.Empty;
        /// <summary>
        /// Parsed from field 6 of the scanner source reply; reset to 0 at the start of each
        /// refresh.
        /// </summary>
        private int m_TotalSheetCount;
        /// <summary>
        /// Parsed from field 3 of the "`H~" header record; reset to 0 at the start of each refresh.
        /// </summary>
        private int m_HealthTargetScannedCount;
        /// <summary>
        /// Each of these six holds one component's comma-split record from the last refresh, or
        /// null if no record with that code arrived; UpdateUI skips a bar whose field is null.
        /// </summary>
        private string[] m_MultifeedExceptionData;
        private string[] m_FeederExceptionData;
        private string[] m_PaperJamExceptionData;
        private string[] m_RollerImageData;
        private string[] m_UniformityImageData;
        private string[] m_ClarityImageData;

        public UserControlDeviceHealth()
        {
            // The tooltips are attached after InitializeComponent, because the button and check
            // box only exist once it has run.
            InitializeComponent();
            GaltarixVRS.Common.TooltipHelper.SetSuperTip(simpleButtonClearHistory, Properties.Resources.ClearHistoryTooltip);
            GaltarixVRS.Common.TooltipHelper.SetSuperTip(checkEditEnableTargetSheet, Properties.Resources.EnableTargetSheetTooltip);
        }

        /// <summary>
        /// Returns the value, or -1 when the native call reports a non-zero status or throws, for
        /// example when the DLL cannot be loaded; a stored value of -1 therefore looks the same as
        /// a failure.
        /// </summary>
        private static int GetConfigParamInt(string strCategoryPath, string strParamName)
        {
            int nParamValue = 0;

            try
            {
                int nStatus = KCIO_GetConfigParamInt(strCategoryPath, strParamName, out nParamValue, IntPtr.Zero);
                if (nStatus != 0)
                {
                    nParamValue = -1;
                }
            }
            catch (Exception)
            {
                nParamValue = -1;
            }

            return nParamValue;
        }

        /// <summary>
        /// Returns true once the pipe is connected. Returns false when configuration turns the
        /// feature off, when the agent cannot be started, or when the second connect attempt also
        /// times out.
        /// </summary>
        public bool Initialize()
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Only a value of exactly 1 stops here; a failed lookup (-1) or any other value
            // carries on to connect.
            int nValue = GetConfigParamInt(@"KFXREGISTRY\Registry\HKEY_CURRENT_USER\Software\Galtarix\Condor\V1.0\Settings", "NODEVICEHEALTH");
            if (nValue == 1)
            {
                return false;
            }

            if (m_pipeDeviceHealthAgent == null)
            {
                // "." names the local machine; InOut is needed because every command is followed
                // by a read of the reply on the same stream.
                m_pipeDeviceHealthAgent = new NamedPipeClientStream(".", "dorvolinDevHealthUI", PipeDirection.InOut);
            }

            if (m_pipeDeviceHealthAgent.IsConnected == false)
            {
                // ConnectPipe waits up to 1000 ms; a timeout is taken to mean the agent is not
                // running yet.
                if (ConnectPipe() == false)
                {
                    //Device Health Agent is not running, we run it and connect to it.
                    ProcessStartInfo startInfo = new ProcessStartInfo("dorvolinDevHealth.exe", "dorvolinLauncher");
                    // CreateNoWindow only takes effect when UseShellExecute is false, so both are
                    // set.
                    startInfo.CreateNoWindow = true;
                    startInfo.UseShellExecute = false;
                    try
                    {
                        Process.Start(startInfo);
                    }
                    catch (Exception e)
                    {
                        // The wait cursor is put back before the message box so the dialog is not
                        // shown under a busy cursor.
                        Cursor.Current = cursor;

                        GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_CannotStartAgent, Properties.Resources.Caption_DeviceHealth);
                        Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog("Galtarix VRS Device Health", 
                                                                       $"{Properties.Resources.Error_CannotStartAgent} {e.Message}", 
                                                                       EventLogEntryType.Error);
                        Galtarix.VRS.UI.Common.Utilities.LogManager.GetInstance().Log(this, e, Galtarix.VRS.UI.Common.Utilities.LogLevel.Error);
                        return false;
                    }

                    // Gives the new agent one second to open its end of the pipe; if it takes
                    // longer, the second connect times out and Initialize reports the connection
                    // error.
                    System.Threading.Thread.Sleep(1000);
                    if (ConnectPipe() == false)
                    {
                        Cursor.Current = cursor;

                        GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_CannotConnectPipe, Properties.Resources.Caption_DeviceHealth);
                        Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog( "Galtarix VRS Device Health",
                                                                        Properties.Resources.Error_CannotConnectPipe,
                                                                        EventLogEntryType.Error);
                        return false;
                    }
                }
            }

            Cursor.Current = cursor;
            return true;
        }

        public void Terminate()
        {
            // Closes the pipe and drops it: a closed stream cannot connect again, so Initialize
            // later creates a new one.
            if (m_pipeDeviceHealthAgent != null)
            {
                m_pipeDeviceHealthAgent.Close();
                m_pipeDeviceHealthAgent = null;
            }
        }

        /// <summary>
        /// Returns the scanner source text ("model name" style, from fields 3 and 4 of the "`R~"
        /// reply), or an empty string when not connected or when the reply is rejected.
        /// </summary>
        public string RefreshData()
        {
            string scannerSource = string.Empty;

            // Cached records and Tags are cleared first, so UpdateUI only redraws bars whose
            // component appears in this refresh; a bar with no new record keeps whatever it showed
            // before.
            m_MultifeedExceptionData = null;
            m_FeederExceptionData = null;
            m_PaperJamExceptionData = null;
            m_RollerImageData = null;
            m_UniformityImageData = null;
            m_ClarityImageData = null;

            progressBarRollerIntegrity.Tag = null;
            progressBarClarity.Tag = null;
            progressBarUniformity.Tag = null;
            progressBarPaperJams.Tag = null;
            progressBarFeederErrors.Tag = null;
            progressBarMultifeeds.Tag = null;

            m_AnalysisEnabled = false;
            m_FirmwareVersion = string.Empty;
            m_TotalSheetCount = 0;
            m_HealthTargetScannedCount = 0;

            if (m_pipeDeviceHealthAgent != null && m_pipeDeviceHealthAgent.IsConnected)
            {
                try
                {
                    // The scanner source request runs first and also fills the firmware version
                    // and total sheet count.
                    scannerSource = RequestScannerSource();

                    // Both data sets are read before UpdateUI; the "`H~" reply also carries the
                    // header record that sets the analysis flag and the scanned-target count.
                    RequestData("`G~");
                    RequestData("`H~");

                    UpdateUI();
                }
                catch (Exception e)
                {
                    // Pipe I/O errors and index errors from replies with too few fields both end
                    // up here.
                    GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_CannotRefreshData, Properties.Resources.Caption_DeviceHealth);
                    Galtarix.VRS.UI.Common.Utilities.LogManager.GetInstance().Log(this, e, Galtarix.VRS.UI.Common.Utilities.LogLevel.Error);
                    Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog( "Galtarix VRS Device Health", 
                                                                    $"{Properties.Resources.Error_CannotRefreshData} {e.Message}", 
                                                                    EventLogEntryType.Error);
                }
            }
            else
            {
                // Not connected: the error is shown and an empty source string is returned.
                GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_CannotConnectPipe, Properties.Resources.Caption_DeviceHealth);
                Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog("Galtarix VRS Device Health", 
                                                                Properties.Resources.Error_CannotConnectPipe, 
                                                                EventLogEntryType.Error);
            }

            return scannerSource;
        }

        /// <summary>
        /// Makes sure the pipe is usable and then sends "`S,E," to enable analysis or "`S,D," to
        /// disable it. If the pipe was never created, Initialize is used; if it exists but is
        /// disconnected, only ConnectPipe is tried. Returns true only when the reply text equals
        /// "`Y", and only then is the analysis flag updated.
        /// </summary>
        public bool ProcessTargetSheetCommand(bool enableTargetSheetProcessing)
        {
            bool ret = true;
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (m_pipeDeviceHealthAgent == null)
            {
                ret = Initialize();
            }
            else if (m_pipeDeviceHealthAgent.IsConnected == false)
            {
                ret = ConnectPipe();
            }

            if (ret == true)
            {
                string analysisArgument = enableTargetSheetProcessing ? "E" : "D";
                m_ReplyDeviceHealth = SendCommand($"`S,{analysisArgument},");
                ret = m_ReplyDeviceHealth.Equals("`Y");
                if (ret == true)
                    m_AnalysisEnabled = enableTargetSheetProcessing;
            }

            Cursor.Current = cursor;
            return ret;
        }

        /// <summary>
        /// Uses the same connection steps as ProcessTargetSheetCommand, then sends "`S,C,". Success
        /// means the reply text equals "`Y".
        /// </summary>
        public bool ClearHistoryFiles()
        {
            bool ret = true;
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (m_pipeDeviceHealthAgent == null)
            {
                ret = Initialize();
            }
            else if (m_pipeDeviceHealthAgent.IsConnected == false)
            {
                ret = ConnectPipe();
            }

            if (ret == true)
            {
                m_ReplyDeviceHealth = SendCommand("`S,C,");
                ret = m_ReplyDeviceHealth.Equals("`Y");
            }
            Cursor.Current = cursor;

            return ret;
        }

        /// <summary>
        /// The pipe must already exist. A connect timeout returns false; any other exception from
        /// Connect passes up to the caller.
        /// </summary>
        private bool ConnectPipe()
        {
            try
            {
                m_pipeDeviceHealthAgent.Connect(1000);
            }
            catch(TimeoutException )
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Sends "`R~". An empty reply, or one starting with "`U", is rejected with an error
        /// message. Otherwise the reply is split on commas. For example, a reply
        /// "a,b,c,X,Y,1.2,500" gives the source "X Y", firmware "1.2" and a sheet count of 500. A
        /// non-numeric count leaves 0, because TryParse writes 0 on failure.
        /// </summary>
        private string RequestScannerSource()
        {
            string source = String.Empty;
            m_ReplyDeviceHealth = GetRequestReply("`R~");
            if (String.IsNullOrEmpty(m_ReplyDeviceHealth) == false 
                && m_ReplyDeviceHealth.StartsWith("`U") == false)
            {
                string[] itemsScannerSourceData = m_ReplyDeviceHealth.Split(',');
                source = $"{itemsScannerSourceData[3]} {itemsScannerSourceData[4]}";
                m_FirmwareVersion = itemsScannerSourceData[5];
                int.TryParse(itemsScannerSourceData[6], out m_TotalSheetCount);
            }
            else
            {
                GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_InvalidScannerSourceData, Properties.Resources.Caption_DeviceHealth);
                Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog( "Galtarix VRS Device Health", 
                                                                Properties.Resources.Error_InvalidScannerSourceData, 
                                                                EventLogEntryType.Error);
            }

            return source;
        }

        /// <summary>
        /// Splits the reply on whitespace into records and each record on commas. A record whose
        /// first field starts with a backtick is a header; it is read only for "`H~", where field 2
        /// equal to "1" turns analysis on and field 3 is the scanned-target count. Other records
        /// are filed by the letter code in field 2. Unknown codes are ignored, and a later record
        /// with the same code replaces an earlier one.
        /// </summary>
        private void RequestData(string commandRequest)
        {
            m_ReplyDeviceHealth = GetRequestReply(commandRequest);
            if (String.IsNullOrEmpty(m_ReplyDeviceHealth) == false && m_ReplyDeviceHealth.StartsWith("`U") == false)
            {
                // Split with no arguments splits on any whitespace, so empty entries can appear
                // between records; they are skipped below.
                string[] itemsReplyData = m_ReplyDeviceHealth.Split();
                string[] itemsData = null;
                foreach (string item in itemsReplyData)
                {
                    if (String.IsNullOrEmpty(item) == false)
                    {
                        itemsData = item.Split(',');

                        if (itemsData[0].StartsWith("`"))
                        {
                            if (commandRequest.Equals("`H~"))
                            {
                                m_AnalysisEnabled = (itemsData[2] == "1");
                                int.TryParse(itemsData[3], out m_HealthTargetScannedCount);
                            }
                        }
                        else
                        {
                            switch (itemsData[2])
                            {
                                case "C":
                                    m_ClarityImageData = itemsData;
                                    // Field 3 of each record is replaced with the on-screen label
                                    // text, so the threshold dialog opened by a double-click shows
                                    // the same caption as the form. The same array goes into both
                                    // the field and the bar's Tag.
                                    m_ClarityImageData[3] = labelClarity.Text;
                                    progressBarClarity.Tag = m_ClarityImageData;
                                    break;

                                case "F":
                                    m_FeederExceptionData = itemsData;
                                    m_FeederExceptionData[3] = labelFeederErrors.Text;
                                    progressBarFeederErrors.Tag = m_FeederExceptionData;
                                    break;

                                case "M":
                                    m_MultifeedExceptionData = itemsData;
                                    m_MultifeedExceptionData[3] = labelMultifeeds.Text;
                                    progressBarMultifeeds.Tag = m_MultifeedExceptionData;
                                    break;

                                case "P":
                                    m_PaperJamExceptionData = itemsData;
                                    m_PaperJamExceptionData[3] = labelPaperJams.Text;
                                    progressBarPaperJams.Tag = m_PaperJamExceptionData;
                                    break;

                                case "R":
                                    m_RollerImageData = itemsData;
                                    m_RollerImageData[3] = labelRollers.Text;
                                    progressBarRollerIntegrity.Tag = m_RollerImageData;
                                    break;

                                case "U":
                                    m_UniformityImageData = itemsData;
                                    m_UniformityImageData[3] = labelUniformity.Text;
                                    progressBarUniformity.Tag = m_UniformityImageData;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // The command text is passed into the resource format string, so the message says
                // which request gave the empty or "`U" reply.
                string message = string.Format(Properties.Resources.Error_InvalidExceptionImageData, commandRequest);
                GaltarixVRS.Common.MsgBox.ShowError(this, message, Properties.Resources.Caption_DeviceHealth);
                Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog("Galtarix VRS Device Health", 
                                                                message, 
                                                                EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Writes the whole command, then blocks on one Read into the shared reply buffer before
        /// converting it back to text; SendCommand does the same thing.
        /// </summary>
        private string GetRequestReply(string commandRequest)
        {
            m_commandDeviceHealth = DeviceHealthUtils.StringToByteArray(commandRequest);
            m_pipeDeviceHealthAgent.Write(m_commandDeviceHealth, 0, m_commandDeviceHealth.Length);
            m_pipeDeviceHealthAgent.Read(m_ReplyDeviceHealthBytes, 0, m_ReplyDeviceHealthBytes.Length);

            return DeviceHealthUtils.ByteArrayToString(m_ReplyDeviceHealthBytes);
        }

        /// <summary>
        /// Each bar is only touched when its record arrived in the latest refresh;
        /// UpdateProgressBar checks the Tag again before reading it.
        /// </summary>
        private void UpdateUI()
        {
            if (m_RollerImageData != null)
            {
                UpdateProgressBar(progressBarRollerIntegrity, textRollerIntegrity);
            }

            if (m_ClarityImageData != null)
            {
                UpdateProgressBar(progressBarClarity, textClarity);
            }

            if (m_UniformityImageData != null)
            {
                UpdateProgressBar(progressBarUniformity, textUniformity);
            }

            if (m_PaperJamExceptionData != null)
            {
                UpdateProgressBar(progressBarPaperJams, textPaperJams);
            }

            if (m_FeederExceptionData != null)
            {
                UpdateProgressBar(progressBarFeederErrors, textFeederErrors);
            }

            if (m_MultifeedExceptionData != null)
            {
                UpdateProgressBar(progressBarMultifeeds, textMultifeeds);
            }
        }

        /// <summary>
        /// Reads field 15 as the score, field 6 as the state, field 12 as the warning threshold and
        /// field 13 as the critical threshold; any field that is not a number becomes 0. For
        /// example, a score of "82" with state "1" shows 82 in the text box and on the bar, with a
        /// yellow bar and a warning tooltip.
        /// </summary>
        private void UpdateProgressBar(ProgressBarControl progressBar, TextEdit textEdit)
        {
            if (progressBar.Tag != null)
            {
                string[] componentData = progressBar.Tag as string[];

                int currentScore;
                int.TryParse(componentData[15], out currentScore);

                int state;
                int.TryParse(componentData[6], out state);

                int warning;
                int.TryParse(componentData[12], out warning);

                int critical;
                int.TryParse(componentData[13], out critical);

                textEdit.Text = currentScore.ToString();
                progressBar.Position = currentScore;
                SetProgressBarColor(progressBar, currentScore, state, warning, critical);
                SetProgressBarSuperTip(progressBar, state, warning, critical);
            }
        }

        /// <summary>
        /// The colour follows the state code: 0 is green, 1 is yellow, 2 to 4 are red, and any
        /// other value is gray. Start and end colours are set the same so the solid bar shows one
        /// flat colour.
        /// </summary>
        private void SetProgressBarColor(ProgressBarControl progressBar, int health, int state, int warning, int critical)
        {
            switch (state)
            {
                case 0:
                    progressBar.Properties.StartColor = System.Drawing.Color.Green;
                    progressBar.Properties.EndColor = System.Drawing.Color.Green;
                    break;

                case 1:
                    progressBar.Properties.StartColor = System.Drawing.Color.Yellow;
                    progressBar.Properties.EndColor = System.Drawing.Color.Yellow;
                    break;

                case 2:
                case 3:
                case 4:
                    progressBar.Properties.StartColor = System.Drawing.Color.Red;
                    progressBar.Properties.EndColor = System.Drawing.Color.Red;
                    break;

                default:
                    progressBar.Properties.StartColor = System.Drawing.Color.Gray;
                    progressBar.Properties.EndColor = System.Drawing.Color.Gray;
                    break;
            }
        }

        /// <summary>
        /// Builds a four-item tooltip: a title from the state, the shared body text, a separator,
        /// and a footer with the thresholds. State 1 gives the warning title, states 2 to 4 give
        /// the critical title, and 0 or any other value gives the healthy title.
        /// </summary>
        private void SetProgressBarSuperTip(ProgressBarControl progressBar, int state, int warning, int critical)
        {
            SuperToolTip superToolTip = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            ToolTipSeparatorItem toolTipSeparatorItem1 = new ToolTipSeparatorItem();

            toolTipItem1.Text = Properties.Resources.SuperTip_Text;
            toolTipItem1.LeftIndent = 6;

            switch (state)
            {
                case 1:
                    toolTipTitleItem1.Text = Properties.Resources.SuperTip_Warning;
                    break;

                case 2:
                case 3:
                case 4:
                    toolTipTitleItem1.Text = Properties.Resources.SuperTip_Critical;
                    break;

                case 0:
                default:
                    toolTipTitleItem1.Text = Properties.Resources.SuperTip_Healthy;
                    break;
            }

            // Critical is passed before warning, so the placeholders in the footer resource must
            // follow that order.
            toolTipTitleItem2.Text = string.Format(Properties.Resources.SuperTip_Footer, critical.ToString(), warning.ToString());

            //Config the tool tip
            superToolTip.Items.Add(toolTipTitleItem1);
            superToolTip.Items.Add(toolTipItem1);
            superToolTip.Items.Add(toolTipSeparatorItem1);
            superToolTip.Items.Add(toolTipTitleItem2);

            progressBar.SuperTip = superToolTip;
        }

        /// <summary>
        /// Assumes the pipe exists and is connected; when the pipe field is null, the Write throws
        /// a NullReferenceException.
        /// </summary>
        public string SendCommand(string commandRequest)
        {
            m_commandDeviceHealth = DeviceHealthUtils.StringToByteArray(commandRequest);
            m_pipeDeviceHealthAgent.Write(m_commandDeviceHealth, 0, m_commandDeviceHealth.Length);
            m_pipeDeviceHealthAgent.Read(m_ReplyDeviceHealthBytes, 0, m_ReplyDeviceHealthBytes.Length);
            return DeviceHealthUtils.ByteArrayToString(m_ReplyDeviceHealthBytes);
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged when the value changes, and that handler copies it
        /// into m_EnableTargetSheetProcessing, keeping the toggle state in step with the loaded
        /// setting.
        /// </summary>
        public void LoadSettings()
        {
            VacApplicationSettings applicationSettings = VacApplicationSettings.GetInstance();

            m_AnalysisEnabled = applicationSettings.DevHealthAnalysisEnabled;
            checkEditEnableTargetSheet.Checked = m_AnalysisEnabled;
        }

        /// <summary>
        /// Persists the current analysis flag, which may have come from settings, from the last
        /// "`H~" reply or from a successful toggle.
        /// </summary>
        public void SaveSettings()
        {
            VacApplicationSettings applicationSettings = VacApplicationSettings.GetInstance();

            applicationSettings.DevHealthAnalysisEnabled = m_AnalysisEnabled;

            applicationSettings.SaveSettings();
        }

        /// <summary>
        /// A bar with no record in its Tag ignores the double-click. The dialog is filled with the
        /// label caption from field 3, the critical value and the warning value, in that order. On
        /// OK a command is built from the record type in field 0. For "E" the command is
        /// "`X,&lt;code&gt;". For "I" it is "`I,&lt;field 1&gt;,&lt;code&gt;". Either form then
        /// gets ",warning,critical~" appended. For example, record "I,7,C,..." with warning 60 and
        /// critical 30 gives "`I,7,C,60,30~". Any other type sends nothing.
        /// </summary>
        private void progressBar_DoubleClick(object sender, EventArgs e)
        {
            ProgressBarControl progressBar = sender as ProgressBarControl;

            if (progressBar.Tag != null)
            {
                string[] componentData = progressBar.Tag as string[];

                string componentTitle = componentData[3];

                int warning;
                int.TryParse(componentData[12], out warning);

                int critical;
                int.TryParse(componentData[13], out critical);

                ConfigureDeviceHealthThresholds configureDeviceHealthThresholds = new ConfigureDeviceHealthThresholds(componentTitle, critical, warning);
                if (configureDeviceHealthThresholds.ShowDialog(this) == DialogResult.OK)
                {
                    StringBuilder stringBuilder = new StringBuilder();

                    if ( componentData[0].Equals("E"))
                    {
                        stringBuilder.Append("`X,");
                        stringBuilder.Append(componentData[2]);
                    }
                    else if (componentData[0].Equals("I"))
                    {
                        stringBuilder.Append("`I,");
                        stringBuilder.Append(componentData[1]);
                        stringBuilder.Append(",");
                        stringBuilder.Append(componentData[2]);
                    }

                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(",");
                        stringBuilder.Append(configureDeviceHealthThresholds.Warning);
                        stringBuilder.Append(",");
                        stringBuilder.Append(configureDeviceHealthThresholds.Critical);
                        stringBuilder.Append("~");

                        // A "`Y" reply triggers a full refresh so the bar shows the agent's
                        // recalculated state with the new thresholds.
                        m_ReplyDeviceHealth = SendCommand(stringBuilder.ToString());
                        if (m_ReplyDeviceHealth.Equals("`Y"))
                        {
                            RefreshData();
                        }
                        else
                        {
                            string message = string.Format(Properties.Resources.Error_CannotSendCommand, stringBuilder.ToString());
                            GaltarixVRS.Common.MsgBox.ShowError(this, message, Properties.Resources.Caption_DeviceHealth);
                            Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog( "Galtarix VRS Device Health", 
                                                                            message, 
                                                                            EventLogEntryType.Error);
                        }
                    }
                }
            }
        }

        private void simpleButtonClearHistory_Click(object sender, EventArgs e)
        {
            // Button2 makes the second button the default, so pressing Enter does not clear the
            // history.
            if (GaltarixVRS.Common.MsgBox.AskQuestion(Properties.Resources.Question_ClearHistory, Properties.Resources.Caption_DeviceHealth, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // A false result from ClearHistoryFiles is always reported as a pipe connection
                // error, whether the connect failed or the agent rejected the command.
                if (ClearHistoryFiles())
                {
                    GaltarixVRS.Common.MsgBox.ShowInformation(this, Properties.Resources.Info_HistoryFilesCleared, Properties.Resources.Caption_DeviceHealth);
                    RefreshData();
                }
                else
                {
                    GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_CannotConnectPipe, Properties.Resources.Caption_DeviceHealth);
                    Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog( "Galtarix VRS Device Health",
                                                                    Properties.Resources.Error_CannotConnectPipe,
                                                                    EventLogEntryType.Error);
                }
            }
        }

        private void checkEditEnableTargetSheet_CheckedChanged(object sender, EventArgs e)
        {
            // Runs whenever the box changes, whether the user or code changed it, including the
            // assignments in LoadSettings and the Click handler.
            m_EnableTargetSheetProcessing = checkEditEnableTargetSheet.Checked;
        }

        private void checkEditEnableTargetSheet_Click(object sender, EventArgs e)
        {
            // The requested state is the opposite of the last value copied from the box. On
            // success the box is set to that state explicitly, and its CheckedChanged handler then
            // updates the flag; on failure this handler does not set the box.
            bool enableAnalysis = !m_EnableTargetSheetProcessing;
            if (ProcessTargetSheetCommand(enableAnalysis))
            {
                string message = enableAnalysis ? Properties.Resources.Info_TargetSheetEnabled : Properties.Resources.Info_TargetSheetDisabled;
                GaltarixVRS.Common.MsgBox.ShowInformation(this, message, Properties.Resources.Caption_DeviceHealth);
                checkEditEnableTargetSheet.Checked = enableAnalysis;
            }
            else
            {
                GaltarixVRS.Common.MsgBox.ShowError(this, Properties.Resources.Error_CannotConnectPipe, Properties.Resources.Caption_DeviceHealth);
                Galtarix.VRS.UI.Common.Utilities.Commons.WriteToEventLog( "Galtarix VRS Device Health",
                                                                Properties.Resources.Error_CannotConnectPipe,
                                                                EventLogEntryType.Error);
            }
        }
    }
}
