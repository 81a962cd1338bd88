/*
 * Gives the main window its behaviour. After Build creates the widgets, it polls job status every
 * 750 ms through StatusUtils. Each menu and toolbar action is routed to a handler. Burst,
 * Configure and Templates open an Actions dialog on a chosen screen, and the view actions open
 * logs, output, the quarantine folder or docs under the working directory via Utils. Closing
 * offers to stop polling by deleting temp/poll.pid.
 */
using System;
using System.Threading;
using Gtk;

namespace DocumentBurster
{
	public partial class MainWindow: Gtk.Window
	{	
		StatusUtils statusUtils = null;
		public MainWindow (): base (Gtk.WindowType.Toplevel)
		{
			Build ();
			// This has to follow Build, which creates jobList and jobsStatus.
			this.statusUtils = new StatusUtils(this.jobList, this.jobsStatus);
			// Because MainWindowFetchStatus returns true, this GLib timeout keeps firing every 750
			// ms for the life of the program.
			GLib.Timeout.Add (750, new GLib.TimeoutHandler (MainWindowFetchStatus));
		}
		
		private bool MainWindowFetchStatus ()
		{		
			this.statusUtils.FetchStatus();
			return true;
		}
		
		protected void OnDeleteEvent (object sender, DeleteEventArgs a)
		{
			this.OnQuitActionMenuActivated(sender, a);
			// Setting RetVal to true stops GTK from destroying the window itself; the application
			// ends through Application.Quit instead.
			a.RetVal = true;
		}	
		
		protected virtual void OnQuitActionMenuActivated (object sender, System.EventArgs e)
		{
			
			// The path is built from the current working directory, so starting the program from
			// another folder checks a different temp/poll.pid.
			string pollPIDPath = System.IO.Directory.GetCurrentDirectory() + "/temp" + "/poll.pid";
			bool pidFileExists = System.IO.File.Exists(pollPIDPath);
			if (pidFileExists)
			{	
				MessageDialog md = new MessageDialog(this, DialogFlags.Modal, 
							MessageType.Question, ButtonsType.YesNo, "Polling is started. Do you want to stop it?");
				ResponseType response = (ResponseType)md.Run ();
				md.Destroy();
				if(response == ResponseType.Yes)
				{					
					// Deleting the pid file is how polling is stopped here, and the thread then
					// blocks for 500 ms before quitting.
					System.IO.File.Delete(pollPIDPath);	
					System.Threading.Thread.Sleep(500);
				}
			}	
			// The program quits in every case, whether the answer was Yes or No or there was no
			// pid file; answering No only leaves the pid file in place.
			Gtk.Application.Quit ();			
		}
		
		protected void OnMergeBurstAndTraceActionMenuActivated (object sender, System.EventArgs e)
		{
			
			// Each activation builds a new Actions dialog, so repeated clicks open several
			// dialogs.
			Actions actions= new Actions (Actions.ActionsScreen.BurstScreen);
			actions.Show();
					
		}
		
		protected void OnConfigureActionMenuActivated (object sender, System.EventArgs e)
		{
			Actions actions= new Actions (Actions.ActionsScreen.ConfigScreen);
			actions.Show();
		}
		
		protected void OnConfigurationTemplatesActionMenuActivated (object sender, System.EventArgs e)
		{			
			Actions actions= new Actions (Actions.ActionsScreen.ConfigurationTemplatesScreen);
			actions.Show();
		}
		
		protected void OnViewGeneratedReportsActionMenuActivated (object sender, System.EventArgs e)
		{
			Utils.BrowseOutput();			
		}

		protected void OnViewInfoLogActionMenuActivated (object sender, System.EventArgs e)
		{			
			Utils.OpenFile(System.IO.Directory.GetCurrentDirectory() + "/logs" + "/info.log");
		}
		
		protected void OnViewErrorLogActionMenuActivated (object sender, System.EventArgs e)
		{
			Utils.OpenFile(System.IO.Directory.GetCurrentDirectory() + "/logs" + "/errors.log");
		}

		protected void OnViewWarnLogActionMenuActivated (object sender, System.EventArgs e)
		{
			Utils.OpenFile(System.IO.Directory.GetCurrentDirectory() + "/logs" + "/warnings.log");
		}
		
		protected void OnViewAllLogFilesActionMenuActivated (object sender, System.EventArgs e)
		{
			// ChooseFile with three arguments opens the picked log in its default program.
			Utils.ChooseFile(System.IO.Directory.GetCurrentDirectory() + "/logs", new string[]{"*.log"}, "Browse Log Files");			
		}
		
		protected void OnQuarantinedReportsActionMenuActivated (object sender, System.EventArgs e)
		{			
			Utils.BrowseQuarantine();		
		}
		
		protected void OnDocumentationActionMenuActivated (object sender, System.EventArgs e)
		{
			Utils.ChooseFile(System.IO.Directory.GetCurrentDirectory() + "/docs", new string[]{"*.pdf"}, "Documentation");
		}
		
		protected void OnAboutActionMenuActivated (object sender, System.EventArgs e)
		{
			About about = new About();
			about.Show();
		}		
	}
}
