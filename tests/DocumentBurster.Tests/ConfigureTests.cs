/*
 * Drives the Configure, Merge/Burst and Configuration Templates screens through their shared
 * tree-and-notebook layout, and checks that edits round-trip through the settings files. Tests
 * read the saved XML back with Config.Load or LicenseDetails.Load, or reopen the screen and
 * compare its fields. Child dialogs such as Variables, the attachment editor, the zoomed message
 * and the test SMS prompt are driven in one of two ways: through Find after the click, or through
 * an OnDialog callback set before it. Engine-backed buttons are checked through the messages shown
 * and the lines written to the log.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gtk;
using Xunit;

namespace DocumentBurster.Tests
{
	/// <summary>
	/// Actions > Configure: the pages, saving, the variables, the message, attachments, the test
	/// email, SMS and the licence.
	/// </summary>
	public class ConfigureTests : ProgramFolder
	{
		/// <summary>
		/// Notebook page names by index, so the page numbers in the InlineData strings below read
		/// as follows: 0 is fraBurstReport, 21 fraErrorHandling, 22 fraLogging and 23 fraLicense,
		/// out of 24 pages.
		/// </summary>
		static readonly string[] PAGES = { "fraBurstReport", "mergeburstlayout", "fraPollFolder", "fraRunTest", "fraGeneralSettings", "fraEmailServer", "fraDefaultEmailMessage", "attachmentslayout", "fraCloudEmail", "fraUpload", "fraFileShare", "fraFTPs", "fraSFTP", "fraHTTP", "fraTwilio", "fraSMSText", "fraDocumentBursterPortal", "fraWordPress", "fraTestEmailServer", "fraAdvancedSettings", "fraConfigurationTemplates", "fraErrorHandling", "fraLogging", "fraLicense" };

		/// <summary>
		/// Each tree row of each screen, then the page it selects and every page it shows.
		/// </summary>
		[Theory]
		[InlineData ("ConfigureAction", "Settings:4 23|General:4 23|Email:5 6 7 8 22 23|Cloud Email Providers:8 23|SMS:14 15 22 23|Twilio:14 15 22 23|Documents2Web:16 23|DocumentBurster Portal:16 23|WordPress:17 23|Upload:9 23|FTP:9 23|File Share:10 23|FTPS:11 23|SFTP/SCP:12 23|HTTP/WebDAV:13 23|Quality Assurance:18 22 23|Email Tester:18 22 23|Advanced:19 21 23")]
		[InlineData ("MergeBurstAndTraceAction", "Burst:0 22 23|Merge -> Burst:1 22 23|Poll Folder -> Burst:2 22 23|Quality Assurance:3 22 23|Logging, Tracing...:22 23")]
		[InlineData ("ConfigurationTemplatesAction", "Configuration Templates:20")]
		public void EveryTreeRowShowsItsPages (string screen, string rows)
		{
			// Each data row is 'caption:pages' joined by '|'. The first number is the page the row
			// selects, and all the numbers together form the visible set. So 'Email:5 6 7 8 22 23'
			// selects the email server page and shows the message, attachments, cloud email,
			// logging and license pages beside it.
			Actions actions = Open (screen);
			Notebook tab = Get<Notebook> (actions, "configTab");
			// Pins the notebook order: every page name must resolve to the widget at that index.
			for (int page = 0; page < PAGES.Length; page++)
				Assert.Same (Get<Widget> (actions, PAGES[page]), tab.GetNthPage (page));
			TreeView tree = Get<TreeView> (actions, "configTree");
			// Expanding first makes child rows, such as those under SMS, count in the caption
			// list; column 1 holds the caption.
			tree.ExpandAll ();
			Assert.Equal (rows.Split ('|').Select (row => row.Split (':')[0]), Rows (tree).Select (row => row[1]));
			List<TreePath> paths = new List<TreePath> ();
			// Foreach visits rows in display order. The path it passes is only valid during the
			// callback, so each one is copied, and returning false keeps the walk going.
			tree.Model.Foreach ((model, path, iter) => {
				paths.Add (path.Copy ());
				return false;
			});
			for (int row = 0; row < paths.Count; row++) {
				int[] pages = rows.Split ('|')[row].Split (':')[1].Split (' ').Select (int.Parse).ToArray ();
				tree.Selection.SelectPath (paths[row]);
				Assert.Equal (pages[0], tab.CurrentPage);
				// The visible pages must be exactly the listed ones. The sort makes the comparison
				// independent of the order in the data.
				Assert.Equal (pages.OrderBy (p => p), Enumerable.Range (0, tab.NPages).Where (p => tab.GetNthPage (p).Visible));
			}
		}

		[Fact]
		public void OkSavesTheFieldsAndReopeningShowsThem ()
		{
			Actions actions = Open ("ConfigureAction");
			Get<Entry> (actions, "txtOutputFolder").Text = "output/$burst_token$";
			Get<Entry> (actions, "txtHost").Text = "smtp.example.test";
			Get<CheckButton> (actions, "chkSSL").Active = true;
			Get<TextView> (actions, "txtMessage").Buffer.Text = "Dear customer";
			Get<Entry> (actions, "txtTwilioSID").Text = "AC1";
			Get<Entry> (actions, "txtSleepTime").Text = "5";
			Get<RadioButton> (actions, "rbIfFailsHalt").Active = true;
			// OK saves to the current template, whose name appears in the message.
			Click (actions, "buttonOk");
			Assert.Equal ("Configuration 'Settings' saved.", Messages.Last ());
			// Cancel after an edit must not save it: the config reloaded below still holds the
			// earlier host.
			Get<Entry> (actions, "txtHost").Text = "cancelled.example.test";
			Click (actions, "buttonCancel");
			Config config = new Config ();
			config.Load ();
			Config.DocumentBurster.Settings settings = config.documentburster.settings;
			// The delay stays the typed string '5', and the Halt radio button maps to failing the
			// job when any distribution fails.
			Assert.Equal (new object[] { "output/$burst_token$", "smtp.example.test", true, "Dear customer", "AC1", "5", true },
				new object[] { settings.outputfolder, settings.emailserver.host, settings.emailserver.usessl, settings.emailsettings.text, settings.smssettings.twilio.accountsid, settings.delayeachdistributionby, settings.failjobifanydistributionfails });
			actions.Destroy ();
			actions = Open ("ConfigureAction");
			Assert.Equal ("smtp.example.test", Get<Entry> (actions, "txtHost").Text);
			Assert.Equal ("Dear customer", Get<TextView> (actions, "txtMessage").Buffer.Text);
			Assert.True (Get<RadioButton> (actions, "rbIfFailsHalt").Active);
		}

		[Fact]
		public void SwitchingTemplateAsksToSaveOnlyWhenEdited ()
		{
			// Copies the settings file with only its template name changed, which gives a second
			// template named 'Second'.
			Write ("config/burst/second.xml", File.ReadAllText ("config/burst/settings.xml").Replace ("<template></template>", "<template>Second</template>"));
			Actions actions = Open ("ConfigureAction");
			ComboBox templates = Get<ComboBox> (actions, "cmbConfigurationTemplate");
			int second = Rows (templates.Model).FindIndex (row => row[0] == "Second");
			// Switching without edits loads the new template without asking to save.
			templates.Active = second;
			Assert.Equal ("Configuration 'Second' loaded.", Messages.Last ());
			Assert.DoesNotContain ("Save 'Settings' configuration?", Messages);
			Get<Entry> (actions, "txtHost").Text = "mail.example.test";
			// With two templates the indices are 0 and 1, so 1 - second picks the other one. The
			// edit is saved into second.xml before Settings loads, and Settings brings back its
			// own empty host.
			templates.Active = 1 - second;
			Assert.Equal (new[] { "Save 'Second' configuration?", "Configuration 'Settings' loaded." }, Messages.Skip (Messages.Count - 2));
			Assert.Contains ("<host>mail.example.test</host>", File.ReadAllText ("config/burst/second.xml"));
			Assert.Equal ("", Get<Entry> (actions, "txtHost").Text);
		}

		[Fact]
		public void VariablesAreInsertedAtTheCaret ()
		{
			EditSettings ("<numberofuservariables></numberofuservariables>", "<numberofuservariables>2</numberofuservariables>");
			Actions actions = Open ("ConfigureAction");
			Entry subject = Get<Entry> (actions, "txtSubject");
			subject.Text = "Report  for you";
			// 'Report  for you' has two spaces, and caret 7 sits between them, so the inserted
			// $burst_token$ keeps one space on each side.
			subject.Position = 7;
			Click (actions, "btnSubjectVariables");
			Variables variables = Find<Variables> ();
			NodeView list = Get<NodeView> (variables, "variables");
			Assert.Equal ("$var1$", Rows (list).Last ()[0]);
			list.Selection.SelectPath (new TreePath (Rows (list).FindIndex (row => row[0] == "$burst_token$").ToString ()));
			Click (variables, "buttonOk");
			Assert.Equal ("Report $burst_token$ for you", subject.Text);
			Click (actions, "btnSMSTextVariables");
			variables = Find<Variables> ();
			// Row 0 is $input_document_name$. The SMS text view is empty, so the insertion becomes
			// its whole text.
			Get<NodeView> (variables, "variables").Selection.SelectPath (new TreePath ("0"));
			Click (variables, "buttonOk");
			Assert.Equal ("$input_document_name$", Get<TextView> (actions, "txtSMSMessage").Buffer.Text);
		}

		/// <summary>
		/// Each Variables button fills its own field, each Select button its folder, and each Clear
		/// Errors button deletes the error log.
		/// </summary>
		[Fact]
		public void ButtonsReachTheirFields ()
		{
			Actions actions = Open ("ConfigureAction");
			// Each pair is a Variables button and the field it writes to. Every field starts
			// empty, so inserting row 0 must leave exactly $input_document_name$, whether the
			// field is an Entry or a TextView.
			foreach (string pair in ("btnBurstFileNameVariables txtBurstFileName|btnOutputFolderVariables txtOutputFolder|btnBackupFolderVariables txtBackupFolder|btnQuarantineFolderVariables txtQuarantineFolder|"
				+ "btnSenderNameVariables txtSenderName|btnSenderEmailAddressVariables txtSenderEmailAddress|btnSenderHostVariables txtHost|btnUsrNameVariables txtUserName|btnPasswordVariables txtPassword|btnPortVariables txtPort|"
				+ "btnToVariables txtTo|btnCCVariables txtCC|btnBCCVariables txtBCC|btnMessageVariables txtMessage|btnArchiveFilleNameVariables txtArchiveFileName|btnUploadCommandVariables txtUploadCommand|"
				+ "btnFileShareVariables txtFileShareCommand|btnFTPsVariables txtFTPsCommand|btnSFTPVariables txtSFTPCommand|btnHTTPVariables txtHTTPCommand|btnSMSFromNumberVariables txtFromTelephoneNumber|"
				+ "btnSMSToNumberVariables txtToTelephoneNumber|btnDocumentBursterPortalVariables txtDocumentBursterPortalCommand|btnWordPressCommandVariables txtWordPressCommand|"
				+ "btnTestServerSenderNameVariables txtTestServerSenderName|btnTestServerSenderEmailAddressVariables txtTestServerSenderEmailAddress").Split ('|')) {
				string[] names = pair.Split (' ');
				Click (actions, names[0]);
				Variables variables = Find<Variables> ();
				Get<NodeView> (variables, "variables").Selection.SelectPath (new TreePath ("0"));
				Click (variables, "buttonOk");
				Widget field = Get<Widget> (actions, names[1]);
				Assert.Equal ("$input_document_name$", field is Entry ? ((Entry) field).Text : ((TextView) field).Buffer.Text);
			}
			foreach (string pair in "btnOutputFolder txtOutputFolder|btnBackupFolder txtBackupFolder|btnQuarantineFolder txtQuarantineFolder|btnConfigPollFolder txtPollFolder".Split ('|')) {
				string[] names = pair.Split (' ');
				Choose (Path.Combine (Folder, "docs"));
				Click (actions, names[0]);
				Assert.Equal (Path.Combine (Folder, "docs"), Get<Entry> (actions, names[1]).Text);
			}
			// The error log is rewritten before each button, so each of the three buttons must
			// delete it on its own.
			foreach (string button in new[] { "btnClearErrors1", "btnClearTwilioErrors", "btnTestEmailServerClearErrors" }) {
				Write ("logs/errors.log", "error");
				Click (actions, button);
				Assert.False (File.Exists ("logs/errors.log"), button);
			}
		}

		[Fact]
		public void MessageTabsTemplatesAndZoom ()
		{
			Actions actions = Open ("ConfigureAction");
			Notebook tab = Get<Notebook> (actions, "emailMessageTab");
			TextView message = Get<TextView> (actions, "txtMessage");
			// The HTML page stays hidden until the HTML box is checked; checking it then shows and
			// selects that page.
			Assert.False (tab.GetNthPage (0).Visible);
			Get<CheckButton> (actions, "chkHTML").Active = true;
			Assert.True (tab.GetNthPage (0).Visible);
			Assert.Equal (0, tab.CurrentPage);
			// Releasing the checkbox raises the suggestion to add a plain text alternative.
			Get<CheckButton> (actions, "chkHTML").Release ();
			Assert.StartsWith ("Please consider to provide an alternative plain text message", Messages.Last ());
			tab.CurrentPage = 1;
			message.Buffer.Text = "Hello";
			Choose (Path.Combine (Folder, "templates", "welcome"));
			// The chosen name has no extension. Saving appends .txt and writes the content of the
			// plain text page shown.
			Click (actions, "btnSaveTemplate");
			Assert.Equal ("Hello", File.ReadAllText ("templates/welcome.txt"));
			message.Buffer.Text = "";
			Choose (Path.Combine (Folder, "templates", "welcome.txt"));
			Click (actions, "btnLoadTemplate");
			Assert.Equal ("Hello", message.Buffer.Text);
			// The zoom dialog is edited from the callback: both texts are changed and the HTML
			// page is chosen before OK. OK stores the texts and the page, and this screen then
			// takes them over.
			OnDialog = dialog => {
				Get<TextView> (dialog, "txtMessage").Buffer.Text = "Hello, zoomed";
				Get<TextView> (dialog, "txtHTMLMessage").Buffer.Text = "<p>zoomed</p>";
				Get<Notebook> (dialog, "messageTab").CurrentPage = 0;
				Click (dialog, "buttonOk");
			};
			Click (actions, "btnZoomMessage");
			Assert.Equal ("Hello, zoomed", message.Buffer.Text);
			Assert.Equal ("<p>zoomed</p>", Get<TextView> (actions, "txtHTMLMessage").Buffer.Text);
			Assert.Equal (0, tab.CurrentPage);
		}

		[Fact]
		public void AttachmentsKeepTheirOrderAndArchiveOption ()
		{
			Actions actions = Open ("ConfigureAction");
			NodeView list = Get<NodeView> (actions, "attachmentsList");
			// The empty third path is refused with 'Enter attachment path!', which is checked
			// after saving, so only a and b are listed.
			foreach (string path in new[] { "a.pdf", "b.pdf", "" }) {
				OnDialog = dialog => {
					Get<Entry> (dialog, "txtAttachmentPath").Text = path;
					Click (dialog, "buttonOk");
				};
				Click (actions, "btnAddAttachment");
			}
			list.Selection.SelectPath (new TreePath ("0"));
			// The selection follows the moved row. Down on row 0 gives b, a with a selected, so Up
			// restores a, b, and the next Down leaves b, a.
			Click (actions, "btnDownAttachment");
			Assert.Equal (new[] { "b.pdf", "a.pdf" }, Rows (list).Select (row => row[0]));
			Click (actions, "btnUpAttachment");
			Assert.Equal (new[] { "a.pdf", "b.pdf" }, Rows (list).Select (row => row[0]));
			Click (actions, "btnDownAttachment");
			list.Selection.SelectPath (new TreePath ("0"));
			OnDialog = dialog => {
				Get<Entry> (dialog, "txtAttachmentPath").Text = "$extracted_file_path$";
				Click (dialog, "buttonOk");
			};
			// Row 0, b, is replaced, so the saved items are $extracted_file_path$ at order 0 and
			// a.pdf at order 1.
			Click (actions, "btnEditAttachment");
			Get<CheckButton> (actions, "chkArchiveAttachments").Active = true;
			Get<Entry> (actions, "txtArchiveFileName").Text = "all.zip";
			Click (actions, "buttonOk");
			Assert.Contains ("Enter attachment path!", Messages);
			Config config = new Config ();
			config.Load ();
			Assert.Equal (new[] { "$extracted_file_path$:0", "a.pdf:1" }, config.documentburster.settings.attachments.items.Select (item => item.path + ":" + item.order));
			Assert.True (config.documentburster.settings.attachments.archive.archiveattachments);
			actions.Destroy ();
			actions = Open ("ConfigureAction");
			list = Get<NodeView> (actions, "attachmentsList");
			Assert.Equal (new[] { "$extracted_file_path$", "a.pdf" }, Rows (list).Select (row => row[0]));
			Assert.Equal ("all.zip", Get<Entry> (actions, "txtArchiveFileName").Text);
			list.Selection.SelectPath (new TreePath ("1"));
			Click (actions, "btnRemoveAttachment");
			Assert.Single (Rows (list));
			Click (actions, "btnClearAttachments");
			// Clearing leaves only the one-row placeholder.
			Assert.Equal ("No attachments", Rows (list).Single ()[0]);
		}

		[Fact]
		public void TestEmailsRunTheEngineWithTheSavedSettings ()
		{
			Actions actions = Open ("ConfigureAction");
			Get<Entry> (actions, "txtTo").Text = "boss@example.test";
			Get<Entry> (actions, "txtSenderEmailAddress").Text = "me@example.test";
			// The log line carries the sender and recipient typed just before the click.
			Click (actions, "btnTestConnection");
			Assert.True (WaitForMessage ("Email sent. Check your email client software (Outlook) to see the message."));
			Assert.Contains ("test email from me@example.test to boss@example.test", Log ());
			Get<Entry> (actions, "txtTestServerHost").Text = "localhost";
			Get<Entry> (actions, "txtTestServerPort").Text = "2525";
			Click (actions, "btnTestServerTestConnection");
			Assert.True (WaitForMessage ("Email sent. Check the Test Email Server to see the message."));
			// The test server run names the host, the port and the settings file it uses.
			Assert.Contains ("through the Test Email Server localhost:2525 (./config/burst/settings.xml)", Log ());
			Click (actions, "btnStartTestEmailServer");
			Assert.StartsWith ("Test Email Server is available on Windows.", Messages.Last ());
		}

		[Fact]
		public void TestSmsSendsBothNumbersCleaned ()
		{
			Actions actions = Open ("ConfigureAction");
			OnDialog = dialog => {
				// Traced cleaning: '+1 (555) 0100; rm -rf' loses its spaces, parentheses and
				// semicolon and becomes '+15550100rm-rf'. '0044 12 "34"' loses its spaces and
				// quotes and becomes '00441234'.
				Get<Entry> (dialog, "txtFromTelephoneNumber").Text = "+1 (555) 0100; rm -rf";
				Get<Entry> (dialog, "txtToTelephoneNumber").Text = "0044 12 \"34\"";
				Click (dialog, "buttonOk");
			};
			Click (actions, "btnTestTwilio");
			Assert.True (WaitForMessage ("SMS command completed."));
			Assert.Contains ("test SMS from +15550100rm-rf to 00441234", Log ());
		}

		[Fact]
		public void CloudEmailProviderButtonsPointToTheDocumentation ()
		{
			Actions actions = Open ("ConfigureAction");
			foreach (string provider in new[] { "Office365", "GoogleApps", "Mandrill", "SendGrid" })
				Click (actions, "btnLoad" + provider + "SMTP");
			// Each message is cut after 'provider. ', which is 10 characters, leaving only the
			// opening sentence that names the provider to compare.
			Assert.Equal (new[] { "Microsoft Office 365", "Google Apps", "Mandrill", "SendGrid" }.Select (name => "DocumentBurster works with " + name + " email provider. "), Messages.Skip (1).Select (m => m.Substring (0, m.IndexOf ("provider. ") + 10)));
		}

		[Fact]
		public void ActivatingALicenseIsRefusedAndShownAsInvalid ()
		{
			Actions actions = Open ("ConfigureAction");
			Assert.True (Get<Button> (actions, "btnLicenseDemo").Visible);
			Get<Entry> (actions, "txtKey").Text = "KEY-1";
			Click (actions, "btnLicense");
			// Activation asks first. The stored licence then holds the key with status 'invalid'.
			Assert.True (WaitForMessage ("Done"));
			Assert.Contains ("Activate license key?", Messages);
			LicenseDetails license = new LicenseDetails ();
			license.Load ();
			Assert.Equal (new[] { "KEY-1", "invalid" }, new[] { license.licenseInfo.license.key, license.licenseInfo.license.status });
			actions.Destroy ();
			actions = Open ("ConfigureAction");
			Assert.True (Get<Button> (actions, "btnLicenseInvalid").Visible);
			Assert.False (Get<Button> (actions, "btnLicenseDemo").Visible);
			// Once the key is invalid, the same button checks it instead of activating it, and the
			// log records the result.
			Click (actions, "btnLicense");
			Assert.True (WaitFor (() => Messages.Count (m => m == "Done") == 2));
			Assert.Contains ("Check license key?", Messages);
			Assert.Contains ("license key KEY-1: invalid", Log ());
		}
	}
}
