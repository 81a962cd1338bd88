/*
 * Runs the configuration-template, attachment, test-run, log-file, email-test and license parts of
 * the Actions dialog. Templates are the files in ./config/burst/; getConfigurationTemplates loads
 * each one and encodes it as "name*path", and both the combo and the list split that string apart.
 * Adding, editing or removing a template in the list only changes a hidden status column (loaded,
 * edited, deleted) that drives the cell colours, and SaveConfigurationTemplates later applies
 * those marks to the files. Attachments go from the shared config object into a one-column list
 * and back, with list position becoming each item's order. The test, email-check and license
 * buttons build a documentburster.sh or .bat command line and pass it to RunScript.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using Gtk;

namespace DocumentBurster
{
	public partial class Actions : Dialog
	{

		/// <summary>
		/// Rebuilds the attachments list from config on every call by swapping in a fresh model,
		/// and copies the archive checkbox and archive file name into their widgets.
		/// </summary>
		private void LoadAttachments() {

			ListStore listStore;

			// The view keeps its columns when the model is replaced, so the column is added only
			// on the first call; without this guard each reload would add another "Attachment(s)"
			// column.
			if ( attachmentsList.Columns.GetLength(0) == 0 )
				attachmentsList.AppendColumn ( "Attachment(s)" , new CellRendererText() , "text" , 0 );

			listStore = new ListStore( typeof( string ));

			List<AttachmentItem> attachments = config.documentburster.settings.attachments.items;
			
			// An empty list shows one NO_ATTACHMENTS placeholder row. SaveAttachments compares
			// against the same constant and skips that row, so the placeholder is never stored as
			// a path.
			if ( attachments.Count == 0 ) {

				listStore.AppendValues ( NO_ATTACHMENTS );

			} else {

				// Sorts the config list itself in place by order. Subtraction gives the sign:
				// orders 2 and 0 give 2, so the item with order 0 is listed first.
				attachments.Sort( delegate(AttachmentItem a, AttachmentItem b) {
	
					return a.order - b.order;
				});

				foreach( AttachmentItem attachment in attachments )
					listStore.AppendValues( attachment.path );
			}

			attachmentsList.Model = listStore;

			chkArchiveAttachments.Active = config.documentburster.settings.attachments.archive.archiveattachments;
			
			txtArchiveFileName.Text = GetNormalizedValue ( config.documentburster.settings.attachments.archive.archivefilename );
		}
				
		/// <summary>
		/// Replaces the config attachment items with the rows currently in the list. The items are
		/// cleared first so that rows removed from the list disappear from config. Each row's
		/// position becomes its order, e.g. rows A, B are saved as order 0 and 1, which the sort in
		/// LoadAttachments reproduces.
		/// </summary>
		private void SaveAttachments() {

			config.documentburster.settings.attachments.items.Clear();

			ListStore listStore = (ListStore) attachmentsList.Model;

			TreeIter iter;
			// Walks the rows by taking the path of the first row and advancing it with
			// path.Next(). The loop ends once the advanced path no longer points at a row and
			// IterIsValid reports false.
			listStore.GetIterFirst(out iter);
			TreePath path = listStore.GetPath ( iter );
			
			int i = 0;
			while (listStore.IterIsValid ( iter )) {

				string attachment = listStore.GetValue( iter , 0 ).ToString();
				
				if ( !attachment.Equals ( NO_ATTACHMENTS) ) {
					AttachmentItem attachmentItem = new AttachmentItem();
					attachmentItem.path = attachment;
					// i counts every row, so orders follow display positions.
					attachmentItem.order = i;
					
					config.documentburster.settings.attachments.items.Add ( attachmentItem );
				}
			
				path.Next();
				listStore.GetIter ( out iter , path );
				i++;
			}

			// The archive settings are copied back alongside the items so that both parts of the
			// attachments section stay in step with the widgets.
			config.documentburster.settings.attachments.archive.archiveattachments = chkArchiveAttachments.Active;
			config.documentburster.settings.attachments.archive.archivefilename = txtArchiveFileName.Text;
		}
		
		/// <summary>
		/// Fills the template combo with two columns: the name in column 0 and the file path in
		/// column 1. OnCmbConfigurationTemplateChanged reads both columns.
		/// </summary>
		private void FillConfigurationTemplatesCombo() {

			CellRendererText renderer = new CellRendererText();
			cmbConfigurationTemplate.PackStart (renderer, false);
			
			ListStore store = new ListStore ( typeof( string ) , typeof( string ) );

			List<string> confTemplates = getConfigurationTemplates();
			
			int defaultTemplateIndex = 0;
			
			for ( int i = 0; i < confTemplates.Count; i++ ) {

				// Each entry has the form "name*path". For example,
				// "Settings*./config/burst/settings.xml" splits into the name "Settings" and the
				// path after the '*'.
				string templateName = confTemplates[i].Split('*')[0];
				string templatePath = confTemplates[i].Split('*')[1];
				
				store.AppendValues( templateName , templatePath );
				
				// The row whose path contains settings.xml becomes the initial selection. If
				// several paths match, the last one wins; if none match, row 0 is selected.
				if ( templatePath.ToLower().Contains("settings.xml")) {
					
					defaultTemplateIndex = i;
				}
			}
			
			cmbConfigurationTemplate.Model = store;

			cmbConfigurationTemplate.Active = defaultTemplateIndex;
		}
		
		/// <summary>
		/// Scans every file in ./config/burst/, relative to the current directory, and returns one
		/// "name*path" string per file in the order Directory.GetFiles returns them. GetFiles
		/// throws if the folder does not exist. One Config instance is reused: each file is loaded
		/// into it and its template setting is read straight away.
		/// </summary>
		internal static List<string> getConfigurationTemplates() {
			
			Config configData = new Config();
		
			List<string> confTemplates = new List<string>();

			string path = @"./config/burst/";

			string[] files = Directory.GetFiles(path);

			foreach ( string file in files ) {
				
				configData.Load( file );
				
				string templateName = configData.documentburster.settings.template;

				// Without a stored template name, the name comes from the file name. The file name
				// is lowercased first because ToTitleCase leaves all-capital words unchanged:
				// "MONTHLY.xml" becomes "monthly" and then "Monthly".
				if ( ( templateName == null ) || ( templateName.Length == 0 ) ) {
					
					templateName = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase ( System.IO.Path.GetFileNameWithoutExtension(file).ToLower() );
				}
			
				// The '*' joins name and path. Both callers split on it, so the order
				// name-then-path must not change.
				confTemplates.Add ( templateName + "*" + file ) ;
			}

			
			return confTemplates;
			
			
		}

		/// <summary>
		/// Opens the template dialog in "new" mode. Its name and copy-from values are read before
		/// Destroy, and the row is added only when the dialog returns OK.
		/// </summary>
		protected void OnBtnAddConfigurationTemplatePressed (object sender, System.EventArgs e)
		{
			
			 AddEditConfigurationTemplates addEditConfigurationTemplates = new AddEditConfigurationTemplates ( "new" , "" , "./config/burst/" );
			 
			 int response = addEditConfigurationTemplates.Run();
			 string configurationTemplateName = addEditConfigurationTemplates.ConfigurationTemplateName;
			 string copyValuesFrom = addEditConfigurationTemplates.CopyValuesFrom;
			 
			 addEditConfigurationTemplates.Destroy();
			
			 if ( response == (int) ResponseType.Ok )
			 	AddConfigurationTemplate ( configurationTemplateName , copyValuesFrom );
			 
		}
		
		/// <summary>
		/// Appends a pending row and writes nothing to disk; SaveConfigurationTemplates creates the
		/// file later. Null or empty names are ignored. The path comes from the lowercased name,
		/// e.g. "Invoices" becomes "./config/burst/invoices.xml". The "(*)" suffix marks the row as
		/// unsaved, and the "edited" status shows it in blue and makes the save step write it.
		/// </summary>
		private void AddConfigurationTemplate( string configurationTemplate , string copyInitialValuesFrom ) {
			
			if ( configurationTemplate != null && configurationTemplate.Length > 0 ) {
				
				ListStore listStore = (ListStore) configurationTemplatesList.Model;

				string templatePath = "./config/burst/" + configurationTemplate.ToLower() + ".xml";
			
				string howToUseIt = "<config>" + templatePath + "</config>";
				
				// Columns are name, path, how-to-use text, copy-from file and status, in the same
				// order FillConfigurationTemplatesList defines them.
				listStore.AppendValues ( configurationTemplate + "(*)" , templatePath , howToUseIt , copyInitialValuesFrom , "edited" );
			}
		}

		protected void OnBtnEditConfigurationTemplatePressed (object sender, System.EventArgs e)
		{
			// The names start empty, so an empty string afterwards means nothing was selected.
			string templateName = "";
			string templatePath = "";
			
			TreeModel model;
			TreeIter iter;
			
			TreeSelection selection = configurationTemplatesList.Selection;
			
			if ( selection .GetSelected (out model, out iter) ) {
				
				templateName = model.GetValue(iter,0).ToString();
				templatePath = model.GetValue(iter,1).ToString();
			}
			
			if ( templateName.Length > 0 ) {
			
				AddEditConfigurationTemplates addEditConfigurationTemplates = new AddEditConfigurationTemplates ( "edit" , templateName , templatePath );
			
				int response = addEditConfigurationTemplates.Run();
				string configurationTemplateName = addEditConfigurationTemplates.ConfigurationTemplateName;
				string copyValuesFrom = addEditConfigurationTemplates.CopyValuesFrom;
				
				addEditConfigurationTemplates.Destroy();
			
				// On OK only the name, copy-from file and status change; column 1 keeps the old
				// path, so a renamed template keeps writing to its existing file.
				if ( response == (int) ResponseType.Ok ) {
					
					model.SetValue ( iter , 0 , configurationTemplateName + "(*)" );
					
					model.SetValue ( iter , 3 , copyValuesFrom );
					model.SetValue ( iter , 4 , "edited" );

				}
			} else 
				Utils.ShowMessage ( this , MessageType.Warning , ButtonsType.Ok , "Select a configuration template to edit!" );
		}

		/// <summary>
		/// Marks the selected row "deleted" instead of removing it, so the row stays visible in red
		/// with strikethrough. The file itself is deleted by SaveConfigurationTemplates.
		/// </summary>
		protected void OnBtnRemoveConfigurationTemplatePressed (object sender, System.EventArgs e)
		{
			string templateName = "";
			string templatePath = "";
			
			TreeModel model;
			TreeIter iter;
			
			TreeSelection selection = configurationTemplatesList.Selection;
			
			if ( selection .GetSelected (out model, out iter) ) {
				
				templateName = model.GetValue(iter,0).ToString();
				templatePath = model.GetValue(iter,1).ToString();
			}
			
			if ( templateName.Length > 0 ) {

				// The "(*)" suffix is stripped only for the confirmation text.
				if ( templateName.EndsWith("(*)") )
					templateName = templateName.Substring ( 0 , templateName.Length - 3 );
				
				// The paths in the list are built from the same "./config/burst/" prefix, so this
				// lowercase comparison protects the fallback settings.xml whatever its case on
				// disk.
				if ( templatePath.ToLower().Equals("./config/burst/settings.xml")) {
					Utils.ShowMessage ( this , MessageType.Warning , ButtonsType.Ok , "Configuration file 'settings.xml' cannot be deleted!" );
					return;
				}
				
				ResponseType response = Utils.AskQuestion ( this , "Are you sure you want to delete '" + templateName + " - " + templatePath + "' configuration template?" );
				if ( response != ResponseType.Yes )
					return;
		
				
				model.SetValue ( iter , 4 , "deleted" );
			} else
				Utils.ShowMessage ( this , MessageType.Warning , ButtonsType.Ok , "Select a configuration template to delete!" );
			
		}
	
		/// <summary>
		/// Columns are created once. Each column also gets RenderConfigurationTemplateCell: the
		/// "text" attribute still supplies the text, and the function only sets colour and
		/// strikethrough. Every call rebuilds the store with all rows marked "loaded", which drops
		/// any pending edits or deletions.
		/// </summary>
		private void FillConfigurationTemplatesList() {
			
			if ( configurationTemplatesList.Columns.GetLength(0) == 0 ) {
				
				CellRendererText renderer1 = new CellRendererText();
				CellRendererText renderer2 = new CellRendererText();
				CellRendererText renderer3 = new CellRendererText();
				CellRendererText renderer4 = new CellRendererText();
				
				configurationTemplatesList.AppendColumn ( "Name" , renderer1 , "text" , 0 );
				configurationTemplatesList.AppendColumn ( "Path" , renderer2 , "text" , 1 );
				configurationTemplatesList.AppendColumn ( "How To Use It" , renderer3 , "text" , 2 );
				configurationTemplatesList.AppendColumn ( "Copy Values From" , renderer4 , "text" , 3 );
				
				configurationTemplatesList.GetColumn(0).SetCellDataFunc( renderer1 , new Gtk.TreeCellDataFunc ( RenderConfigurationTemplateCell) ); 
				configurationTemplatesList.GetColumn(1).SetCellDataFunc( renderer2 , new Gtk.TreeCellDataFunc ( RenderConfigurationTemplateCell) ); 
				configurationTemplatesList.GetColumn(2).SetCellDataFunc( renderer3 , new Gtk.TreeCellDataFunc ( RenderConfigurationTemplateCell) ); 
				configurationTemplatesList.GetColumn(3).SetCellDataFunc( renderer4 , new Gtk.TreeCellDataFunc ( RenderConfigurationTemplateCell) ); 
			}
			
			// Five string columns: name, path, how-to-use text, copy-from file, and a status that
			// no column displays.
			ListStore listStore = new ListStore( typeof( string ) , typeof( string ) , typeof (string) , typeof (string) , typeof (string) );
			
			List<string> confTemplates = getConfigurationTemplates();
			
			foreach ( string confTemplate in confTemplates ) {
				string[] confValues = confTemplate.Split ('*');
			
				string templateName = confValues[0];
				string templatePath = confValues[1];
				
				// The how-to-use text shows the element that points a run at this template;
				// settings.xml gets an explanation instead.
				string howToUseIt = "<config>" + templatePath + "</config>";
				if ( templatePath.ToLower().Equals("./config/burst/settings.xml")) 
					howToUseIt = "Fallback configuration used when no other configuration template is defined explicitly. You should never delete settings.xml!";


				listStore.AppendValues( templateName , templatePath , howToUseIt , "" , "loaded" );
			}
			
			configurationTemplatesList.Model = listStore;

		}

		
		/// <summary>
		/// One renderer draws every row, so the colour and strikethrough are reset on each call.
		/// Without the reset, a deleted row's red strikethrough would carry over to the rows drawn
		/// after it. Rows marked deleted are red and struck through, edited rows are blue, and
		/// loaded rows are black.
		/// </summary>
		private void RenderConfigurationTemplateCell( TreeViewColumn column, CellRenderer cell, TreeModel model, TreeIter iter) {

			string status = (string) model.GetValue ( iter , 4);

			(cell as CellRendererText).Foreground = "black";
			(cell as CellRendererText).Strikethrough = false;
			
			if ( status.Equals ( "deleted" ) ) {
				
				(cell as CellRendererText).Foreground = "red";
				(cell as CellRendererText).Strikethrough = true;
				
			} else if ( status.Equals ( "edited" ) ) {
				(cell as CellRendererText).Foreground = "blue";
			} 
			
			
		}
		
		/// <summary>
		/// Applies the pending marks to disk by walking the rows the same way SaveAttachments does.
		/// A deleted row removes its file if it exists. An edited row first copies over the
		/// copy-from file if that file exists, then loads the target into the shared config, sets
		/// its template name and saves it. Afterwards config holds the last edited template.
		/// </summary>
		private void SaveConfigurationTemplates() {
			
			ListStore listStore = (ListStore) configurationTemplatesList.Model;

			TreeIter iter;
			listStore.GetIterFirst(out iter);
			TreePath path = listStore.GetPath ( iter );
			
			while (listStore.IterIsValid ( iter )) {

				string status = listStore.GetValue( iter , 4 ).ToString();

				string confPath = null;
				
				if ( status.Equals ( "deleted" ) ) {
					
					confPath = listStore.GetValue( iter , 1 ).ToString();
					if ( File.Exists ( confPath) ) 
						File.Delete ( confPath );
						
				} else if ( status.Equals ( "edited" ) ) {
					
					confPath = listStore.GetValue( iter , 1 ).ToString();
					
					string copyValuesFrom = listStore.GetValue( iter , 3 ).ToString();
					if ( copyValuesFrom != null ) {
						if ( File.Exists ( copyValuesFrom ) ) {
							// File.Copy without the overwrite flag throws when the target exists,
							// hence the delete first.
							if ( File.Exists ( confPath ) )
								File.Delete ( confPath );
						
							File.Copy ( copyValuesFrom , confPath );
						}
					}
					
					
					string confTemplate = listStore.GetValue( iter , 0 ).ToString();
					
					// Stripping "(*)" stores the bare name, which getConfigurationTemplates reads
					// back on the next listing.
					if ( confTemplate.EndsWith("(*)") )
						confTemplate = confTemplate.Substring ( 0 , confTemplate.Length - 3 );
					
					config.Load ( confPath );
					config.documentburster.settings.template = confTemplate;
					config.Save ( confPath );
				} 
			
				path.Next();
				listStore.GetIter ( out iter , path );
				
			}

		}
		
		/// <summary>
		/// Compares each config value with the widget that edits it and reports true if any
		/// differs. A null burstfilename is treated as "nothing loaded" and reports clean.
		/// </summary>
		private bool IsConfigurationDirty() {
			
			bool dirty = false;
			
			if ( config.documentburster.settings.burstfilename == null )
				return false;
			
			if ( ! config.documentburster.settings.burstfilename.Equals ( txtBurstFileName.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.mergefilename.Equals ( txtDefaultMergeFileName.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.outputfolder.Equals ( txtOutputFolder.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.backupfolder.Equals ( txtBackupFolder.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.quarantinefolder.Equals ( txtQuarantineFolder.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.pollfolder.Equals ( txtPollFolder.Text ) )
				dirty = true;
			
			
			
			// The checkbox values are compared through Equals on bool values.
			if ( ! config.documentburster.settings.sendfiles.Equals ( chkDeliverBurstReports.Active ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.deletefiles.Equals ( chkDeleteBursted.Active ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.quarantinefiles.Equals ( chkQuarantined.Active ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.htmlemail.Equals ( chkHTML.Active ) )
				dirty = true;
			
			
			if ( ! config.documentburster.settings.emailserver.name.Equals ( txtSenderName.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.emailserver.fromaddress.Equals ( txtSenderEmailAddress.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.emailserver.host.Equals ( txtHost.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.emailserver.userid.Equals ( txtUserName.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailserver.userpassword.Equals ( txtPassword.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailserver.port.Equals ( txtPort.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailserver.usessl.Equals ( chkSSL.Active ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailserver.usetls.Equals ( chkTLS.Active ) )
				dirty = true;

			
			if ( ! config.documentburster.settings.emailsettings.to.Equals ( txtTo.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailsettings.cc.Equals ( txtCC.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailsettings.bcc.Equals ( txtBCC.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.emailsettings.subject.Equals ( txtSubject.Text ) )
				dirty = true;

			// Multi-line fields are compared through their text buffers.
			if ( ! config.documentburster.settings.emailsettings.text.Equals ( txtMessage.Buffer.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.emailsettings.html.Equals ( txtHTMLMessage.Buffer.Text ) )
				dirty = true;


			if ( ! config.documentburster.settings.uploadsettings.ftpcommand.Equals ( txtUploadCommand.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.uploadsettings.filesharecommand.Equals ( txtFileShareCommand.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.uploadsettings.ftpscommand.Equals ( txtFTPsCommand.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.uploadsettings.sftpcommand.Equals ( txtSFTPCommand.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.uploadsettings.httpcommand.Equals ( txtHTTPCommand.Text ) )
				dirty = true;

			
			if ( ! config.documentburster.settings.bursttokendelimiters.start.Equals ( txtStartDelimiterBurstToken.Text ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.bursttokendelimiters.end.Equals ( txtEndDelimiterBurstToken.Text ) )
				dirty = true;
			
			
			if ( ! config.documentburster.settings.numberofuservariables.Equals ( txtNumberUserVariables.Text ) )
				dirty = true;

			if ( ! config.documentburster.settings.concurrentdistributionthreads.Equals ( txtNumberDistributionThreads.Text ) )
				dirty = true;

			
			if ( ! config.documentburster.settings.reusetokenswhennotfound.Equals ( chkReuseToken.Active ) )
				dirty = true;
			
			if ( ! config.documentburster.settings.allowlocalemailaddresses.Equals ( chkAllowLocalAdresses.Active ) )
				dirty = true;
			
			return dirty;
		}
		

		/// <summary>
		/// If the configuration screen has unsaved changes, asks to save them before switching. The
		/// question names the template being left, because currentTemplateName is only updated
		/// further down.
		/// </summary>
		protected void OnCmbConfigurationTemplateChanged (object sender, System.EventArgs e)
		{
			//if current screen is Configuration Screen and the current configuration template values were changed and not saved then ask for save prior to switch to another configuration
			
			if ( currentScreen.Equals ( ActionsScreen.ConfigScreen ) ) {
				if ( IsConfigurationDirty() ) {
					ResponseType response = Utils.AskQuestion( this , "Save '" + currentTemplateName + "' configuration?" );
					if ( response == ResponseType.Yes)
						SaveSettings();
				}
			}
			
			TreeIter iter;
			cmbConfigurationTemplate.GetActiveIter ( out iter );
		
			// Reads columns 0 and 1 as filled by FillConfigurationTemplatesCombo: the display name
			// and the file path that later runs pass with -c.
			currentTemplateName = cmbConfigurationTemplate.Model.GetValue ( iter , 0 ).ToString();
			currentTemplateFilePath = cmbConfigurationTemplate.Model.GetValue ( iter , 1 ).ToString();
			
			FillTree();
			LoadSettings();
			
			Utils.ShowMessage( this , MessageType.Info , ButtonsType.Ok , "Configuration '" + currentTemplateName + "' loaded.");
		}
		
		/// <summary>
		/// This and the next three handlers open a Variables window in distribute mode, each bound
		/// to its own upload command entry and given numberOfUserVariables.
		/// </summary>
		protected void OnBtnFileShareVariablesPressed (object sender, System.EventArgs e)
		{
			Variables variables = new Variables ( Variables.VariablesScreen.VariablesDistribute , txtFileShareCommand , numberOfUserVariables );
			variables.Show();
		}
		

		protected void OnBtnFTPsVariablesPressed (object sender, System.EventArgs e)
		{
			Variables variables = new Variables ( Variables.VariablesScreen.VariablesDistribute , txtFTPsCommand , numberOfUserVariables );
			variables.Show();
		}
		
		protected void OnBtnSFTPVariablesPressed (object sender, System.EventArgs e)
		{
			Variables variables = new Variables ( Variables.VariablesScreen.VariablesDistribute , txtSFTPCommand , numberOfUserVariables );
			variables.Show();
		}

		protected void OnBtnHTTPVariablesPressed (object sender, System.EventArgs e)
		{
			Variables variables = new Variables ( Variables.VariablesScreen.VariablesDistribute , txtHTTPCommand , numberOfUserVariables );
			variables.Show();
		}
		
		protected void OnBtnRunTestPDFPathPressed (object sender, System.EventArgs e)
		{
			// The chooser filters for .pdf, .xls and .xlsx files.
			txtRunTestPDFPath.Text = Utils.ChooseFile  ( null , new string[] { "*.pdf" , "*.xls" , "*.xlsx" } , "Please select a PDF or Excel report to test" , false );
		}
		
		/// <summary>
		/// Validates the inputs, asks for confirmation using the label of the active test option,
		/// then builds the command. For example, with all tokens on Windows: documentburster.bat -f
		/// "report.pdf" -c "./config/burst/settings.xml" -ta. The list option adds -tl "a,b", and
		/// the random option adds -tr followed by the count, which validation has parsed as an
		/// integer.
		/// </summary>
		protected void OnBtnRunTestRunPressed (object sender, System.EventArgs e)
		{

			if ( ! ValidateRunTestInputParameters())
				return;
			
			string message = "Are you sure you want to ";

			// The options are checked in order: all tokens, then the list, and otherwise random.
			if ( btnRunTestLAllTokens.Active )
				message =  message + btnRunTestLAllTokens.Label.ToLower();
			else if ( btnRunTestListOfTokens.Active )
				message =  message + btnRunTestListOfTokens.Label.ToLower() + ": [" + txtRunTestListOfTokens.Text + "]" ;
			else 
				message =  message + btnRunTestRandom.Label.ToLower() + " " + txtRunTestRandom.Text + " " + lblRandomTokens.Text;
				
			message  = message + "?";
			
			MessageDialog messageDialog = new MessageDialog(this , DialogFlags.Modal , MessageType.Question , ButtonsType.YesNo , message);
			ResponseType response = (ResponseType) messageDialog.Run();
			
			if ( response == ResponseType.Yes) {
				messageDialog.Destroy();
				
				string command = "";
				
				if ( Utils.IsUnixLinuxOS() ) 
					command = "documentburster.sh -f \"" + txtRunTestPDFPath.Text + "\" -c \"" + currentTemplateFilePath + "\"";
				else
					command = "documentburster.bat -f \"" + txtRunTestPDFPath.Text + "\" -c \"" + currentTemplateFilePath + "\"";
				
				if ( btnRunTestLAllTokens.Active )
					command = command + " -ta";
				else if ( btnRunTestListOfTokens.Active )
					command = command + " -tl \"" + txtRunTestListOfTokens.Text + "\"";
				else 
					command = command + " -tr " + txtRunTestRandom.Text;
				
			
				RunScript ( command , "Job Finished." , false );
				
				
			} else
				messageDialog.Destroy();
			
		}
		
		/// <summary>
		/// Runs the checks in order and stops at the first failure, showing an error and focusing
		/// the field that failed. For the random count only parsing is checked, so any integer
		/// passes.
		/// </summary>
		private bool ValidateRunTestInputParameters() {
			
			if ( txtRunTestPDFPath.Text.Length == 0 ) {
				Utils.ShowMessage ( this , MessageType.Error , ButtonsType.Ok , "Please select the PDF or Excel report to test!");
				txtRunTestPDFPath.GrabFocus();
				return false;
			} 
			
			if ( ! File.Exists ( txtRunTestPDFPath.Text ) ) {
				Utils.ShowMessage ( this , MessageType.Error , ButtonsType.Ok , "File does not exist. Please select an existing file!");
				txtRunTestPDFPath.GrabFocus();
				return false;
			}
			
			if ( btnRunTestListOfTokens.Active ) {
				if ( txtRunTestListOfTokens.Text.Length == 0 ) {
					Utils.ShowMessage ( this , MessageType.Error , ButtonsType.Ok , "Please provide a comma separated list of burst tokens which should be tested!");
					txtRunTestListOfTokens.GrabFocus();
					return false;
				}
			}
			
			if ( btnRunTestRandom.Active ) {
				int result;
				bool success = int.TryParse ( txtRunTestRandom.Text , out result );
			
				if ( !success ) {
					Utils.ShowMessage ( this , MessageType.Error , ButtonsType.Ok , "Please provide the number of random burst tokens which should be tested!");
					txtRunTestRandom.GrabFocus();
					return false;
				}
			
			}
			
			
			return true;
			
		}

		protected void OnTxtRunTestListOfTokensChanged (object sender, System.EventArgs e)
		{
			// Typing a token list selects its option, so the run uses what was typed; the random
			// count entry below works the same way.
			btnRunTestListOfTokens.Active = true;
		}

		protected void OnTxtRunTestRandomChanged (object sender, System.EventArgs e)
		{
			btnRunTestRandom.Active = true;
		}

		protected void OnBtnViewErrorLogFilePressed (object sender, System.EventArgs e)
		{
			// Log paths are built from the current directory. Afterwards focus moves from the
			// button to jobList.
			Utils.OpenFile ( Directory.GetCurrentDirectory () + "/logs/errors.log" );
			
			(sender as Gtk.Button).HasFocus = false;
			jobList.HasFocus = true;
		}

		protected void OnBtnViewWarnLogFilePressed (object sender, System.EventArgs e)
		{
			Utils.OpenFile ( Directory.GetCurrentDirectory () + "/logs/warnings.log" );

			(sender as Gtk.Button).HasFocus = false;
			jobList.HasFocus = true;
		}

		/// <summary>
		/// File.Delete does not throw when the file is missing, so clearing a log twice is
		/// harmless.
		/// </summary>
		protected void OnBtnClearInfoLogFilePressed (object sender, System.EventArgs e)
		{
			ResponseType response = Utils.AskQuestion ( this , "Delete '/logs/info.log' file?" );
			if ( response == ResponseType.Yes)
				File.Delete ( Directory.GetCurrentDirectory () + "/logs/info.log" );
		}

		protected void OnBtnClearErrorLogFilePressed (object sender, System.EventArgs e)
		{
			ResponseType response = Utils.AskQuestion ( this , "Delete '/logs/errors.log' file?" );
			if ( response == ResponseType.Yes)
				File.Delete ( Directory.GetCurrentDirectory () + "/logs/errors.log" );
		}
		
		protected void OnBtnClearWarnLogFilePressed (object sender, System.EventArgs e)
		{
			ResponseType response = Utils.AskQuestion ( this , "Delete '/logs/warnings.log' file?" );
			if ( response == ResponseType.Yes)
				File.Delete ( Directory.GetCurrentDirectory () + "/logs/warnings.log");
		}

		protected void OnBtnClearAllLogFilesPressed (object sender, System.EventArgs e)
		{
			ResponseType response = Utils.AskQuestion ( this , "Delete all log files?" );
			if ( response == ResponseType.Yes)
				Utils.EmptyFolder ( Directory.GetCurrentDirectory () + "/logs");
		}

		/// <summary>
		/// Resolves the quarantine folder setting through GetFolderPathWithoutVariables and empties
		/// it by its full path, but only if the folder exists.
		/// </summary>
		protected void OnBtnClearQuarantinedFilesPressed (object sender, System.EventArgs e)
		{
			ResponseType response = Utils.AskQuestion ( this , "Delete all quarantined files?" );
			if ( response == ResponseType.Yes) {
				
				string quarantineFolder = Utils.GetFolderPathWithoutVariables ( config.documentburster.settings.quarantinefolder );
				
				if ( Directory.Exists ( quarantineFolder ) ) {
					DirectoryInfo dInfo = new DirectoryInfo ( quarantineFolder );
					quarantineFolder = dInfo.FullName;
					Utils.EmptyFolder ( quarantineFolder );
				}
				
			}
		}
		
		/// <summary>
		/// These two handlers open a Variables window in burst mode, bound to the test-server
		/// sender name and address entries.
		/// </summary>
		protected void OnBtnDummyServerSenderNameVariablesPressed (object sender, System.EventArgs e)
		{
			Variables variables = new Variables ( Variables.VariablesScreen.VariablesBurst , txtTestServerSenderName , numberOfUserVariables );
			variables.Show();
		}
		
		protected void OnBtnDummyServerSenderEmailAddressVariablesPressed (object sender, System.EventArgs e)
		{
			Variables variables = new Variables ( Variables.VariablesScreen.VariablesBurst , txtTestServerSenderEmailAddress , numberOfUserVariables );
			variables.Show();
		}
		
		/// <summary>
		/// Only switching the checkbox on copies the value; switching it off leaves the entry
		/// unchanged.
		/// </summary>
		protected void OnChkCopyFromNameToggled (object sender, System.EventArgs e)
		{
			if ( chkTestEmailServerCopyFromName.Active )
				txtTestServerSenderName.Text = GetNormalizedValue ( config.documentburster.settings.emailserver.name );
		}
		
		protected void OnChkCopyFromEmailAddressToggled (object sender, System.EventArgs e)
		{
			if ( chkTestEmailServerCopyFromEmailAddress.Active )
				txtTestServerSenderEmailAddress.Text = GetNormalizedValue ( config.documentburster.settings.emailserver.fromaddress );
		}

		/// <summary>
		/// Both clear-errors buttons reuse the error-log handler, including its confirmation
		/// question.
		/// </summary>
		protected void OnBtnClearErrorsPressed (object sender, System.EventArgs e)
		{
			OnBtnClearErrorLogFilePressed ( sender , e );
		}
		
		protected void OnBtnDummyServerClearErrorsPressed (object sender, System.EventArgs e)
		{
			OnBtnClearErrorLogFilePressed ( sender , e );
		}
		
		/// <summary>
		/// On Unix-like systems this only shows a message. On Windows it runs the start script
		/// through RunScript after the user clicks OK; the script path uses backslashes.
		/// </summary>
		protected void OnBtnStartDummyEmailServerPressed (object sender, System.EventArgs e)
		{
			
			if ( Utils.IsUnixLinuxOS() ) {
				
				MessageDialog messageDialog = new MessageDialog(this , DialogFlags.Modal , MessageType.Info , ButtonsType.Ok , "Test Email Server is available on Windows. Please contact support@vendor.example for learning about alternative ways to test your emails on Unix like systems.");
				messageDialog.Run();
				messageDialog.Destroy();
				
			} else {
				
				MessageDialog messageDialog = new MessageDialog(this , DialogFlags.Modal , MessageType.Info , ButtonsType.Ok , "Click OK and wait few seconds for the Test Email Server to start in the systray. Once the Test Email Server is up you can start sending emails to it.");
				ResponseType response = (ResponseType) messageDialog.Run();
			
			
				if ( response == ResponseType.Ok) {
				
					messageDialog.Destroy();
					
					string command = @"tools\email-tester\start.bat";
						
					RunScript ( command , "The command to start the Test Email Server was initiated. Wait for few seconds to see the Test Email Server started. Once the Test Server is started you can minimize the program in the systray by closing its window." , false );
						
				} else {
					messageDialog.Destroy();
				}
			}
		}
		
		protected void OnBtnTestServerTestConnectionPressed (object sender, System.EventArgs e)
		{
					
			MessageDialog messageDialog = new MessageDialog(this , DialogFlags.Modal , MessageType.Question , ButtonsType.YesNo , "The Test Email Server should be started in the systray. Are you sure you want to send a quick email through the Test Email Server?");
			ResponseType response = (ResponseType) messageDialog.Run();
			
			if ( response == ResponseType.Yes) {
				
				// Settings are saved before the command is built; the command passes -ctec with
				// the current template path.
				SaveSettings();
				
				messageDialog.Destroy();
				
				string command = "";
				
				if ( Utils.IsUnixLinuxOS() ) 
					command = "documentburster.sh -ctec -c \"" + currentTemplateFilePath + "\"" ;
				else
					command = "documentburster.bat -ctec -c \"" + currentTemplateFilePath + "\"";
				
				RunScript ( command , "Email sent. Check the Test Email Server to see the message." , false );
			} else {
				messageDialog.Destroy();
			}
		}
		
		protected void OnBtnTestConnectionPressed (object sender, System.EventArgs e)
		{
					
			
			MessageDialog messageDialog = new MessageDialog(this , DialogFlags.Modal , MessageType.Question , ButtonsType.YesNo , "Send test email? If the email configuration is correct you'll get the message in your email client software (Outlook).");
			ResponseType response = (ResponseType) messageDialog.Run();
			
			if ( response == ResponseType.Yes) {
				
				// Settings are saved first, like the test-server check, but this command passes
				// -cec without -c, so no template path is given.
				SaveSettings();
				
				messageDialog.Destroy();
				
				string command = "";
				
				if ( Utils.IsUnixLinuxOS() ) 
					command = "documentburster.sh -cec";
				else
					command = "documentburster.bat -cec";
				
				RunScript ( command , "Email sent. Check your email client software (Outlook) to see the message." , false );
			} else {
				messageDialog.Destroy();
			}
			
		}
		
	  	/// <summary>
	  	/// Defaults to activating the license (-al) and switches to checking it (-cl) once the
	  	/// stored license status is non-empty. On Yes, the key typed in txtKey is saved into
	  	/// licenseDetails before the command runs. This is the only RunScript call here whose last
	  	/// argument is true.
	  	/// </summary>
	  	protected void OnBtnLicensePressed (object sender, System.EventArgs e)
		{
			string command;
			string message = "Activate license key?";
			
			if ( Utils.IsUnixLinuxOS() ) 
				command = "documentburster.sh -al";
			else
				command = "documentburster.bat -al";

			string licenseStatus = licenseDetails.licenseInfo.license.status;
			if ( licenseStatus != null && licenseStatus.Length > 0 ) {
				message = "Check license key?" ;
				
				if ( Utils.IsUnixLinuxOS() ) 
					command = "documentburster.sh -cl";
				else
					command = "documentburster.bat -cl";				
			}
			
			MessageDialog messageDialog = new MessageDialog(this , DialogFlags.Modal , MessageType.Question , ButtonsType.YesNo , message );
			ResponseType response = (ResponseType) messageDialog.Run();
			
			if ( response == ResponseType.Yes) {
				
				licenseDetails.licenseInfo.license.key = txtKey.Text;
				licenseDetails.Save();
				
				
				messageDialog.Destroy();
				
				RunScript ( command , "Done" , true );
			} else {
				messageDialog.Destroy();
			}
			
			
			
		}
		
	}
}
