/*
 * Fills the license tab of the Actions dialog from the loaded license details and handles the SMS,
 * portal, WordPress and SMTP-provider buttons. LoadLicenseDetails first resets the status, renew
 * and download widgets to hidden and the version and changelog widgets to shown, then reveals only
 * what the status from Utils.GetLicenseStatus calls for. Each variables button opens a Variables
 * window bound to one text field or text view. The Twilio test gets two numbers from a SendTestSMS
 * dialog, saves settings, then runs the platform's documentburster script with the filtered
 * numbers through RunScript.
 */
namespace DocumentBurster {
    
    
    public partial class Actions : Gtk.Dialog {
        
        /// <summary>
        /// The branches below only ever switch widgets on, so without this reset a button shown for
        /// an earlier status would stay visible when the details are reloaded.
        /// </summary>
        private void LoadLicenseDetails() {
            this.btnLicenseDemo.Visible = false;
            this.btnLicenseActive.Visible = false;
            this.btnLicenseInvalid.Visible = false;
            this.btnLicenseExpired.Visible = false;
            this.lblRenew.Visible = false;
            this.txtRenewLink.Visible = false;
            this.lblDownload.Visible = false;
            this.txtDownload.Visible = false;
            this.lblVersion.Visible = true;
            this.txtVersion.Visible = true;
            this.changeLog.Visible = true;
            this.scrolledChangeLog.Visible = true;
            this.lblChangeLog.Visible = true;
            // Load runs before any read of licenseInfo, since every value shown below comes from
            // it.
            this.licenseDetails.Load();
            string key = GetNormalizedValue(this.licenseDetails.licenseInfo.license.key);
            // A null or empty normalized key leaves whatever is already in the key field instead
            // of blanking it.
            if (key != null && key.Length > 0) {
                this.txtKey.Text = key;
            }
            this.txtCustomerName.LabelProp = GetNormalizedValue(this.licenseDetails.licenseInfo.license.customername);
            string status = this.licenseDetails.licenseInfo.license.status;
            // A status that matches none of the four strings leaves every status button hidden,
            // but still takes the non-demo branch below.
            if (Utils.GetLicenseStatus(status) == "valid") {
                this.btnLicenseActive.Visible = true;
            }
            if (Utils.GetLicenseStatus(status) == "invalid") {
                this.btnLicenseInvalid.Visible = true;
            }
            if (Utils.GetLicenseStatus(status) == "expired") {
                this.btnLicenseExpired.Visible = true;
                this.lblRenew.Visible = true;
                this.txtRenewLink.Visible = true;
            }
            // Only demo hides the version and changelog widgets; every other status, including
            // unrecognised ones, relabels the license button and shows version information.
            if (Utils.GetLicenseStatus(status) == "demo") {
                this.btnLicenseDemo.Visible = true;
                this.lblVersion.Visible = false;
                this.txtVersion.Visible = false;
                this.changeLog.Visible = false;
                this.scrolledChangeLog.Visible = false;
                this.lblChangeLog.Visible = false;
            } else {
                this.btnLicense.Label = CHECK_LICENSE_LABEL;
                string latestVersion = GetNormalizedValue(this.licenseDetails.licenseInfo.license.latestversion);
                if (latestVersion == null || latestVersion.Length == 0) {
                    latestVersion = "--.--.--";
                }
                // The comparison uses the raw latestversion, while the placeholder applies only to
                // the displayed text. If the installed version is 7.1 and latestversion is 7.1,
                // the label reads "You have the latest version (7.1)"; otherwise both versions are
                // shown and the download link appears.
                if (this.config.documentburster.settings.version == this.licenseDetails.licenseInfo.license.latestversion) {
                    this.txtVersion.LabelProp = "You have the latest version (" + latestVersion + ")";
                } else {
                    this.txtVersion.LabelProp = "Latest version is " + latestVersion + " (You have " + this.config.documentburster.settings.version + ")";
                    this.lblDownload.Visible = true;
                    this.txtDownload.Visible = true;
                }
                this.changeLog.Buffer.Text = GetNormalizedValue(this.licenseDetails.licenseInfo.license.changelog);
            }
        }
        
        protected void OnBtnSMSTextVariablesPressed(object sender, System.EventArgs e) {
            // Passes null as the target field and attaches the SMS message text view through
            // SetTextView, unlike the other variables buttons, which bind an entry directly in the
            // constructor.
            Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, null, this.numberOfUserVariables);
            variables.SetTextView(this.txtSMSMessage);
            variables.Show();
        }
        
        protected void OnBtnSMSFromNumberVariablesPressed(object sender, System.EventArgs e) {
            Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, this.txtFromTelephoneNumber, this.numberOfUserVariables);
            variables.Show();
        }
        
        protected void OnBtnSMSToNumberVariablesPressed(object sender, System.EventArgs e) {
            Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, this.txtToTelephoneNumber, this.numberOfUserVariables);
            variables.Show();
        }
        
        protected void OnBtnTestTwilioPressed(object sender, System.EventArgs e) {
            SendTestSMS sendTestSMS = new SendTestSMS();
            // Both numbers are read before Destroy, while the dialog still exists.
            int response = sendTestSMS.Run();
            string fromTelephoneNumber = sendTestSMS.FromTelephoneNumber;
            string toTelephoneNumber = sendTestSMS.ToTelephoneNumber;
            sendTestSMS.Destroy();
            if (response == (int)Gtk.ResponseType.Ok) {
                // Any response other than Ok skips both saving and running the command.
                SaveSettings();
                string command;
                if (Utils.IsUnixLinuxOS()) {
                    command = "documentburster.sh ";
                } else {
                    command = "documentburster.bat ";
                }
                // Each number is filtered before being placed on the command line, so "+1 (555)
                // 010-0199" becomes "+1555010-0199": spaces and parentheses are dropped, while the
                // plus, digits and hyphen are kept.
                command = command + "-ctwlc -from " + KeepSafeArgumentCharacters(fromTelephoneNumber) + " -to " + KeepSafeArgumentCharacters(toTelephoneNumber);
                RunScript(command, "SMS command completed.", false);
            }
        }
        
        /// <summary>
        /// Keeps only characters that char.IsLetterOrDigit accepts (including non-Latin letters and
        /// digits) plus '+', '-', '.' and '_'. Null returns an empty string, and so does a value
        /// made only of other characters, which leaves an empty argument after -from or -to.
        /// </summary>
        private static string KeepSafeArgumentCharacters(string value) {
            if (value == null) {
                return string.Empty;
            }
            System.Text.StringBuilder safe = new System.Text.StringBuilder();
            foreach (char c in value) {
                if (char.IsLetterOrDigit(c) || c == '+' || c == '-' || c == '.' || c == '_') {
                    safe.Append(c);
                }
            }
            return safe.ToString();
        }
        
        protected void OnBtnDocumentBursterPortalVariablesPressed(object sender, System.EventArgs e) {
            Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, this.txtDocumentBursterPortalCommand, this.numberOfUserVariables);
            variables.Show();
        }
        
        protected void OnBtnWordPressCommandVariablesPressed(object sender, System.EventArgs e) {
            Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, this.txtWordPressCommand, this.numberOfUserVariables);
            variables.Show();
        }
        
        /// <summary>
        /// This and the other provider buttons below only show an information message and change no
        /// SMTP settings.
        /// </summary>
        protected void OnBtnLoadMandrillSMTPPressed(object sender, System.EventArgs e) {
            Utils.ShowMessage(this, Gtk.MessageType.Info, Gtk.ButtonsType.Ok, "DocumentBurster works with Mandrill email provider. Check DocumentBurster documentation for the correct Mandrill SMTP configuration.");
        }
        
        protected void OnBtnLoadSendGridSMTPPressed(object sender, System.EventArgs e) {
            Utils.ShowMessage(this, Gtk.MessageType.Info, Gtk.ButtonsType.Ok, "DocumentBurster works with SendGrid email provider. Check DocumentBurster documentation for the correct SendGrid SMTP configuration.");
        }
        
        protected void OnBtnLoadMailGunSMTPPressed(object sender, System.EventArgs e) {
            Utils.ShowMessage(this, Gtk.MessageType.Info, Gtk.ButtonsType.Ok, "DocumentBurster works with MailGun email provider. Check DocumentBurster documentation for the correct MailGun SMTP configuration.");
        }
        
        protected void OnBtnLoadOffice365SMTPPressed(object sender, System.EventArgs e) {
            Utils.ShowMessage(this, Gtk.MessageType.Info, Gtk.ButtonsType.Ok, "DocumentBurster works with Microsoft Office 365 email provider. Check DocumentBurster documentation for the correct Office 365 SMTP configuration.");
        }
        
        protected void OnBtnLoadGoogleAppsSMTPPressed(object sender, System.EventArgs e) {
            Utils.ShowMessage(this, Gtk.MessageType.Info, Gtk.ButtonsType.Ok, "DocumentBurster works with Google Apps email provider. Check DocumentBurster documentation for the correct Google Apps SMTP configuration.");
        }
    }
}
