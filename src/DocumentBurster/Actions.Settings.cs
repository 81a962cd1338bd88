/*
 * Moves settings between the config object and the Actions dialog's widgets, and builds the
 * navigation tree for the current screen. LoadSettings loads the template file at
 * currentTemplateFilePath into config, then either fills the configuration widgets or restyles the
 * option labels on the burst screen, depending on currentScreen. SaveSettings does the reverse: it
 * copies the widgets into config, saves to the same path, and calls LoadSettings again so the
 * dialog shows what was written. FillTree swaps in a new tree model for the current screen and
 * selects its first row through OnConfigTreeClickEvent. The methods share config, currentScreen,
 * currentTemplateFilePath, currentTemplateName and the cached label texts.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using Mono.Unix;
using Gtk;
using Gdk;

namespace DocumentBurster
{
	public partial class Actions : Gtk.Dialog
	{
		/// <summary>
		/// Refreshes the dialog from the template file. Only the ConfigScreen and BurstScreen
		/// branches touch widgets; other screens reach only the load, the user-variable count and
		/// LoadLicenseDetails.
		/// </summary>
		private void LoadSettings()
		{
			// Loading happens before either branch reads config, so widgets are filled from the
			// file at currentTemplateFilePath and not from values edited earlier in the dialog.
			config.Load(currentTemplateFilePath);

			// TryParse sets numberOfUserVariables to 0 on any failure. For example, "5" gives 5,
			// while "abc", an empty string or null all give 0.
			Int32.TryParse(config.documentburster.settings.numberofuservariables, out numberOfUserVariables);

			if (currentScreen.Equals(ActionsScreen.ConfigScreen)) 
			{ 
				txtBurstFileName.Text = GetNormalizedValue(config.documentburster.settings.burstfilename);
				txtDefaultMergeFileName.Text = GetNormalizedValue(config.documentburster.settings.mergefilename);
				txtOutputFolder.Text = GetNormalizedValue(config.documentburster.settings.outputfolder);
				txtBackupFolder.Text = GetNormalizedValue(config.documentburster.settings.backupfolder);
				txtQuarantineFolder.Text = GetNormalizedValue(config.documentburster.settings.quarantinefolder);
				txtPollFolder.Text = GetNormalizedValue(config.documentburster.settings.pollfolder);

				// On the server edition the poll folder controls are hidden. FillTree also leaves
				// out the poll folder row on the burst screen in this case.
				if (Utils.IsDocumentBursterServer())
				{
					txtPollFolder.Hide();
					lblConfigPollFolder.Hide();
					lblPollLocalFolders.Hide();
					btnConfigPollFolder.Hide();
				}	
				
				chkDeliverBurstReports.Active = config.documentburster.settings.sendfiles;
				chkDeleteBursted.Active = config.documentburster.settings.deletefiles;
				chkQuarantined.Active = config.documentburster.settings.quarantinefiles;
				chkHTML.Active = config.documentburster.settings.htmlemail;	
				txtSenderName.Text = GetNormalizedValue(config.documentburster.settings.emailserver.name);
				txtSenderEmailAddress.Text = GetNormalizedValue(config.documentburster.settings.emailserver.fromaddress);
				txtHost.Text = GetNormalizedValue(config.documentburster.settings.emailserver.host);
				txtUserName.Text = GetNormalizedValue(config.documentburster.settings.emailserver.userid);
				txtPassword.Text = GetNormalizedValue(config.documentburster.settings.emailserver.userpassword);
				txtPort.Text = GetNormalizedValue(config.documentburster.settings.emailserver.port);
				chkSSL.Active = config.documentburster.settings.emailserver.usessl;
				chkTLS.Active = config.documentburster.settings.emailserver.usetls;

				// Both copy checkboxes are reset to unchecked and visible on every load, because
				// an earlier load may have hidden them. Without the reset, a checkbox hidden once
				// would stay hidden after the sender values change.
				chkTestEmailServerCopyFromName.Active = false;
				chkTestEmailServerCopyFromName.Visible = true;
				chkTestEmailServerCopyFromEmailAddress.Active = false;
				chkTestEmailServerCopyFromEmailAddress.Visible = true;

				// The "Use ..." checkbox appears only when the sender name is not the "From Name"
				// placeholder and differs from the quality assurance server's name. For example,
				// "Sales" against "Test" gives the label "Use Sales"; equal names hide it. The
				// placeholder test reads the normalized text box, but the difference test compares
				// the raw config values.
				if (txtSenderName.Text != "From Name" && config.documentburster.settings.emailserver.name != config.documentburster.settings.qualityassurance.emailserver.name) 
					chkTestEmailServerCopyFromName.Label = "Use " + txtSenderName.Text;
				else
					chkTestEmailServerCopyFromName.Hide();

				if (txtSenderEmailAddress.Text != "from@emailaddress.com" && config.documentburster.settings.emailserver.fromaddress != config.documentburster.settings.qualityassurance.emailserver.fromaddress) 
					chkTestEmailServerCopyFromEmailAddress.Label = "Use " + txtSenderEmailAddress.Text;
				else
					chkTestEmailServerCopyFromEmailAddress.Hide();

				txtTo.Text = GetNormalizedValue(config.documentburster.settings.emailsettings.to);
				txtCC.Text = GetNormalizedValue(config.documentburster.settings.emailsettings.cc);
				txtBCC.Text = GetNormalizedValue(config.documentburster.settings.emailsettings.bcc);
				txtSubject.Text = GetNormalizedValue(config.documentburster.settings.emailsettings.subject);
				txtMessage.Buffer.Text = GetNormalizedValue(config.documentburster.settings.emailsettings.text);
				txtHTMLMessage.Buffer.Text = GetNormalizedValue(config.documentburster.settings.emailsettings.html);
				txtUploadCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.ftpcommand);
				txtFileShareCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.filesharecommand);
				txtFTPsCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.ftpscommand);
				txtSFTPCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.sftpcommand);
				txtHTTPCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.httpcommand);
				txtDocumentBursterPortalCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.portalcommand);
				txtWordPressCommand.Text = GetNormalizedValue(config.documentburster.settings.uploadsettings.wordpresscommand);	
				txtTwilioSID.Text = GetNormalizedValue(config.documentburster.settings.smssettings.twilio.accountsid);
				txtTwilioAuthToken.Text = GetNormalizedValue(config.documentburster.settings.smssettings.twilio.authtoken);
				txtFromTelephoneNumber.Text = GetNormalizedValue(config.documentburster.settings.smssettings.fromtelephonenumber);
				txtToTelephoneNumber.Text = GetNormalizedValue(config.documentburster.settings.smssettings.totelephonenumber);
				txtSMSMessage.Buffer.Text = GetNormalizedValue(config.documentburster.settings.smssettings.text);
				// The quality assurance server fields are assigned straight from config, without
				// GetNormalizedValue.
				txtTestServerSenderName.Text = config.documentburster.settings.qualityassurance.emailserver.name;
				txtTestServerSenderEmailAddress.Text = config.documentburster.settings.qualityassurance.emailserver.fromaddress;
				txtTestServerHost.Text = config.documentburster.settings.qualityassurance.emailserver.host;
				txtTestServerUserName.Text = config.documentburster.settings.qualityassurance.emailserver.userid;
				txtTestServerPassword.Text = config.documentburster.settings.qualityassurance.emailserver.userpassword;
				txtTestServerPort.Text = config.documentburster.settings.qualityassurance.emailserver.port;
				chkTestServerSSL.Active = config.documentburster.settings.qualityassurance.emailserver.usessl;
				chkTestServerTLS.Active = config.documentburster.settings.qualityassurance.emailserver.usetls;
				LoadAttachments();
				txtStartDelimiterBurstToken.Text = GetNormalizedValue(config.documentburster.settings.bursttokendelimiters.start);
				txtEndDelimiterBurstToken.Text = GetNormalizedValue(config.documentburster.settings.bursttokendelimiters.end);
				txtNumberUserVariables.Text = GetNormalizedValue(config.documentburster.settings.numberofuservariables);
				txtNumberDistributionThreads.Text = GetNormalizedValue(config.documentburster.settings.concurrentdistributionthreads);
				txtSleepTime.Text = GetNormalizedValue(config.documentburster.settings.delayeachdistributionby);
				chkReuseToken.Active = config.documentburster.settings.reusetokenswhennotfound;
				chkAllowLocalAdresses.Active = config.documentburster.settings.allowlocalemailaddresses;
				// Both radio buttons are set from the one flag. SaveSettings reads back only
				// rbIfFailsHalt.
				rbIfFailsHalt.Active = config.documentburster.settings.failjobifanydistributionfails;
				rbIfFailsContinue.Active = !config.documentburster.settings.failjobifanydistributionfails;
			}
			else if (currentScreen.Equals(ActionsScreen.BurstScreen))
			{ 
				txtMergedFileName.Text = GetNormalizedValue(config.documentburster.settings.mergefilename);
				txtPollFolderPath.Text = GetNormalizedValue(config.documentburster.settings.pollfolder);

				// Each label's original text is cached only on the first burst-screen load, before
				// any markup is applied. Without the cache, a later load would read back the
				// struck-through markup and wrap it again instead of restoring the plain text.
				if (labelDeliver == null) labelDeliver = lblDeliverBurstBurst.LabelProp;
				if (labelDelete == null) labelDelete = lblDeleteBurstedBurst.LabelProp;
				if (labelQuarantine == null) labelQuarantine = lblQuarantinedBurst.LabelProp;

				// When delivery is off, the matching label on each of the burst, merge, poll and
				// run-test pages is shown struck through. UseMarkup is switched together with the
				// text, so the plain text is never parsed as markup.
				if (config.documentburster.settings.sendfiles == false)
				{
					lblDeliverBurstBurst.UseMarkup = true;
					lblDeliverBurstBurst.LabelProp = GetDisabledOptionMarkup(labelDeliver);

					lblDeliverBurstMerge.UseMarkup = true;
					lblDeliverBurstMerge.LabelProp = GetDisabledOptionMarkup(labelDeliver);

					lblDeliverBurstPoll.UseMarkup = true;
					lblDeliverBurstPoll.LabelProp = GetDisabledOptionMarkup(labelDeliver);

					lblDeliverBurstRunTest.UseMarkup = true;
					lblDeliverBurstRunTest.LabelProp = GetDisabledOptionMarkup(labelDeliver);
				}
				else
				{
					lblDeliverBurstBurst.UseMarkup = false;
					lblDeliverBurstBurst.LabelProp = labelDeliver;

					lblDeliverBurstMerge.UseMarkup = false;
					lblDeliverBurstMerge.LabelProp = labelDeliver;

					lblDeliverBurstPoll.UseMarkup = false;
					lblDeliverBurstPoll.LabelProp = labelDeliver;

					lblDeliverBurstRunTest.UseMarkup = false;
					lblDeliverBurstRunTest.LabelProp = labelDeliver;
				}

				// Applies the same strike-through rule to the delete-after-burst labels, driven by
				// deletefiles.
				if (config.documentburster.settings.deletefiles == false)
				{
					lblDeleteBurstedBurst.UseMarkup = true;
					lblDeleteBurstedBurst.LabelProp = GetDisabledOptionMarkup(labelDelete);

					lblDeleteBurstedMerge.UseMarkup = true;
					lblDeleteBurstedMerge.LabelProp = GetDisabledOptionMarkup(labelDelete);

					lblDeleteBurstedPoll.UseMarkup = true;
					lblDeleteBurstedPoll.LabelProp = GetDisabledOptionMarkup(labelDelete);

					lblDeleteBurstedRunTest.UseMarkup = true;
					lblDeleteBurstedRunTest.LabelProp = GetDisabledOptionMarkup(labelDelete);
				}
				else
				{
					lblDeleteBurstedBurst.UseMarkup = false;
					lblDeleteBurstedBurst.LabelProp = labelDelete;

					lblDeleteBurstedMerge.UseMarkup = false;
					lblDeleteBurstedMerge.LabelProp = labelDelete;

					lblDeleteBurstedPoll.UseMarkup = false;
					lblDeleteBurstedPoll.LabelProp = labelDelete;

					lblDeleteBurstedRunTest.UseMarkup = false;
					lblDeleteBurstedRunTest.LabelProp = labelDelete;
				}

				// Applies the same strike-through rule to the quarantine labels, driven by
				// quarantinefiles.
				if (config.documentburster.settings.quarantinefiles == false)
				{
					lblQuarantinedBurst.UseMarkup = true;
					lblQuarantinedBurst.LabelProp = GetDisabledOptionMarkup(labelQuarantine);

					lblQuarantinedMerge.UseMarkup = true;
					lblQuarantinedMerge.LabelProp = GetDisabledOptionMarkup(labelQuarantine);

					lblQuarantinedPoll.UseMarkup = true;
					lblQuarantinedPoll.LabelProp = GetDisabledOptionMarkup(labelQuarantine);

					lblQuarantinedRunTest.UseMarkup = true;
					lblQuarantinedRunTest.LabelProp = GetDisabledOptionMarkup(labelQuarantine);
				}
				else
				{
					lblQuarantinedBurst.UseMarkup = false;
					lblQuarantinedBurst.LabelProp = labelQuarantine;

					lblQuarantinedMerge.UseMarkup = false;
					lblQuarantinedMerge.LabelProp = labelQuarantine;

					lblQuarantinedPoll.UseMarkup = false;
					lblQuarantinedPoll.LabelProp = labelQuarantine;

					lblQuarantinedRunTest.UseMarkup = false;
					lblQuarantinedRunTest.LabelProp = labelQuarantine;
				}
			}
						
			// Runs after either branch, and for any other screen too.
			LoadLicenseDetails();
		}

		/// <summary>
		/// Writes the dialog back to storage. The templates screen has its own save path; every
		/// other screen copies the configuration widgets into config.
		/// </summary>
		private void SaveSettings()
		{
			if (currentScreen.Equals(ActionsScreen.ConfigurationTemplatesScreen)) 
			{
				// The template list is refilled after saving, so it matches what
				// SaveConfigurationTemplates wrote.
				SaveConfigurationTemplates();
				FillConfigurationTemplatesList();
			}
			else
			{
				// This branch runs for any screen other than the templates screen, and it always
				// reads the configuration widgets.
				config.documentburster.settings.burstfilename = txtBurstFileName.Text;
				config.documentburster.settings.mergefilename = txtDefaultMergeFileName.Text;
				config.documentburster.settings.outputfolder = txtOutputFolder.Text;
				config.documentburster.settings.backupfolder = txtBackupFolder.Text;
				config.documentburster.settings.quarantinefolder = txtQuarantineFolder.Text;
				config.documentburster.settings.pollfolder = txtPollFolder.Text;
				config.documentburster.settings.sendfiles = chkDeliverBurstReports.Active;
				config.documentburster.settings.deletefiles = chkDeleteBursted.Active;
				config.documentburster.settings.quarantinefiles = chkQuarantined.Active;
				config.documentburster.settings.htmlemail = chkHTML.Active;
				config.documentburster.settings.emailserver.name = txtSenderName.Text;
				config.documentburster.settings.emailserver.fromaddress = txtSenderEmailAddress.Text;
				config.documentburster.settings.emailserver.host = txtHost.Text;
				config.documentburster.settings.emailserver.userid = txtUserName.Text;
				config.documentburster.settings.emailserver.userpassword = txtPassword.Text;
				config.documentburster.settings.emailserver.port = txtPort.Text;
				config.documentburster.settings.emailserver.usessl = chkSSL.Active;
				config.documentburster.settings.emailserver.usetls = chkTLS.Active;
				config.documentburster.settings.emailsettings.to = txtTo.Text;
				config.documentburster.settings.emailsettings.cc = txtCC.Text;
				config.documentburster.settings.emailsettings.bcc = txtBCC.Text;
				config.documentburster.settings.emailsettings.subject = txtSubject.Text;
				config.documentburster.settings.emailsettings.text = txtMessage.Buffer.Text;
				config.documentburster.settings.emailsettings.html = txtHTMLMessage.Buffer.Text;
				config.documentburster.settings.uploadsettings.ftpcommand = txtUploadCommand.Text;
				config.documentburster.settings.uploadsettings.filesharecommand = txtFileShareCommand.Text;
				config.documentburster.settings.uploadsettings.ftpscommand = txtFTPsCommand.Text;
				config.documentburster.settings.uploadsettings.sftpcommand = txtSFTPCommand.Text;
				config.documentburster.settings.uploadsettings.httpcommand = txtHTTPCommand.Text;
				config.documentburster.settings.uploadsettings.portalcommand = txtDocumentBursterPortalCommand.Text;
				config.documentburster.settings.uploadsettings.wordpresscommand = txtWordPressCommand.Text;
				config.documentburster.settings.smssettings.twilio.accountsid = txtTwilioSID.Text;
				config.documentburster.settings.smssettings.twilio.authtoken = txtTwilioAuthToken.Text;
				config.documentburster.settings.smssettings.fromtelephonenumber = txtFromTelephoneNumber.Text;
				config.documentburster.settings.smssettings.totelephonenumber = txtToTelephoneNumber.Text;
				config.documentburster.settings.smssettings.text = txtSMSMessage.Buffer.Text;
				config.documentburster.settings.qualityassurance.emailserver.name = txtTestServerSenderName.Text;
				config.documentburster.settings.qualityassurance.emailserver.fromaddress = txtTestServerSenderEmailAddress.Text;
				config.documentburster.settings.qualityassurance.emailserver.host = txtTestServerHost.Text;
				config.documentburster.settings.qualityassurance.emailserver.userid = txtTestServerUserName.Text;
				config.documentburster.settings.qualityassurance.emailserver.userpassword = txtTestServerPassword.Text;
				config.documentburster.settings.qualityassurance.emailserver.port = txtTestServerPort.Text;
				config.documentburster.settings.qualityassurance.emailserver.usessl = chkTestServerSSL.Active;
				config.documentburster.settings.qualityassurance.emailserver.usetls = chkTestServerTLS.Active;
				// SaveAttachments is called between the quality assurance fields and the
				// delimiters, mirroring where LoadAttachments sits in LoadSettings.
				SaveAttachments();
				config.documentburster.settings.bursttokendelimiters.start = txtStartDelimiterBurstToken.Text;
				config.documentburster.settings.bursttokendelimiters.end = txtEndDelimiterBurstToken.Text;
				// Stored as the raw text. The integer copy in numberOfUserVariables is refreshed
				// only when LoadSettings runs the TryParse again.
				config.documentburster.settings.numberofuservariables = txtNumberUserVariables.Text;
				config.documentburster.settings.concurrentdistributionthreads = txtNumberDistributionThreads.Text;
				config.documentburster.settings.delayeachdistributionby = txtSleepTime.Text;
				config.documentburster.settings.reusetokenswhennotfound = chkReuseToken.Active;
				config.documentburster.settings.allowlocalemailaddresses = chkAllowLocalAdresses.Active;
				// Only the halt button is stored. Continue is implied by false, because
				// LoadSettings sets it as the inverse.
				config.documentburster.settings.failjobifanydistributionfails = rbIfFailsHalt.Active;
							
				// Saves to the same path LoadSettings reads, so the reload that follows sees the
				// values just written.
				config.Save(currentTemplateFilePath);
				
				// The reload rebuilds the derived parts of the dialog, such as normalized texts,
				// the "Use ..." checkbox captions and the strike-through labels, from the saved
				// file.
				LoadSettings();
			}
		}

		/// <summary>
		/// Builds the italic 14-point heading. When a template is active and the text differs from
		/// its name, the name is prefixed: template "Invoices" with text "Email" gives "Invoices
		/// -&gt; Email". A null or empty template name, or text equal to the name, gives the text
		/// alone. text must not be null when a template name is set, because Equals is then called
		/// on it.
		/// </summary>
		private string GetScreenTopLabelMarkup(string text)
		{
			string fullName;

			if (currentTemplateName != null && currentTemplateName.Length > 0 && !text.Equals(currentTemplateName)) 
				fullName = currentTemplateName + " -> " + text;
			else
				fullName = text;

			// The text is escaped, so characters such as '&' or '<' in a template name show as
			// written.
			return "<span font_desc=\"Calibri 14\"><i>" + GLib.Markup.EscapeText(fullName) + "</i></span>";
		}

		/// <summary>
		/// Wraps the text in a strike-through span. The text goes in unescaped, so it is read as
		/// Pango markup once the label's UseMarkup is set.
		/// </summary>
		private string GetDisabledOptionMarkup(string text)
		{
			return "<span><s>" + text + "</s></span>";
		}

		/// <summary>
		/// Rebuilds the left-hand navigation for currentScreen. The tree view and its columns
		/// persist between calls, while the model is replaced each time.
		/// </summary>
		private void FillTree()
		{
			Gtk.TreeStore treeStore;
			Gtk.TreeIter configIter, smsIter, emailIter, uploadsIter, documents2WebIter, qaIter;
			Gdk.Pixbuf icon;

			// The icon column is added only once. Its renderer takes the pixbuf from model column
			// 0.
			if (configTree.GetColumn(0) == null)
				configTree.AppendColumn("", new Gtk.CellRendererPixbuf (), "pixbuf", 0);

			// The store is created fresh on every call. Its two columns, pixbuf and string, match
			// the "pixbuf" 0 and "text" 1 renderer attributes.
			treeStore = new Gtk.TreeStore (typeof (Gdk.Pixbuf), typeof (string));

			if (currentScreen.Equals(ActionsScreen.ConfigScreen))
			{
				// Column 1 is added only if it is missing, so its title stays whatever the first
				// screen to create it used. The burst screen's "Action" title is kept only if that
				// screen filled the tree first.
				if (configTree.GetColumn(1) == null)
					configTree.AppendColumn("", new Gtk.CellRendererText (), "text", 1);

				// On the configuration screen the single root row is the template name, and every
				// settings section is a child of it.
				configIter = treeStore.AppendValues (Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.configure22.png"), currentTemplateName);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.general22.png");
				treeStore.AppendValues (configIter, icon, GENERAL_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.email22.png");
				// Email gets a child row for cloud providers. SMS, documents-to-web and uploads
				// below also nest their provider rows, up to five under uploads.
				emailIter = treeStore.AppendValues (configIter, icon, EMAIL_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.cloudemail22.png");
				treeStore.AppendValues (emailIter, icon, CLOUD_EMAIL_PROVIDERS);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.sms22.png");
				smsIter = treeStore.AppendValues (configIter, icon, SMS_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.twilio22.png");
				treeStore.AppendValues (smsIter, icon, TWILIO_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.documents2web22.png");
				documents2WebIter = treeStore.AppendValues (configIter, icon, DOCUMENTS2WEB_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.documentburstercloud22.png");
				treeStore.AppendValues (documents2WebIter, icon, DOCUMENTBURSTER_PORTAL_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.wordpress22.png");
				treeStore.AppendValues (documents2WebIter, icon, WORDPRESS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.upload22.png");
				uploadsIter = treeStore.AppendValues (configIter, icon, UPLOAD_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.ftp22.png");
				treeStore.AppendValues (uploadsIter, icon, FTP_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.fileshare22.png");
				treeStore.AppendValues (uploadsIter, icon, FILESHARE_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.ftps22.png");
				treeStore.AppendValues (uploadsIter, icon, FTPS_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.sftp22.png");
				treeStore.AppendValues (uploadsIter, icon, SFTP_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.http22.png");
				treeStore.AppendValues (uploadsIter, icon, HTTP_SETTINGS_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.ok22.png");
				// Quality assurance is a section whose only child is the email tester.
				qaIter = treeStore.AppendValues (configIter, icon, QUALITY_ASSURANCE_LABEL);
				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.qa22.png");
				treeStore.AppendValues (qaIter, icon, EMAIL_TESTER_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.advanced22.png");
				treeStore.AppendValues(configIter, icon, ADVANCED_SETTINGS_LABEL);
			}
			else if (currentScreen.Equals(ActionsScreen.BurstScreen))
			{
				if (configTree.GetColumn(1) == null)
					configTree.AppendColumn("Action", new Gtk.CellRendererText (), "text", 1);

				// The burst screen uses a flat list of top-level rows with no root node.
				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.burst22.png");
				treeStore.AppendValues (icon, BURST_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.merge22.png");
				treeStore.AppendValues (icon, MERGE_LABEL);

				// The poll folder row is left out on the server edition, matching the controls
				// hidden in LoadSettings.
				if (!Utils.IsDocumentBursterServer())
				{
					icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.watchfolder22.png");
					treeStore.AppendValues (icon, POLL_FOLDER_LABEL);
				}

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.ok22.png");
				treeStore.AppendValues (icon, QUALITY_ASSURANCE_LABEL);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.logging22.png");
				treeStore.AppendValues (icon, LOGGING_LABEL);
			}
			else if (currentScreen.Equals(ActionsScreen.ConfigurationTemplatesScreen))
			{
				// The templates screen shows a single row.
				if (configTree.GetColumn(1) == null)
					configTree.AppendColumn("", new Gtk.CellRendererText (), "text", 1);

				icon = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.22x22.templates22.png");
				treeStore.AppendValues(icon, CONFIGURATION_TEMPLATES_LABEL);
			}

			// Assigning the new model drops the previous screen's rows and selection.
			configTree.Model = treeStore;
			// FillTree runs again on each template switch, so the handler is attached only once.
			configTree.Selection.Changed -= new EventHandler(OnConfigTreeClickEvent);
			configTree.Selection.Changed += new EventHandler(OnConfigTreeClickEvent);
			// Path 0,0 expands the first row on the configuration screen so its sections show. On
			// the flat burst and templates lists the first row has no child at that path.
			configTree.ExpandToPath(new Gtk.TreePath(new int[] {0, 0}));
			// The handler is attached before the first row is selected, so the Changed event for
			// this selection reaches OnConfigTreeClickEvent.
			configTree.Selection.SelectPath(new Gtk.TreePath(new int[] {0}));
		}
	}
}
