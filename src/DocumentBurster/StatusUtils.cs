/*
 * Keeps a job list and a status bar in step with the job files on disk and with two log files.
 * FetchStatus is the single entry point. It lazily sets up the list's columns and model, then
 * counts the *.job files in the temp folder under the current directory. It drops rows whose file
 * is gone, appends rows for new files, animates each running row, and sets the log icon and text.
 * Rows and files are matched through SameJob, and the progress fraction and the widgets packed in
 * the constructor persist between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gtk;

namespace DocumentBurster
{
	public class StatusUtils
	{
		/// <summary>
		/// Placeholder row shown while no job files exist; its first cell is how the code
		/// recognises it.
		/// </summary>
		private const string NO_JOBS = "No jobs";
		private const string NO_JOBS_YET = "No jobs are running ...";
		
		private TreeView jobList;
		private Statusbar statusBar;
		private ProgressBar pbar;
		private Image imgLogStatus;
		private Label lblLogStatus;
		/// <summary>
		/// Progress step kept across calls. It advances by 0.2 on each call that finds jobs and
		/// wraps to 0 once it exceeds 1.
		/// </summary>
		private double fraction = 0;
	
		/// <summary>
		/// Day-first creation time. It must agree with the pattern given to ParseExact, or elapsed
		/// times come out blank.
		/// </summary>
		private string DATE_FORMAT = "{0:d/M/yyyy HH:mm:ss}";


		/// <summary>
		/// Packs a progress bar, a log icon and a log label into the status bar once; FetchStatus
		/// only updates them afterwards.
		/// </summary>
		public StatusUtils (TreeView list, Statusbar bar) 
		{
			jobList = list;
			statusBar = bar;
			
			pbar = new ProgressBar ();
			statusBar.PackStart (pbar);
			
			imgLogStatus = new Image ();
			statusBar.PackStart (imgLogStatus, false, true, 0);
			imgLogStatus.Visible = true;
			
			lblLogStatus = new Label ();
			statusBar.PackEnd (lblLogStatus, false, true, 0);
			lblLogStatus.Visible = true;
		}
	
		public void FetchStatus () 
		{		
			ListStore listModel = (ListStore) jobList.Model;				
			
			// A null model means this is the first call, so five text columns are created and the
			// placeholder row is added.
			if (listModel == null) {
				jobList.AppendColumn ("Document Name", new CellRendererText (), "text", 0);
				jobList.AppendColumn ("Job Type", new CellRendererText (), "text", 1);
				jobList.AppendColumn ("Status", new CellRendererText (), "text", 2);			
				jobList.AppendColumn ("Submitted", new CellRendererText (), "text", 3);		
				jobList.AppendColumn ("Time Elapsed", new CellRendererText (), "text", 4);		
			
				listModel = new ListStore (typeof (string), typeof (string), typeof (string), typeof (string), typeof (string));
				listModel.AppendValues (NO_JOBS, NO_JOBS_YET, "", ""); 
			
				jobList.Model = listModel;
			}			
		
			// The path is relative to the current working directory, not to the program's folder.
			DirectoryInfo tempFiles = new DirectoryInfo (Directory.GetCurrentDirectory () + "/temp");
			FileInfo[] jobFiles = tempFiles.GetFiles ("*.job");
			
			// The previous count is popped first, so the status bar's stack holds one message.
			statusBar.Pop (1);
			statusBar.Push (1, jobFiles.Length + " report(s) in queue");
			
			if (jobFiles.Length == 0) {
				pbar.Visible = false;
				TreeIter iter;
				listModel.GetIterFirst (out iter);
				string firstRowValue = listModel.GetValue (iter, 0).ToString ();
				// Rows of finished jobs are replaced by the placeholder, while a placeholder that
				// is already shown is left alone.
				if (!firstRowValue.Equals (NO_JOBS)) {
					listModel.Clear ();
					listModel.AppendValues (NO_JOBS, NO_JOBS_YET, "", "");
				}
			}
			else {				
				pbar.Visible = true;
				pbar.Fraction = fraction;
				fraction+=0.2;
				if (fraction > 1) fraction = 0;
			
				// Rows are collected here and removed after the walk, so the path-based traversal
				// is not disturbed. The placeholder row matches no file, so it is dropped here
				// too.
				List<TreeIter> toRemove = new List<TreeIter> ();
				
				TreeIter iterCells;
				listModel.GetIterFirst (out iterCells);
				if (listModel.IterIsValid (iterCells)) {			
					TreePath path = listModel.GetPath (iterCells);		
				
					while (listModel.IterIsValid (iterCells)) {
						string documentName = listModel.GetValue (iterCells, 0).ToString ();
						string submitted = listModel.GetValue (iterCells, 3).ToString ();
						
						if (! FoundJobFile (documentName, submitted, jobFiles)) {
							toRemove.Add (iterCells);
						}
						else {
							string status = listModel.GetValue (iterCells, 2).ToString ();
							// The dots cycle. A new row starts with five, the next call resets it
							// to one, and each later call adds one until it reaches five again.
							if (status.Equals ("Running. Please wait.....")) status = "Running. Please wait.";
							else status += ".";
							listModel.SetValue (iterCells, 2, status);
						
							try {
								// Read back in the day-first form DATE_FORMAT wrote it in.
								DateTime submittedDate = DateTime.ParseExact (submitted, "d/M/yyyy HH:mm:ss", null);
								DateTime now = DateTime.Now;
								TimeSpan elapsed = now.Subtract (submittedDate);
							
								// Adding the span to midnight lets the time format print it. A
								// span of a day or more shows only its hours within the day; for
								// example, 1h 2m 3s becomes "01 hrs 02 mins 03 secs".
								string elapsedTime = (DateTime.Today + elapsed).ToString ("HH 'hrs' mm 'mins' ss 'secs'");
							
								listModel.SetValue (iterCells, 4, elapsedTime);
							}
							catch (FormatException) {
								listModel.SetValue (iterCells, 4, "");
							}
						}
					
						path.Next ();
						listModel.GetIter (out iterCells, path);
					}
				
					foreach (TreeIter remove in toRemove) {
						TreeIter iter = remove;
						listModel.Remove (ref iter);
					}
				}
			
				List<FileInfo> toAdd = new List<FileInfo> ();
			
				foreach (FileInfo jobFile in jobFiles) {
					if (! FoundJob (jobFile, listModel)) {
						toAdd.Add (jobFile);				
					}
				}
			
				foreach (FileInfo add in toAdd) {
					// A file named "report_burst_x.job" adds "report.pdf" with job type "burst".
					// The file name needs at least one underscore for index 1 to exist.
					listModel.AppendValues (ParseFileName (add), add.Name.Split('_')[1], "Running. Please wait.....", ParseSubmissionTime (add));
				}
			}
			
			string errorsLog = Directory.GetCurrentDirectory () + "/logs/errors.log";
			string warningsLog = Directory.GetCurrentDirectory () + "/logs/warnings.log";
			bool haveErrors = File.Exists (errorsLog) && ! Utils.IsFileEmpty (errorsLog);
			bool haveWarnings = File.Exists (warningsLog) && ! Utils.IsFileEmpty (warningsLog);
			
			// Errors decide the icon whenever they are present. The combined message appears when
			// both logs have content; otherwise the message names whichever log has content.
			string message = "Great. No Errors/No Warnings";
			imgLogStatus.IconName = "gtk-yes";
			if (haveErrors) {
				imgLogStatus.IconName = "gtk-dialog-error";
				if (haveWarnings) 
					message = "Ups ... Error(s) and Warning(s)";
				else
					message = "Ups ... Error(s)";
			}	
			if (haveWarnings) {
				if (haveErrors)
					message = "Ups ... Error(s) and Warning(s)";
				else {
					imgLogStatus.IconName = "gtk-dialog-warning";
					message = "Ups ... Warning(s)";
				}
			}
			
			lblLogStatus.Text = message;
		}		
		
		private bool FoundJobFile (string documentName, string submitted, FileInfo[] jobFiles)
		{
			foreach (FileInfo jobFile in jobFiles) {
				if (SameJob (documentName, submitted, jobFile)) return true;
			}
			
			return false;		
		}
			
		private string ParseFileName (FileInfo jobFile) 
		{
			String name = jobFile.Name;
			return name.Split('_')[0] + ".pdf";
		}
		
		private string ParseSubmissionTime (FileInfo jobFile)
		{
			// Uses the file's creation time, so a row and its file match only while that time
			// reads the same.
			return String.Format (DATE_FORMAT, File.GetCreationTime (jobFile.FullName));		
		}
		
		/// <summary>
		/// Walks the rows by advancing a path, and the loop ends once GetIter no longer yields a
		/// valid row.
		/// </summary>
		private bool FoundJob (FileInfo jobFile, ListStore jobStore)
		{
			TreeIter iter;
			jobStore.GetIterFirst (out iter);
		   	if (jobStore.IterIsValid (iter)) {
				TreePath path = jobStore.GetPath (iter);
			
				while (jobStore.IterIsValid (iter)) {
					string documentName = jobStore.GetValue (iter, 0).ToString ();
					string submitted = jobStore.GetValue (iter, 3).ToString();
				
					if (SameJob (documentName, submitted, jobFile)) return true;
				
					path.Next ();
					jobStore.GetIter (out iter, path);
				}
			}
			return false;
		}
		
		/// <summary>
		/// The shown name must be the one the file name gives, and the submission time must match
		/// exactly.
		/// </summary>
		private bool SameJob (string documentName, string submitted, FileInfo jobFile)
		{		
			string documentNameEx = ParseFileName (jobFile);
			string submitTimeEx = ParseSubmissionTime (jobFile);
			
			if (documentNameEx.Equals (documentName) && submitTimeEx.Equals (submitted)) return true;
			else return false;
		}
	}
}
