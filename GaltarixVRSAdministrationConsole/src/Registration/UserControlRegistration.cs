/*
 * Runs the product registration page, which first requires the license agreement to be accepted
 * and then lets the user register online, register by typing a code, or put registration off. The
 * host fills in identity and product values through write-only properties and LicenseManager, then
 * shows the control. Each time the control becomes visible, UserControlRegistration_VisibleChanged
 * reads the OEM state and EULA status from KAdminServices again and rebuilds which controls are
 * shown and editable. Online and typed-code registration both finish in CompleteRegistration,
 * while failed attempts and deferrals call KAdminServices.SkipRegistration. The m_Registered,
 * m_RegisterLater and m_RegisterAttempted flags feed AllowClose, which decides whether the host
 * may close the dialog.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galtarix.GaltarixLicensing.KLC;
using Galtarix.GaltarixLicensing.KLC.com.galtarix.activate;
using Galtarix.VRS.Administration.Console.Licensing;
using Galtarix.VRS.Administration.Console.Registration.Properties;
using Galtarix.VRS.UI.Common.Utilities;
using GaltarixVRS.Common;

namespace Galtarix.VRS.Administration.Console.Registration
{
    public partial class UserControlRegistration : XtraUserControl
    {
        // event handler declarations
        public delegate void UpdateLicenseState(bool updateNow, bool mayShowErrors);
        /// <summary>
        /// Called by CompleteRegistration with (false, false) after a successful registration so
        /// the owner can refresh its license display; it may stay null.
        /// </summary>
        public UpdateLicenseState updateLicenseState;
        public delegate void CloseDialog();
        /// <summary>
        /// Invoked only from the Register Later flow, and only when the control was opened from
        /// VRS; it may stay null.
        /// </summary>
        public CloseDialog closeDialog;

        #region Private fields

        /// <summary>
        /// These fields hold what the host passes in through the setters below.
        /// UserControlRegistration_VisibleChanged copies them into the text boxes, and
        /// ValidateUserInfo overwrites the identity fields with the trimmed box contents.
        /// </summary>
        private string m_UserName = string.Empty;
        private string m_Company = string.Empty;
        private string m_Email = string.Empty;
        private string m_OEMName = string.Empty;
        private string m_VrsVersion = string.Empty;
        private string m_Scanner = string.Empty;
        private string m_MachineID = string.Empty;
        /// <summary>
        /// Filled from the online server's out parameter, from the typed code, or from the host. It
        /// is shown read-only once registered.
        /// </summary>
        private string m_RegistrationCode = string.Empty;
        private string m_RegistrationName = string.Empty;
        /// <summary>
        /// Receives the server's registration string from RegisterVrsOem; nothing else in this
        /// class reads it.
        /// </summary>
        private string m_RegistrationString = string.Empty;
        private int m_GraceDaysLeft;
        private bool m_Registered;
        private bool m_CorpReg;
        private bool m_EULAAccepted;
        private bool m_CalledFromVRS;
        /// <summary>
        /// Set after any failed online or typed-code attempt, so AllowClose lets the dialog close
        /// even though registration did not succeed.
        /// </summary>
        private bool m_RegisterAttempted;
        private bool m_RegisterLater;
        /// <summary>
        /// Only a starting value: it is replaced with KAdminServices.GetOEMState() every time the
        /// control becomes visible. States ranked above OEMSTATE_THIRD_PARTY turn Register Later
        /// into an information-only button.
        /// </summary>
        private OEMState m_OEMState = OEMState.OEMSTATE_OEM_REGISTERED;
        /// <summary>
        /// Used only to work out the expected code when a code is typed in. When it is null,
        /// GetRegistrationCode returns an empty string.
        /// </summary>
        private LicenseMgr m_LicenseManager;
        // scale necessary controls one time only at first time of show
        private bool m_bResizerOnce = false;
        #endregion

        #region Properties

        public string UserName
        {
            set { m_UserName = value; }
        }

        public string Company
        {
            set { m_Company = value; }
        }

        public string Email
        {
            set { m_Email = value; }
        }

        public string VrsVersion
        {
            set { m_VrsVersion = value; }
        }

        public string OEMName
        {
            set { m_OEMName = value; }
        }

        public string Scanner
        {
            set { m_Scanner = value; }
        }

        public string MachineID
        {
            // Keeps only the first 8 characters, so the value must be at least 8 long or Substring
            // throws ArgumentOutOfRangeException. Example: "1A2B3C4D99" is stored as "1A2B3C4D".
            set { m_MachineID = value.Substring(0, 8); }
        }

        public string RegistrationCode
        {
            set { m_RegistrationCode = value; }
        }

        public string RegistrationName
        {
            set { m_RegistrationName = value; }
        }

        public int GraceDaysLeft
        {
            set { m_GraceDaysLeft = value; }
        }

        public bool Registered
        {
            set { m_Registered = value; }
        }

        public bool CorporateRegistration
        {
            set { m_CorpReg = value; }
        }

        public bool EULAAccepted
        {
            get { return m_EULAAccepted; }
        }

        public bool CalledFromVRS
        {
            set { m_CalledFromVRS = value; }
        }

        public LicenseMgr LicenseManager
        {
            set { m_LicenseManager = value; }
        }

        private bool AllowClose
        {
            // True once registration succeeded, was deliberately put off, or was attempted and
            // failed.
            get { return m_Registered || m_RegisterLater || m_RegisterAttempted; }
        }

        #endregion

        #region Public methods

        public UserControlRegistration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns 0 when the code matches and has been stored as a corporate registration. It
        /// returns -1 when the name or code is null or empty, -2 when no expected code could be
        /// computed (for example, when licenseMgr is null), and -3 when the codes differ.
        /// </summary>
        public int RegisterCorporateCode(string regName, string regCode, LicenseMgr licenseMgr)
        {
            int result = 0;

            if (string.IsNullOrEmpty(regName) || string.IsNullOrEmpty(regCode))
            {
                result = -1;
            }
            else
            {
                string rcode = GetRegistrationCode(regName, licenseMgr);
                // The comparison ignores case because both sides are upper-cased; "ab12cd34"
                // matches a computed "AB12CD34". Because regCode is not empty here, an empty rcode
                // can never match, so the -2 branch is reached only after this test fails.
                if (string.Equals(regCode.ToUpper(), rcode.ToUpper()))
                {
                    KAdminServices.SetRegistration(regName, regCode, true);
                }
                else if (string.IsNullOrEmpty(rcode))
                {
                    result = -2;
                }
                else
                {
                    result = -3;
                }
            }

            return result;
        }
        /// <summary>
        /// Called by the host before closing. If the EULA has not been accepted, the user's Yes
        /// answer alone decides. Otherwise the control may close when AllowClose already holds, or
        /// else after the Register Later flow has run.
        /// </summary>
        public bool AllowRegistrationClose()
        {
            bool result = false;

            if (!m_EULAAccepted)
            {
                result = MsgBox.AskQuestion(this, Resources.Question_EULANotAccepted, Resources.Caption_EULA,
                                        MessageBoxDefaultButton.Button2) == DialogResult.Yes;
            }
            else if (AllowClose)
            {
                result = true;
            }
            else
            {
                // The null sender stops the Register Later handler from calling closeDialog
                // itself, so the host gets the decision only through the return value. That value
                // becomes true only if the user confirms both skip prompts. In the OEM state
                // branch, only information is shown and false comes back.
                simpleButtonRegisterLater_Click(null, new EventArgs());
                result = AllowClose;
            }

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies the trimmed box contents into the fields before checking them, so the fields
        /// change even when validation fails. At most one error is shown, checking for empty fields
        /// first and then the email format.
        /// </summary>
        private bool ValidateUserInfo()
        {
            bool result = false;

            m_UserName = textName.Text.Trim();
            m_Company = textCompany.Text.Trim();
            m_Email = textEmail.Text.Trim();
            m_RegistrationCode = textRegistrationCode.Text.Trim();

            if (string.IsNullOrEmpty(m_UserName) ||
                string.IsNullOrEmpty(m_Company) ||
                string.IsNullOrEmpty(m_Email))
            {
                MsgBox.ShowError(this, Resources.Error_UserIdentificationIncomplete, Resources.Caption_Register);
            }
            else if (!LicenseUtils.ValidEmailAddress(m_Email))
            {
                MsgBox.ShowError(this, Resources.Error_EmailAddressInvalid, Resources.Caption_Register);
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string instead of calling through a null manager; RegisterCorporateCode
        /// and the Enter-key check both rely on that.
        /// </summary>
        private string GetRegistrationCode(string regText, LicenseMgr licenseMgr)
        {
            if (licenseMgr != null)
            {
                return licenseMgr.GetRegistrationCode(regText);
            }
            else
            {
                return string.Empty;
            }
        }

        private void CompleteRegistration()
        {
            // The registration name is built as company, then user; company "C" and user "U" give
            // "C - U". UserControlRegistration_VisibleChanged later shows it in
            // labelRegisteredToValue.
            m_RegistrationName = string.Format("{0} - {1}", m_Company, m_UserName);

            KAdminServices.SetUserIdent(m_UserName, m_Company, m_Email, true);
            // m_CorpReg is passed through, so a registration done here keeps the corporate flag
            // the host set.
            KAdminServices.SetRegistration(m_RegistrationName, m_RegistrationCode, m_CorpReg);

            // Setting this before the owner is notified and the page is refreshed makes AllowClose
            // true. It also makes UserControlRegistration_VisibleChanged lock the code box and
            // disable Register Later.
            m_Registered = true;

            String message = String.Format(Resources.Info_RegistrationSuccessful, m_RegistrationCode);
            MsgBox.ShowInformation(this, message, Resources.Caption_RegistrationSuccessful);

            if (updateLicenseState != null)
                updateLicenseState(false, false);

            Commons.WriteToEventLog("Galtarix VRS Registration", message, EventLogEntryType.Information);
        }

        /// <summary>
        /// The grace-period label is hidden whatever the argument is.
        /// </summary>
        private void ShowHideRegistrationUI(bool show)
        {
            groupUserIdentification.Visible = show;
            groupProductIdent.Visible = show;
            simpleButtonRegisterOnline.Visible = show;
            simpleButtonRegisterPhone.Visible = show;
            simpleButtonRegisterLater.Visible = show;
            labelRegistrationCode.Visible = show;
            textRegistrationCode.Visible = show;
            labelRegisteredTo.Visible = show;
            labelRegisteredToValue.Visible = show;
            labelGracePeriod.Visible = false;
        }

        #endregion

        #region Register Online

        /// <summary>
        /// Does nothing until ValidateUserInfo passes. The server call fills the registration
        /// string, code and error text through out parameters, and on success the page is rebuilt
        /// by calling the visibility handler directly.
        /// </summary>
        private void simpleButtonRegisterOnline_Click(object sender, EventArgs e)
        {
            if (ValidateUserInfo())
            {
                VRSActivationServerInterface activator = new VRSActivationServerInterface();
                string strErrMessage = string.Empty;
                m_RegistrationCode = string.Empty;
                LicError regResult = activator.RegisterVrsOem(m_UserName, m_Company, m_Email, m_OEMName,
                                                              m_VrsVersion, m_Scanner, m_MachineID, textLocale.Text,
                                                              out m_RegistrationString, out m_RegistrationCode,
                                                              out strErrMessage);

                if (regResult == LicError.K3_ERR_NONE)
                {
                    CompleteRegistration();
                    UserControlRegistration_VisibleChanged(sender, e);
                }
                else
                {
                    string strErrCaption = string.Empty;
                    string strRegText = string.Empty;
                    if (regResult == LicError.K3_ERR_CANNOT_CONNECT)
                    {
                        strErrCaption = Resources.Caption_RegisterConnectionFailed;
                        strRegText = string.Format(Resources.Error_RegServerNoConnection, strErrMessage);
                    }
                    else
                    {
                        strErrCaption = Resources.Caption_RegisterFailed;
                        // Error_RegServer takes three values: the error name, a separator and the
                        // server's message. When the server gave no message, the last two are
                        // blank, so no empty second line appears.
                        strRegText = string.IsNullOrEmpty(strErrMessage)
                                         ? string.Format(Resources.Error_RegServer, LicenseUtils.GetEnumString(regResult),
                                                         string.Empty, string.Empty)
                                         : string.Format(Resources.Error_RegServer, LicenseUtils.GetEnumString(regResult),
                                                         Environment.NewLine, strErrMessage);
                    }

                    MsgBox.ShowError(this, strRegText, strErrCaption);
                    Commons.WriteToEventLog("Galtarix VRS Registration", strRegText, EventLogEntryType.Error);

                    // A connection failure also shows a warning and writes a second event-log
                    // entry with the no-internet text, in addition to the error above.
                    if (regResult == LicError.K3_ERR_CANNOT_CONNECT)
                    {
                        MsgBox.ShowWarning(this, Resources.Message_RegisterNoInternetConnection,
                            Resources.Caption_RegisterNoInternetConnection);
                        Commons.WriteToEventLog("Galtarix VRS Registration", Resources.Message_RegisterNoInternetConnection,
                            EventLogEntryType.Warning);
                    }

                    // Every failed online attempt is recorded as skipped and marks the attempt, so
                    // the dialog can close afterwards.
                    KAdminServices.SkipRegistration();
                    m_RegisterAttempted = true;
                }

            }
        }

        #endregion

        #region Register by Phone

        /// <summary>
        /// Only shows text with the phone registration details; no state changes.
        /// </summary>
        private void simpleButtonRegisterPhone_Click(object sender, EventArgs e)
        {
            MsgBox.ShowInformation(this, Resources.Info_TSPhoneNumberText, Resources.Caption_Register);
        }

        #endregion

        #region Register Later

        private void simpleButtonRegisterLater_Click(object sender, EventArgs e)
        {
            // Above the third-party state, this button is relabeled as a reason to register, so it
            // only explains the benefits and never skips.
            if ((int)m_OEMState > (int)OEMState.OEMSTATE_THIRD_PARTY)
            {
                MsgBox.ShowInformation(this,
                    string.Format(Resources.Info_RegistrationBenefits, string.Empty, Environment.NewLine),
                    Resources.Caption_Register);
            }
            else if (AllowClose && m_CalledFromVRS)
            {
                if (closeDialog != null)
                    closeDialog();
            }
            else
            {
                bool bRetVal = false;

                // Two confirmations are needed, and both default to the second button.
                // Registration is skipped only when both are answered Yes, and bRetVal records
                // whether the second one was.
                if (MsgBox.AskQuestion(this,
                    string.Format(Resources.Info_RegistrationBenefits,
                        Resources.Info_SkipRegistration + Environment.NewLine + Environment.NewLine,
                        Environment.NewLine + Resources.Question_SkipRegistration),
                    Resources.Caption_Register, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    if (bRetVal = MsgBox.AskQuestion(this, Resources.Question_SkipRegistration_Final,
                                                     Resources.Caption_Register, MessageBoxDefaultButton.Button2) ==
                                  DialogResult.Yes)
                    {
                        KAdminServices.SkipRegistration();
                        m_RegisterLater = true;
                    }
                }

                // Closes only for a real button click (sender is not null) from within VRS after
                // confirmation. AllowRegistrationClose passes null to keep the closing decision
                // for itself.
                if ((m_CalledFromVRS) & bRetVal && sender != null && closeDialog != null)
                    closeDialog();

                UserControlRegistration_VisibleChanged(sender, e);
            }
        }

        #endregion

        #region Register Codes

        private void textRegistrationCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the Enter key triggers the check; other keys type normally, with upper-casing
            // and the 8-character limit set on the box.
            if (e.KeyChar == '\r')
            {
                // The expected code comes from the lower-cased OEM name followed by the
                // 8-character machine ID; OEM "Xyz" and ID "1A2B3C4D" give "xyz1A2B3C4D". The
                // comparison below is exact and case-sensitive against the trimmed box text.
                String strRegistrationCode = GetRegistrationCode(m_OEMName.ToLower(CultureInfo.InvariantCulture) + m_MachineID, m_LicenseManager);

                if (strRegistrationCode.Equals(textRegistrationCode.Text.Trim()))
                {
                    m_RegistrationCode = strRegistrationCode;

                    CompleteRegistration();
                    UserControlRegistration_VisibleChanged(sender, e);
                    return;
                }

                // On a mismatch, the UI thread is held for three seconds under a wait cursor
                // before the error is shown, and the previous cursor is then put back.
                Cursor curOldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                Thread.Sleep(3000);
                Cursor.Current = curOldCursor;

                MsgBox.ShowError(this, Resources.Error_RegistrationFailed, Resources.Caption_RegisterFailed);
                Commons.WriteToEventLog("Galtarix VRS Registration", Resources.Error_RegistrationFailed,
                     EventLogEntryType.Error);

                // As with online failures, a wrong code counts as an attempt and records a skip,
                // so AllowClose becomes true.
                KAdminServices.SkipRegistration();
                m_RegisterAttempted = true;
            }
        }

        #endregion

        #region UserControlRegistration event handlers

        /// <summary>
        /// Also called directly after registration, deferral and EULA acceptance to rebuild the
        /// page. Hiding the control does nothing, because all work happens only while it is
        /// visible.
        /// </summary>
        private void UserControlRegistration_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                VacUtility.AdminLogMethodEnter("UserControlRegistration_VisibleChanged");
                VacUtility.AdminLog("Size {0}x{1}", this.Size.Width, this.Size.Height);
                // The three groups are widened to the control width minus one pixel only on the
                // first visible show, so later resizes by the user or the host are not
                // overwritten.
                if (!m_bResizerOnce)
                {
                    groupUserIdentification.Size = new System.Drawing.Size(this.Size.Width - 1, groupUserIdentification.Size.Height);
                    groupProductIdent.Size = new System.Drawing.Size(this.Size.Width - 1, groupProductIdent.Size.Height);
                    groupSoftwareLicenseAgreement.Size = new System.Drawing.Size(this.Size.Width - 1, groupSoftwareLicenseAgreement.Size.Height);
                    m_bResizerOnce = true;
                }
                VacUtility.AdminLogMethodExit("UserControlRegistration_VisibleChanged");

                // These two values are read again on every show, so the flow below always follows
                // the current stored state, not the starting field values.
                m_OEMState = KAdminServices.GetOEMState();
                m_EULAAccepted = KAdminServices.IsEULAAccepted();

                TooltipHelper.SetSuperTip(textName, Resources.Tooltip_NameField);
                TooltipHelper.SetSuperTip(textCompany, Resources.Tooltip_CompanyField);
                TooltipHelper.SetSuperTip(textEmail, Resources.Tooltip_EmailField);
                TooltipHelper.SetSuperTip(textVrsVersion, Resources.Tooltip_VRSVersionField);
                TooltipHelper.SetSuperTip(textScanner, Resources.Tooltip_ScannerField);
                TooltipHelper.SetSuperTip(textMachineID, Resources.Tooltip_MachineIDField);
                TooltipHelper.SetSuperTip(textLocale, Resources.Tooltip_LocaleField);
                TooltipHelper.SetSuperTip(simpleButtonRegisterOnline, Resources.Tooltip_RegisterOnline);
                TooltipHelper.SetSuperTip(simpleButtonRegisterPhone, Resources.Tooltip_RegisterByPhone);
                TooltipHelper.SetSuperTip(simpleButtonRegisterLater, Resources.Tooltip_RegisterLater);
                TooltipHelper.SetSuperTip(textRegistrationCode, Resources.Tooltip_RegistrationCodeField);
                TooltipHelper.SetSuperTip(simpleButtonViewEULA, Resources.Tooltip_ViewEULA);

                #region Registration dialog 'flow'...

                if (m_EULAAccepted)
                {
                    groupSoftwareLicenseAgreement.Visible = false;

                    ShowHideRegistrationUI(true);

                    textName.Text = m_UserName;
                    textCompany.Text = m_Company;
                    textEmail.Text = m_Email;
                    textVrsVersion.Text = m_VrsVersion;
                    textScanner.Text = m_Scanner;
                    textMachineID.Text = m_MachineID;
                    // The locale is shown as LCID and English culture name, for example "1033;
                    // English (United States)". The online registration sends this text to the
                    // server.
                    textLocale.Text = string.Format("{0}; {1}", CultureInfo.CurrentCulture.LCID.ToString(), CultureInfo.CurrentCulture.EnglishName);

                    textName.Properties.ReadOnly = false;
                    textCompany.Properties.ReadOnly = false;
                    textEmail.Properties.ReadOnly = false;
                    textRegistrationCode.ShowToolTips = true;

                    simpleButtonRegisterLater.Enabled = true;
                    simpleButtonRegisterOnline.Enabled = true;
                    simpleButtonRegisterPhone.Enabled = true;

                    // ShowHideRegistrationUI(true) has just made these visible. They are shown
                    // again only for a corporate registration below.
                    labelRegisteredTo.Visible = false;
                    labelRegisteredToValue.Visible = false;

                    if ((int)m_OEMState > (int)OEMState.OEMSTATE_THIRD_PARTY)
                    {
                        simpleButtonRegisterLater.Text = Resources.ButtonText_WhyRegister;
                        TooltipHelper.SetSuperTip(simpleButtonRegisterLater, Resources.ButtonTooltip_WhyRegister);
                    }

                    // A registered or corporate state fixes the code and disables Register Later.
                    // A corporate registration also locks the identity fields and hides all three
                    // register buttons, leaving only the "registered to" information.
                    if (m_Registered || m_CorpReg)
                    {
                        textRegistrationCode.Text = m_RegistrationCode;
                        labelRegisteredToValue.Text = m_RegistrationName;

                        textRegistrationCode.Properties.ReadOnly = true;
                        textRegistrationCode.ShowToolTips = false;
                        simpleButtonRegisterLater.Enabled = false;

                        if (m_CorpReg)
                        {
                            textName.Properties.ReadOnly = true;
                            textCompany.Properties.ReadOnly = true;
                            textEmail.Properties.ReadOnly = true;
                            simpleButtonRegisterLater.Visible = false;
                            simpleButtonRegisterOnline.Visible = false;
                            simpleButtonRegisterPhone.Visible = false;
                            labelRegisteredTo.Visible = true;
                            labelRegisteredToValue.Visible = true;
                        }
                    }
                }
                else
                {
                    // Until the EULA is accepted, only the agreement group is shown, docked to the
                    // top, and every registration control is hidden.
                    groupSoftwareLicenseAgreement.Visible = true;
                    groupSoftwareLicenseAgreement.Dock = DockStyle.Top;

                    ShowHideRegistrationUI(false);
                }

                #endregion
            }
        }

        private void simpleButtonViewEULA_Click(object sender, EventArgs e)
        {
            // Show license agreement            
            EULAForm form = new EULAForm();
            // Shown modeless and owned by the top-level window, so it does not block the
            // registration page.
            form.Show(this.TopLevelControl);
        }

        /// <summary>
        /// Runs on any change of the check box, including unchecking. It stores acceptance, then
        /// rebuilds the page, which hides the agreement group and shows the registration controls.
        /// </summary>
        private void checkEditAcceptEULA_CheckedChanged(object sender, EventArgs e)
        {
            KAdminServices.EULAAccepted();
            MsgBox.ShowInformation(this, Resources.Info_EULAAccepted, Resources.Caption_EULA);
            Commons.WriteToEventLog("Galtarix VRS Registration", Resources.Info_EULAAccepted, EventLogEntryType.Information);

            UserControlRegistration_VisibleChanged(sender, e);
        }

        #endregion

        #region UserControl methods

        public void LoadSettings()
        {
        }

        public void SaveSettings()
        {
        }

        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and may be null when none were created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
