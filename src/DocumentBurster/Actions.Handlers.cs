/*
 * Handles the events of a dialog that configures and runs document jobs. A tree selection decides
 * which notebook pages are visible. Buttons open file and folder choosers, edit the merge-file and
 * attachment lists, and load or save message templates. Burst, merge and poll jobs become a
 * command line for documentburster.sh or documentburster.bat. RunScript starts that command and
 * reports completion back on the GTK main thread. The two lists share helpers for removing,
 * clearing and swapping rows, and these helpers put a placeholder row back whenever they leave a
 * list empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Net.Security;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using Gtk;
using Gdk;
using Unix = Mono.Posix;

namespace DocumentBurster 
{
	public partial class Actions : Dialog 
	{
		/// <summary>
		/// Reads the selected tree row, taking its label from column 1 and its icon from column 0.
		/// It copies both into the header and then maps the label to a Context through an equality
		/// chain. A label that matches none of the constants leaves the visible pages as they were.
		/// </summary>
		protected virtual void OnConfigTreeClickEvent(object o, EventArgs args)
		{
			// ShowContextualTabs turns the status bar back on only for the contexts that use it.
			// Hiding it first keeps one page from inheriting the bar from the page shown before.
			jobsStatus.Visible = false;
			
			TreeSelection selection = o as TreeSelection;
			TreeModel model;
			TreeIter iter;
			// When no row is selected, the only visible change is the hidden status bar.
			if (selection.GetSelected(out model, out iter))
			{	
				string selectedLabel = model.GetValue(iter, 1).ToString();
				Gdk.Pixbuf selectedImage = (Gdk.Pixbuf)model.GetValue(iter, 0);
				
				lblConfigTop.LabelProp = GetScreenTopLabelMarkup(selectedLabel);
				imgConfig.Pixbuf = selectedImage;	
				
				// Some labels share a page. Upload and FTP both open the FTP page, SMS and Twilio
				// both open the Twilio page, and the two portal labels both open the portal page.
				if (selectedLabel.Equals(GENERAL_SETTINGS_LABEL))
					ShowContextualTabs(Context.ConfigGeneral);	
				else if (selectedLabel.Equals(EMAIL_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigEmail);	
				else if (selectedLabel.Equals(CLOUD_EMAIL_PROVIDERS))		
					ShowContextualTabs(Context.ExchangeVsCloudEmail);							
				else if (selectedLabel.Equals(UPLOAD_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigFTP);	
				else if (selectedLabel.Equals(FTP_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigFTP);	
				else if (selectedLabel.Equals(FILESHARE_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigFileShare);	
				else if (selectedLabel.Equals(FTPS_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigFTPS);	
				else if (selectedLabel.Equals(SFTP_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigSFTP);	
				else if (selectedLabel.Equals(HTTP_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigHTTP);	
				else if (selectedLabel.Equals(SMS_SETTINGS_LABEL) || selectedLabel.Equals(TWILIO_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigTwilio);		
				else if (selectedLabel.Equals(DOCUMENTS2WEB_LABEL) || selectedLabel.Equals(DOCUMENTBURSTER_PORTAL_LABEL))		
					ShowContextualTabs(Context.ConfigDocumentBursterPortal);	
				else if (selectedLabel.Equals(WORDPRESS_LABEL))		
					ShowContextualTabs(Context.ConfigWordPress);	
				else if (selectedLabel.Equals(ADVANCED_SETTINGS_LABEL))		
					ShowContextualTabs(Context.ConfigAdvanced);												
				else if (selectedLabel.Equals(CONFIGURATION_TEMPLATES_LABEL))
					ShowContextualTabs(Context.ConfigTemplates);
				else if (selectedLabel.Equals(QUALITY_ASSURANCE_LABEL) || selectedLabel.Equals(EMAIL_TESTER_LABEL))
				{
					// Quality assurance has two pages: a configuration page on the config screen,
					// and a run-test page on every other screen.
					if (currentScreen.Equals(ActionsScreen.ConfigScreen))
						ShowContextualTabs(Context.ConfigQualityAssurance);
					else
						ShowContextualTabs(Context.RunTestQualityAssurance);
				}	
				else if (selectedLabel.Equals(BURST_LABEL))		
					ShowContextualTabs(Context.Burst);	
				else if (selectedLabel.Equals(MERGE_LABEL))
					ShowContextualTabs(Context.Merge);	
				else if (selectedLabel.Equals(POLL_FOLDER_LABEL))		
					ShowContextualTabs(Context.Poll);	
				else if (selectedLabel.Equals(LOGGING_LABEL))		
					ShowContextualTabs(Context.Logging);	

				// On the config screen the tree can hold a node named after the current template,
				// and selecting it opens the general settings. This check runs after the chain, so
				// if the template name equals one of the labels, the general settings page wins.
				if (currentScreen.Equals(ActionsScreen.ConfigScreen))
					if (currentTemplateName != null && currentTemplateName.Length > 0)
						if (selectedLabel.Equals(currentTemplateName))
							ShowContextualTabs(Context.ConfigGeneral);
			}
		}
		
		/// <summary>
		/// Hides every notebook page, shows the page whose index equals the numeric value of
		/// context, then adds the companion pages that context needs. This relies on the Context
		/// values matching the notebook's page order.
		/// </summary>
		private void ShowContextualTabs(Context context)
		{
			// Hiding every page first means pages from the previous context never stay visible
			// next to the new ones.
			for (int t = 0; t < configTab.NPages; t++)
				configTab.GetNthPage(t).Hide();
				
			// For example, if Context.Logging had the value 5, this would show the sixth page, so
			// reordering either the enum or the notebook breaks the mapping.
			configTab.GetNthPage((int)context).Show();
			
			if (context.Equals(Context.ConfigEmail))
			{
				// The email context also shows the message, attachments and cloud email pages, and
				// the logging page, which is the same page the jobs-status branch below shows.
				configTab.GetNthPage((int)Context.ConfigEmailMessage).Show();
				configTab.GetNthPage((int)Context.ConfigAttachments).Show();
				configTab.GetNthPage((int)Context.ExchangeVsCloudEmail).Show();
				configTab.GetNthPage((int)Context.Logging).Show();
			}
			
			if (context.Equals(Context.ConfigTwilio))
			{
				// The Twilio context also shows the SMS message page beside its own page.
				configTab.GetNthPage((int)Context.ConfigTwilio).Show();
				configTab.GetNthPage((int)Context.ConfigSMSMessage).Show();
				configTab.GetNthPage((int)Context.Logging).Show();
			}
			
			// Advanced settings also show the error handling page.
			if (context.Equals(Context.ConfigAdvanced))
				configTab.GetNthPage((int)Context.ConfigErrorHandling).Show();
			
			// The logging page and the jobs status bar appear on every page of the burst screen,
			// and on the email, quality assurance and Twilio pages of any screen.
			if (currentScreen.Equals(ActionsScreen.BurstScreen) || context.Equals(Context.ConfigEmail)
				|| context.Equals(Context.ConfigQualityAssurance) || context.Equals(Context.ConfigTwilio))
			{	
				configTab.GetNthPage((int)Context.Logging).Show();
				jobsStatus.Visible = true;
			}
			
			// The license page shows on every screen except the configuration templates screen.
			if (!currentScreen.Equals(ActionsScreen.ConfigurationTemplatesScreen))
				configTab.GetNthPage((int)Context.License).Show();
				
			// GTK notebooks refuse to switch to a hidden page, so the switch comes after all the
			// Show calls.
			configTab.CurrentPage = (int)context;
		}
		
		/// <summary>
		/// When Cancel is visible, OK saves the settings and keeps the dialog open. Otherwise OK
		/// closes the dialog without saving.
		/// </summary>
		protected virtual void OnButtonOkPressed(object sender, System.EventArgs e) 
		{
			if (buttonCancel.Visible)
			{
			    SaveSettings();	
				
				// The confirmation names the template when one is loaded, and gives the generic
				// text when the name is null or empty.
				if (currentTemplateName != null && currentTemplateName.Length > 0)
					Utils.ShowMessage(this, MessageType.Info, ButtonsType.Ok, "Configuration '" + currentTemplateName + "' saved.");
				else
					Utils.ShowMessage(this, MessageType.Info, ButtonsType.Ok, "Configuration saved.");
			}	
			else
				Destroy();
		}
		
		protected virtual void OnButtonCancelPressed(object sender, System.EventArgs e)
		{
			Destroy();
		}		
		
		protected virtual void OnBtnViewBurstedFilesPressed(object sender, System.EventArgs e)
		{
			Utils.BrowseOutput();
		}
		
		protected virtual void OnBtnViewBurstedFilesMergePressed(object sender, System.EventArgs e)
		{
			OnBtnViewBurstedFilesPressed(sender, e);
		}		
		
		protected virtual void OnBtnViewInfoLogFilePressed(object sender, System.EventArgs e)
		{
            // The log path is relative to the process working directory, the same directory
            // RunScript starts jobs in.
            Utils.OpenFile(Directory.GetCurrentDirectory() + "/logs/info.log");
			(sender as Button).HasFocus = false;
			jobList.HasFocus = true;
		}
		
		protected virtual void OnBtnViewAllLogsPressed(object sender, System.EventArgs e)
		{
			// Opens a file chooser on the logs folder, filtered to .log files.
			Utils.ChooseFile(Directory.GetCurrentDirectory() + "/logs", new String[1]{"*.log"}, "Browse Log Files");
		}
		
		protected virtual void OnBtnViewQuarantinedPressed(object sender, System.EventArgs e)
		{
			Utils.BrowseQuarantine();
		}
		
		protected virtual void OnBtnPDFPathPressed(object sender, System.EventArgs e)
		{
			// Whatever the chooser returns goes straight into the path field, which
			// ValidateBurstInputParameters checks before a job starts.
			txtPDFPath.Text = Utils.ChooseFile(null, new String[3]{"*.pdf", "*.xls", "*.xlsx"}, "Please select a PDF or Excel report to burst", false);
		}

		protected virtual void OnBtnBurstPDFPressed(object sender, System.EventArgs e)
		{
			// Validation runs before the confirmation question, so a missing or nonexistent file
			// is reported without asking anything.
			if (ValidateBurstInputParameters())
			{
				MessageDialog alert = new MessageDialog(this, DialogFlags.Modal, MessageType.Question, ButtonsType.YesNo, "Are you sure you want to post another job?");
				ResponseType response = (ResponseType)alert.Run();
				
				if (response == ResponseType.Yes)
				{		
					alert.Destroy();
					
					String commandLine;

					// Builds the burst command: -f carries the chosen report and -c carries the
					// current template's configuration file, each wrapped in double quotes.
					if (Utils.IsUnixLinuxOS())
						commandLine = "documentburster.sh -f \"" + txtPDFPath.Text + "\" -c \"" + currentTemplateFilePath + "\"";
					else
						commandLine = "documentburster.bat -f \"" + txtPDFPath.Text + "\" -c \"" + currentTemplateFilePath + "\"";

					RunScript(commandLine, "Job Finished.", false);
				}
				else
					alert.Destroy();
			}
		}
		
		/// <summary>
		/// Shows a blocking notice, starts the command without waiting for it, and returns. A later
		/// Exited event posts the end message to the GTK main thread. With refreshLicense, the
		/// license is reloaded after the job, and a valid license makes the end dialog non-modal
		/// and reloads the settings once it closes. Each call in this file passes false.
		/// </summary>
		private void RunScript(String commandLine, String endMessage, Boolean refreshLicense)
		{
			// Run blocks until the user presses OK, so the job starts only after this notice is
			// dismissed.
			MessageDialog alert = new MessageDialog(this, DialogFlags.DestroyWithParent, MessageType.Info, ButtonsType.Ok, "Operation in progress. Please press OK and wait for job completion.");
			alert.Run();
			alert.Destroy();
			
			ProcessStartInfo procStartInfo;

			// On Unix the whole command line becomes the argument string of /bin/sh, which runs
			// the .sh script with its quoted options. On Windows, cmd.exe /C runs the .bat line
			// and exits.
			if (Utils.IsUnixLinuxOS())
				procStartInfo = new ProcessStartInfo("/bin/sh", commandLine);
			else				
				procStartInfo = new ProcessStartInfo("cmd.exe", "/C " + commandLine);
			
			// CreateNoWindow takes effect only when UseShellExecute is false, and the process is
			// then started directly rather than through the shell's file associations.
			procStartInfo.UseShellExecute = false;			
			procStartInfo.ErrorDialog = false;
			procStartInfo.CreateNoWindow = true;
			
			// The script name in the command line has no folder, so it resolves against this
			// working directory.
			procStartInfo.WorkingDirectory = Directory.GetCurrentDirectory();
			
			Process proc = new Process();
			// Without EnableRaisingEvents the Process class never raises Exited, and the end
			// message would never appear.
			proc.EnableRaisingEvents = true;
			String message = "Job Finished.";
			
			// A null or empty endMessage falls back to "Job Finished.".
			if (endMessage != null && endMessage.Length > 0)
				message = endMessage;
			
			// Exited is raised on another thread, so the handler releases the finished process and
			// hands its work to the GTK main thread.
			proc.Exited += delegate { proc.Dispose(); Gtk.Application.Invoke(delegate {
				MessageDialog alert2 = new MessageDialog(this, DialogFlags.Modal, MessageType.Info, ButtonsType.Ok, message);
				
				if (refreshLicense)
				{
					licenseDetails.Load();
					// The license counts as pro only when its status maps to Utils.VALID_LICENSE.
					bool isProLicense = Utils.GetLicenseStatus(licenseDetails.licenseInfo.license.status) == Utils.VALID_LICENSE;
				
					if (isProLicense)
						alert2.Modal = false;
		
					alert2.Run();					
					alert2.Destroy();
					
					if (isProLicense)
					{
						// Settings reload only for a pro license, and only after the end dialog is
						// closed.
						LoadSettings();
					}
				}
				else
				{
					alert2.Run();					
					alert2.Destroy();
				}
			}); };
			
			// The Exited handler is attached before Start, so even a command that ends at once
			// still raises it.
			proc.StartInfo = procStartInfo;
			proc.Start();
		}

		/// <summary>
		/// Checks the report path in order: first that it is non-empty, then that the file exists.
		/// The first failure shows an error, puts focus back on the field and returns false.
		/// </summary>
		private bool ValidateBurstInputParameters()
		{
			if (txtPDFPath.Text.Length == 0)
			{			
				Utils.ShowMessage(this, MessageType.Error, ButtonsType.Ok, "Please select the PDF or Excel report to burst!");
				txtPDFPath.GrabFocus();
				return false;
			}
			
			if (!File.Exists(txtPDFPath.Text))
			{
				Utils.ShowMessage(this, MessageType.Error, ButtonsType.Ok, "File does not exist. Please select an existing file!");	
				txtPDFPath.GrabFocus();
				return false;
			}			
			
			return true;
		}
		
		/// <summary>
		/// The merge list has two columns: the file name for display and the full path. If the
		/// first row is the NO_FILES placeholder, the list is cleared before the new paths are
		/// appended. No duplicate check is made, so a file chosen twice appears twice.
		/// </summary>
		private void AddMergeFiles(string[] filePaths)
		{
			if (filePaths != null && filePaths.Length > 0)
			{
				ListStore store = (ListStore)mergeReportsList.Model;
				TreeIter iter;
				
				store.GetIterFirst(out iter);
				
				String sel = store.GetValue(iter, 0).ToString();
				
				if (sel.Equals(NO_FILES))
					store.Clear();
				
				for (int t = 0; t < filePaths.Length; t++)
                    store.AppendValues(System.IO.Path.GetFileName(filePaths[t]), filePaths[t]);
			}
		}		

		protected virtual void OnBtnAddPressed(object sender, System.EventArgs e)
		{
			// Only PDF files are offered for merging.
			string[] files = Utils.ChooseFiles(null, new String[1]{"*.pdf"}, "Please select the PDF reports to merge");
			
			if (files != null && files.Length > 0)
			    AddMergeFiles(files);
		}		

		/// <summary>
		/// Returns the empty string for null and any other value unchanged.
		/// </summary>
		private String GetNormalizedValue(String value)
		{
			if (value == null)
				return "";
			else
				return value;
		}

		protected virtual void OnBtnClearPressed(object sender, System.EventArgs e)
		{
			// Clearing asks "Delete all items?" and leaves the two-column NO_FILES / NO_FILES_YET
			// placeholder row.
			ClearList(mergeReportsList, NO_FILES, NO_FILES_YET, "Delete all items?");
		}
		
		protected virtual void OnBtnRemovePressed(object sender, System.EventArgs e)
		{
			RemoveSelectedListItem(mergeReportsList, NO_FILES, NO_FILES_YET);
		}		
		
		protected virtual void OnBtnUpPressed(object sender, System.EventArgs e)
		{
			SwapSelectedListItem(mergeReportsList, "up");
		}
		
		protected virtual void OnBtnDownPressed(object sender, System.EventArgs e)
		{
			SwapSelectedListItem(mergeReportsList, "down");
		}

		/// <summary>
		/// Checks that real files are listed, asks for confirmation, then joins every row's full
		/// path and runs the merge script with optional output-name and burst flags.
		/// </summary>
		protected virtual void OnBtnRunPressed(object sender, System.EventArgs e)
		{
			if (ValidateMergeInputParameters())
			{
				MessageDialog alert = new MessageDialog(this, DialogFlags.Modal, MessageType.Question, ButtonsType.YesNo, "Are you sure you want to post another job?");
				ResponseType response = (ResponseType)alert.Run();
				
				if (response == ResponseType.Yes)
				{		
					alert.Destroy();

					ListStore store = (ListStore)mergeReportsList.Model;
					TreeIter iter;
					
					store.GetIterFirst(out iter);

					TreePath path = store.GetPath(iter);
					String reportPaths = "";
					String filePath;

					// Collects column 1, the full path, from each row and joins them with "|". For
					// example, rows holding /r/a.pdf and /r/b.pdf give "/r/a.pdf|/r/b.pdf".
					while (store.IterIsValid(iter))		
					{
						filePath = store.GetValue(iter, 1).ToString();

						if (reportPaths.Length > 0)
							reportPaths = reportPaths + "|" + filePath;
						else
							reportPaths = filePath;
					
						// TreePath.Next only increments the index. Past the last row GetIter fails
						// and leaves iter invalid, which ends the loop.
						path.Next();
						store.GetIter(out iter, path);
					}
					
					String commandLine;

					if (Utils.IsUnixLinuxOS())
						commandLine = "documentburster.sh -m \"" + reportPaths + "\" -c \"" + currentTemplateFilePath + "\"";
					else
						commandLine = "documentburster.bat -m \"" + reportPaths + "\" -c \"" + currentTemplateFilePath + "\"";
					
					// Double quotes are removed from the name so that it stays inside its own
					// quoted -o argument. For example, my"file becomes myfile.
					if (txtMergedFileName.Text.Length > 0)
						commandLine = commandLine + " -o \"" + txtMergedFileName.Text.Replace("\"", "") + "\"";
						
					// -b asks the script to burst the merged output as well.
					if (chkBurstOutputMerged.Active)
						commandLine = commandLine + " -b";

					RunScript(commandLine, "Job Finished.", false);
				}
				else
					alert.Destroy();
			}
		}

		/// <summary>
		/// Only the first row is inspected. A NO_FILES placeholder there means no reports were
		/// chosen.
		/// </summary>
		private bool ValidateMergeInputParameters()
		{
			ListStore store = (ListStore)mergeReportsList.Model;
			TreeIter iter;
			
			store.GetIterFirst(out iter);
			String sel = store.GetValue(iter, 0).ToString();

			if (sel.Equals(NO_FILES))
			{			
				Utils.ShowMessage(this, MessageType.Error, ButtonsType.Ok, "Please select the PDF reports to merge!");
				mergeReportsList.GrabFocus();
				return false;
			}

			return true;
		}

		protected virtual void OnBtnOutputFolderPressed(object sender, System.EventArgs e)
		{
			Utils.SelectFolder("Please select output folder", txtOutputFolder, null);
		}

		/// <summary>
		/// Unlike burst and merge, polling asks for confirmation before it validates the folder.
		/// </summary>
		protected virtual void OnBtnStartPollPressed(object sender, System.EventArgs e)
		{
			// The dialog text is read as markup, so "&" is escaped to "&amp;" to keep a folder
			// name that contains it displayable.
			String message = "Are you sure you want to start polling the \"" + txtPollFolderPath.Text.Replace("&", "&amp;") + "\" folder?";
			MessageDialog alert = new MessageDialog(this, DialogFlags.Modal, MessageType.Question, ButtonsType.YesNo, message);
			ResponseType response = (ResponseType)alert.Run();
				
			if (response == ResponseType.Yes)
			{		
				alert.Destroy();
				if (ValidatePollInputParameters())
				{
					String commandLine;

					if (Utils.IsUnixLinuxOS())
						commandLine = "documentburster.sh -p \"" + txtPollFolderPath.Text + "\"";
					else
						commandLine = "documentburster.bat -p \"" + txtPollFolderPath.Text + "\"";
					
					// After the poller is launched, Start and Browse are disabled and End is
					// enabled.
					RunScript(commandLine, "Polling started.", false);
					SetPollButtonsStatus(false);
				}
			}
			else
				alert.Destroy();			
		}

		/// <summary>
		/// The End button's state is always the opposite of the Start button's.
		/// </summary>
		private void SetPollButtonsStatus(bool enabled)
		{
			btnStartPoll.Sensitive = enabled;
			btnBrowsePollFolder.Sensitive = enabled;
			btnEndPoll.Sensitive = !btnStartPoll.Sensitive;
		}
		
		private bool ValidatePollInputParameters()
		{
			if (txtPollFolderPath.Text.Length == 0)
			{			
				Utils.ShowMessage(this, MessageType.Error, ButtonsType.Ok, "Please select the folder to poll!");
				txtPollFolderPath.GrabFocus();
				return false;
			}

			if (!Directory.Exists(txtPollFolderPath.Text))
			{
				Utils.ShowMessage(this, MessageType.Error, ButtonsType.Ok, "Folder does not exist. Please select an existing folder to poll!");	
				txtPollFolderPath.GrabFocus();
				return false;
			}
		
			return true;
		}
		
		/// <summary>
		/// Polling is stopped by deleting temp/poll.pid under the working directory. When that file
		/// does not exist, the handler does nothing and the buttons keep their state.
		/// </summary>
		protected virtual void OnBtnEndPollPressed(object sender, System.EventArgs e)
		{
			String pollPidFile = Directory.GetCurrentDirectory() + "/temp/poll.pid";
			
			bool pidFileExists = File.Exists(pollPidFile);
			
			if (pidFileExists)
			{
				MessageDialog alert = new MessageDialog(this, DialogFlags.Modal, MessageType.Question, ButtonsType.YesNo, "Are you sure you want to stop polling the folder?");
				ResponseType response = (ResponseType)alert.Run();
				alert.Destroy();
				
				if (response == ResponseType.Yes)
				{		
					File.Delete(pollPidFile);
					// Pauses the UI thread for half a second after the deletion, before the
					// buttons change.
					Thread.Sleep(500);
					// pidFileExists is always true at this point, so this call re-enables the Start
					// and Browse buttons.
					SetPollButtonsStatus(pidFileExists);
				}
			}		
		}

		protected virtual void OnBtnBackupFolderPressed(object sender, System.EventArgs e)
		{
			Utils.SelectFolder("Please select backup folder", txtBackupFolder, null);
		}		

		protected virtual void OnBtnConfigPollFolderPressed(object sender, System.EventArgs e)
		{
			Utils.SelectFolder("Please select the folder to poll", txtPollFolder, null);
		}
		
		protected virtual void OnBtnBrowsePollFolderPressed(object sender, System.EventArgs e)
		{
			Utils.SelectFolder("Please select the folder to poll", txtPollFolderPath, null);
		}		
		
		/// <summary>
		/// Each Variables dialog is bound to one field and opened with Show, which does not block.
		/// The VariablesScreen value picks the variable set: VariablesBeforeBurst for the backup
		/// folder, VariablesDistribute for the email and upload fields, and VariablesBurst for the
		/// others.
		/// </summary>
		protected virtual void OnBtnBurstFileNameVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtBurstFileName, numberOfUserVariables);
			variables.Show();
		}

		protected virtual void OnBtnOutputFolderVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtOutputFolder, numberOfUserVariables);
			variables.Show();
		}

		protected virtual void OnBtnBackupFolderVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBeforeBurst, txtBackupFolder, numberOfUserVariables);
			variables.Show();
		}
		
		protected virtual void OnBtnQuarantineFolderVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtQuarantineFolder, numberOfUserVariables);
			variables.Show();
		}		
		
		protected virtual void OnBtnQuarantineFolderPressed(object sender, System.EventArgs e)
		{
			Utils.SelectFolder("Please select quarantine folder", txtQuarantineFolder, null);
		}	

		protected virtual void OnBtnSubjectVariables(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, txtSubject, numberOfUserVariables);
			variables.Show();
		}		
		
		protected virtual void OnBtnMessageVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, null, numberOfUserVariables);			
			
			// Page 1 of the message notebook holds the plain text and page 0 holds the HTML, so
			// the variables go into the editor on the visible page.
			if (emailMessageTab.CurrentPage == 1)
				variables.SetTextView(txtMessage);
			else
				variables.SetTextView(txtHTMLMessage);
				
			variables.Show();
		}	
		
		protected virtual void OnBtnZoomMessagePressed(object sender, System.EventArgs e)
		{
			// The zoom dialog gets both messages, the HTML flag and the current page, and runs
			// modally.
			ZoomMessage zoomMessage = new ZoomMessage(chkHTML.Active, txtHTMLMessage.Buffer.Text, txtMessage.Buffer.Text, emailMessageTab.CurrentPage, numberOfUserVariables);
			int res = zoomMessage.Run();
			
			// The results are read before Destroy, while the dialog still exists.
			String htmlMessage = zoomMessage.HtmlMessage;
			String textMessage = zoomMessage.TextMessage;
			int currentPage = zoomMessage.currentPage;

			zoomMessage.Destroy();
			
			// Cancelling discards the edits. On OK, the page is restored, and each non-null text
			// replaces its editor; HTML is copied back only when HTML is enabled.
			if (res == (int)ResponseType.Ok)
			{
				emailMessageTab.CurrentPage = currentPage;

				if (chkHTML.Active)
				{
					if (htmlMessage != null)
						txtHTMLMessage.Buffer.Text = htmlMessage;
				}	
				
				if (textMessage != null)
					txtMessage.Buffer.Text = textMessage;
			}
		}			
		
		protected virtual void OnBtnBCCVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, txtBCC, numberOfUserVariables);
			variables.Show();	
		}	
		
		protected virtual void OnBtnCCVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, txtCC, numberOfUserVariables);
			variables.Show();	
		}	
		
		protected virtual void OnBtnToVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, txtTo, numberOfUserVariables);
			variables.Show();	
		}	
		
		protected virtual void OnBtnPortVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtPort, numberOfUserVariables);
			variables.Show();
		}					
		
		protected virtual void OnBtnPasswordVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtPassword, numberOfUserVariables);
			variables.Show();
		}		
		
		protected virtual void OnBtnUsrNameVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtUserName, numberOfUserVariables);
			variables.Show();
		}
		
		protected virtual void OnBtnSenderHostVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtHost, numberOfUserVariables);
			variables.Show();
		}

		protected virtual void OnBtnSenderEmailAddressVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtSenderEmailAddress, numberOfUserVariables);
			variables.Show();
		}

		protected virtual void OnBtnSenderNameVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtSenderName, numberOfUserVariables);
			variables.Show();
		}		

		protected virtual void OnBtnFTPVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesDistribute, txtUploadCommand, numberOfUserVariables);
			variables.Show();
		}
		
		protected virtual void OnBtnLoadTemplatePressed(object sender, System.EventArgs e)
		{
			// Page 1 loads plain .txt templates, and any other page loads .htm or .html templates.
			if (emailMessageTab.CurrentPage == 1)
				LoadTemplate(Directory.GetCurrentDirectory() + "/templates", new String[1]{"*.txt"}, txtMessage);
			else
				LoadTemplate(Directory.GetCurrentDirectory() + "/templates", new String[2]{"*.htm", "*.html"}, txtHTMLMessage);
		}
		
		protected virtual void OnBtnSaveTemplatePressed(object sender, System.EventArgs e)
		{
			if (emailMessageTab.CurrentPage == 1)
				SaveTemplate(Directory.GetCurrentDirectory() + "/templates", "*.txt", txtMessage);
			else
				SaveTemplate(Directory.GetCurrentDirectory() + "/templates", "*.html", txtHTMLMessage);
		}
		
		/// <summary>
		/// Replaces the whole editor content with the chosen file's text. An empty or null choice
		/// changes nothing.
		/// </summary>
		private void LoadTemplate(String directory, String[] filters, TextView container)
		{
			String fileName = Utils.ChooseFile(directory, filters, "Please select the message template to load", false);
			
			if (fileName != null && fileName.Length > 0)
			{
				using (StreamReader sr = new StreamReader(fileName))
				{
					container.Buffer.Text = sr.ReadToEnd();
				}
			}	
		}
		
		/// <summary>
		/// Adds the extension the filter implies when it is missing. With the *.html filter,
		/// "invoice" becomes "invoice.html", and "a.htm" is kept as it is. StreamWriter overwrites
		/// an existing file.
		/// </summary>
		private void SaveTemplate(String directory, String filter, TextView container)
		{
			String fileName = Utils.SaveFile(directory, filter, "Save message template file");
			
			if (fileName != null && fileName.Length > 0)
			{
				if (filter.Equals("*.txt"))
				{
					if (!fileName.EndsWith(".txt"))
						fileName = fileName + ".txt";
				}
				else
				{
					if (!fileName.EndsWith(".html") && !fileName.EndsWith(".htm"))
						fileName = fileName + ".html";
				}
					
				using (StreamWriter sw = new StreamWriter(fileName))
				{
					sw.Write(container.Buffer.Text);
				}				
			}
		}
		
		protected virtual void OnChkHTMLToggled(object sender, System.EventArgs e)
		{
			ShowEmailMessageTabs();
		}
		
		private void ShowEmailMessageTabs()
		{
			// Page 0 holds the HTML editor. It is shown and selected only while HTML is enabled,
			// and hidden otherwise.
			if (chkHTML.Active)
			{
				emailMessageTab.GetNthPage(0).Show();
				emailMessageTab.CurrentPage = 0;
			}
			else
				emailMessageTab.GetNthPage(0).Hide();
		}

		protected virtual void OnChkHTMLReleased(object sender, System.EventArgs e)
		{
			// Runs on release, after the toggle, so the reminder appears only when HTML has just
			// been switched on.
			if (chkHTML.Active)
				Utils.ShowMessage(this, MessageType.Info, ButtonsType.Ok, "Please consider to provide an alternative plain text message for HTML unaware email clients, such as text-based email clients!");
		}
		
		protected void OnBtnAddAttachmentPressed(object sender, System.EventArgs e)
		{
			// A null path opens the attachment dialog for a new entry. The path is read before
			// Destroy, and only OK appends it.
			AddEditAttachments addEditAttachments = new AddEditAttachments(null, numberOfUserVariables);
			int res = addEditAttachments.Run();

			String attachmentPath = addEditAttachments.AttachmentPath;			

			addEditAttachments.Destroy();
			
			if (res == (int)ResponseType.Ok)
				AddAttachment(attachmentPath);
		}
		
		/// <summary>
		/// The attachment list has one column. A NO_ATTACHMENTS placeholder in the first row is
		/// cleared before the first real path is appended.
		/// </summary>
		private void AddAttachment(String attachmentPath)
		{
			if (attachmentPath != null && attachmentPath.Length > 0)
			{
				ListStore store = (ListStore)attachmentsList.Model;
				TreeIter iter;
				
				store.GetIterFirst(out iter);
				
				String sel = store.GetValue(iter, 0).ToString();
				
				if (sel != null)
				{	
					if (sel.Equals(NO_ATTACHMENTS))
						store.Clear();
				}
				
				store.AppendValues(attachmentPath);			
			}
		}

		protected void OnBtnRemoveAttachmentPressed(object sender, System.EventArgs e)
		{
			RemoveSelectedListItem(attachmentsList, NO_ATTACHMENTS, null);
		}
		
		/// <summary>
		/// The placeholder row cannot be removed. A real row is removed only after a Yes answer. If
		/// the list ends up empty, the placeholder goes back, with two columns when emptyColumn1 is
		/// given (the merge list) and one column otherwise (attachments).
		/// </summary>
		private void RemoveSelectedListItem(NodeView list, String emptyColumn0, String emptyColumn1)
		{
			ListStore store = (ListStore)list.Model;
			TreeModel model;
			TreeIter iter;
			TreeSelection selection = list.Selection;
			
			if (selection.GetSelected(out model, out iter))
			{
				String sel = model.GetValue(iter, 0).ToString();
				
				if (!sel.Equals(emptyColumn0))
				{
					ResponseType response;
					
					// When only one attachment is left, the question asks about sending without
					// attachments.
					if (store.IterNChildren() == 1 && list == attachmentsList)
						response = Utils.AskQuestion(this, "Are you sure you want to send your emails without any attachment?");
					else
						response = Utils.AskQuestion(this, "Delete selected item?");					
				
					if (response == ResponseType.Yes)
						store.Remove(ref iter);
				}	
				
				if (store.IterNChildren() == 0)
				{
					if (emptyColumn1 != null)
						store.AppendValues(emptyColumn0, emptyColumn1);
					else
						store.AppendValues(emptyColumn0);
				}	
			}
		}

		/// <summary>
		/// Edits the selected attachment in place. With no selection it shows a warning, and on the
		/// placeholder row it reports that there is nothing to edit.
		/// </summary>
		protected void OnBtnEditAttachmentPressed(object sender, System.EventArgs e)
		{
			String attachmentPath = "";
			
			ListStore store = (ListStore)attachmentsList.Model;
			TreeModel model;
			TreeIter iter;
			TreeSelection selection = attachmentsList.Selection;
			
			if (selection.GetSelected(out model, out iter))
			    attachmentPath = model.GetValue(iter, 0).ToString();

			if (attachmentPath.Length > 0)
			{
				if (!attachmentPath.Equals(NO_ATTACHMENTS))
				{
					AddEditAttachments addEditAttachments = new AddEditAttachments(attachmentPath, numberOfUserVariables);
					int res = addEditAttachments.Run();

					String newAttachmentPath = addEditAttachments.AttachmentPath;			
		
					addEditAttachments.Destroy();
					
					// Only OK writes the dialog's new path into the same row.
					if (res == (int)ResponseType.Ok)
				   	 	model.SetValue(iter, 0, newAttachmentPath);				
				}    
				else
				    Utils.ShowMessage(this, MessageType.Warning, ButtonsType.Ok, "No attachment(s) to edit!");
			}
			else
				Utils.ShowMessage(this, MessageType.Warning, ButtonsType.Ok, "Select an attachment to edit!");				
		}

		protected void OnBtnUpAttachmentPressed(object sender, System.EventArgs e)
		{
			SwapSelectedListItem(attachmentsList, "up");
		}
		
		protected void OnBtnDownAttachmentPressed(object sender, System.EventArgs e)
		{
			SwapSelectedListItem(attachmentsList, "down");
		}
		
		/// <summary>
		/// Swaps the selected row with its neighbour above or below, and only when the list has at
		/// least two rows. For example, with rows 0 to 2 and row 1 selected, "up" swaps rows 0 and
		/// 1.
		/// </summary>
		private void SwapSelectedListItem(NodeView list, String upOrDown)
		{
			ListStore store = (ListStore)list.Model;

			if (store.IterNChildren() > 1)
			{
				TreeModel model;
				TreeIter iter;
				TreeSelection selection = list.Selection;
					
				if (selection.GetSelected(out model, out iter))
				{
					TreePath path = store.GetPath(iter);
				
					// On the first row Prev has nowhere to go and leaves the path unchanged, so
					// the row stays put. On the last row Next points past the end, GetIter fails,
					// and the validity check skips the swap.
					if (upOrDown.Equals("up"))
						path.Prev();
					else	
						path.Next();
					
					TreeIter neighborIter;
					
					store.GetIter(out neighborIter, path);		
					
					if (store.IterIsValid(neighborIter))
						store.Swap(neighborIter, iter);
				}	
			}
		}
		
		protected void OnBtnClearAttachmentsPressed(object sender, System.EventArgs e)
		{
			ClearList(attachmentsList, NO_ATTACHMENTS, null, "Are you sure you want to send your emails without any attachment?");
		}	
		
		/// <summary>
		/// Asks the given question and, only on Yes, empties the list and appends the placeholder
		/// row with the same column rule as RemoveSelectedListItem.
		/// </summary>
		private void ClearList(NodeView list, String emptyColumn0, String emptyColumn1, String deleteAllItems)
		{
			ResponseType response = Utils.AskQuestion(this, deleteAllItems);
			
			if (response == ResponseType.Yes)
			{
				ListStore store = (ListStore)list.Model;
				store.Clear();

				if (emptyColumn1 != null)
					store.AppendValues(emptyColumn0, emptyColumn1);
				else
					store.AppendValues(emptyColumn0);
			}
		}

		protected void OnBtnArchiveFilleNameVariablesPressed(object sender, System.EventArgs e)
		{
			Variables variables = new Variables(Variables.VariablesScreen.VariablesBurst, txtArchiveFileName, numberOfUserVariables);
			variables.Show();
		}
	}
}
