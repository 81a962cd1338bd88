/*
 * Tests drive the main window inside a fresh copy of the program folder that the ProgramFolder
 * base makes current and in which it answers modal dialogs. Each test builds a MainWindow, reaches
 * its private widgets and actions by field name through reflection, and activates actions as a
 * menu or toolbar click would. Files written under temp and logs are the input the window polls,
 * so the tests pump the GTK loop with WaitFor until its timers refresh the status bar and job
 * list. Messages records each message dialog's text, and Answers chooses its reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Gtk;
using Xunit;

namespace DocumentBurster.Tests
{
	/// <summary>
	/// The main window: start, job monitor, the View and Help menus, Quit.
	/// </summary>
	public class MainWindowTests : ProgramFolder
	{
		[Fact]
		public void StartShowsMenuToolbarNoJobsAndStatus ()
		{
			MainWindow window = new MainWindow ();
			// The status is filled in by a timer rather than at construction, so this waits for
			// it. Contains on Texts needs an exact label text, not a substring.
			Assert.True (WaitFor (() => Texts (Get<Statusbar> (window, "jobsStatus")).Contains ("Great. No Errors/No Warnings")));
			Assert.Contains ("0 report(s) in queue", Texts (Get<Statusbar> (window, "jobsStatus")));
			Assert.Equal ("No jobs", Rows (Get<NodeView> (window, "jobList"))[0][0]);
			Assert.Equal (new[] { "Actions", "View", "Help" }, Get<MenuBar> (window, "mainmenu").Children.Select (item => ((Label) ((MenuItem) item).Child).Text));
			// Pins the toolbar's item count, so adding or removing a toolbar item changes this
			// number.
			Assert.Equal (17, Get<Toolbar> (window, "QuitActionToolbar").NItems);
			foreach (string action in new[] { "MergeBurstAndTraceActionToolbar", "configure16Action", "templates16Action" })
				Get<Gtk.Action> (window, action).Activate ();
			// OrderBy sorts by the enum's values, so the expected list follows the enum's declared
			// order rather than the order of activation.
			Assert.Equal (new[] { "ConfigScreen", "BurstScreen", "ConfigurationTemplatesScreen" },
				Window.ListToplevels ().OfType<Actions> ().Select (actions => Get<Actions.ActionsScreen> (actions, "currentScreen")).OrderBy (screen => screen).Select (screen => screen.ToString ()));
			Get<Gtk.Action> (window, "logo16Action").Activate ();
			Assert.NotNull (Find<About> ());
		}

		[Fact]
		public void JobMonitorFollowsJobFilesAndLogs ()
		{
			MainWindow window = new MainWindow ();
			NodeView list = Get<NodeView> (window, "jobList");
			Func<IEnumerable<string>> status = () => Texts (Get<Statusbar> (window, "jobsStatus"));
			// The row comes from the job file's name: Sales_burst_42.job gives Sales.pdf in column
			// 0 and burst in column 1.
			Write ("temp/Sales_burst_42.job", "");
			Assert.True (WaitFor (() => Rows (list).Any (row => row[0] == "Sales.pdf")));
			Assert.Equal (new[] { "Sales.pdf", "burst", "Running. Please wait....." }, Rows (list).Single ().Take (3));
			Assert.Contains ("1 report(s) in queue", status ());
			// The dots change between refreshes, so this shows the text is still being updated
			// while the job file exists.
			Assert.True (WaitFor (() => Rows (list)[0][2] == "Running. Please wait."));
			// Column 4 is the elapsed time, which must still be under ten seconds.
			Assert.Matches (new Regex ("^00 hrs 00 mins 0[0-9] secs$"), Rows (list)[0][4]);
			// The status follows the contents of the logs, not whether they exist. Emptying
			// errors.log later counts as no errors, and Error(s) alone changes to Error(s) and
			// Warning(s) once warnings.log is written.
			Write ("logs/errors.log", "error");
			Assert.True (WaitFor (() => status ().Contains ("Ups ... Error(s)")));
			Write ("logs/warnings.log", "warning");
			Assert.True (WaitFor (() => status ().Contains ("Ups ... Error(s) and Warning(s)")));
			Write ("logs/errors.log", "");
			Assert.True (WaitFor (() => status ().Contains ("Ups ... Warning(s)")));
			File.Delete ("temp/Sales_burst_42.job");
			Assert.True (WaitFor (() => Rows (list).Single ()[0] == "No jobs" && status ().Contains ("0 report(s) in queue")));
		}

		[Fact]
		public void ViewAndHelpMenusOpenLogsAndFolders ()
		{
			// With a variable in the output folder, the chooser opens at output, the part before
			// the variable.
			EditSettings ("<outputfolder></outputfolder>", "<outputfolder>output/$burst_token$</outputfolder>");
			EditSettings ("<quarantinefolder></quarantinefolder>", "<quarantinefolder>quarantine</quarantinefolder>");
			Directory.CreateDirectory ("output");
			Directory.CreateDirectory ("quarantine");
			MainWindow window = new MainWindow ();
			foreach (string action in new[] { "ViewINFOLogAction", "logging16Action", "ViewErrorLogActionMenu", "ViewErrorLogActionToolbar", "ViewWarnLogActionMenu", "ViewWarnLogActionToolbar" })
				Get<Gtk.Action> (window, action).Activate ();
			// The fresh logs folder is empty, so each of the six log actions reports a missing
			// file, which the base answers with OK.
			Assert.Equal (Enumerable.Repeat ("File not found.", 6), Messages);
			List<string> choosers = new List<string> ();
			OnDialog = dialog => {
				choosers.Add (dialog.Title + " " + ((FileChooserDialog) dialog).CurrentFolder);
				dialog.Respond (ResponseType.Cancel);
			};
			foreach (string action in new[] { "ViewGeneratedReportsAction", "viewgenerated16Action", "ViewALLLogFilesAction", "ViewAllLogFilesActionToolbar", "ViewQuarantinedActionMenu", "ViewQuarantinedActionToolbar", "helpAction", "helpAction1" })
				Get<Gtk.Action> (window, action).Activate ();
			// Each folder is opened by a menu action and a toolbar action, hence each entry is
			// doubled. The Folder prefix is stripped so the paths compare relative to it.
			Assert.Equal (new[] { "Browse Generated Reports output", "Browse Log Files logs", "Browse Quarantined Reports quarantine", "Documentation docs" }.SelectMany (c => new[] { c, c }), choosers.Select (c => c.Replace (Folder + "/", "")));
		}

		[Fact]
		public void AboutShowsTheVersionFromTheSettings ()
		{
			// The text must match settings.xml exactly, or Replace changes nothing and the version
			// assertion fails.
			EditSettings ("<version>2.2</version>", "<version>9.1</version>");
			List<string> warnings = new List<string> ();
			// Collects the Gtk warnings raised while About is built. The handler is removed
			// straight after, so it does not outlive this test's list.
			uint handler = GLib.Log.SetLogHandler ("Gtk", GLib.LogLevelFlags.Warning, (domain, level, message) => warnings.Add (message));
			Get<Gtk.Action> (new MainWindow (), "AboutAction").Activate ();
			GLib.Log.RemoveLogHandler ("Gtk", handler);
			About about = Find<About> ();
			Assert.Equal ("    9.1", Get<Label> (about, "tab1row2").Text);
			Assert.DoesNotContain (warnings, warning => warning.Contains ("markup"));
			// Closing stops the rotating images.
			Click (about, "buttonOk");
			int image = Get<int> (about, "imageIndex");
			Pump (1000);
			// After closing, a second of pumping must leave the image index unchanged.
			Assert.Equal (image, Get<int> (about, "imageIndex"));
		}

		[Fact]
		public void QuitFromMenuAndToolbarAsksToStopPolling ()
		{
			MainWindow window = new MainWindow ();
			// A poll.pid file marks polling as running, which makes Quit ask first. The first
			// question gets No and later ones default to Yes.
			Write ("temp/poll.pid", "1");
			Answers.Enqueue (ResponseType.No);
			foreach (string action in new[] { "QuitActionMenu", "CloseActionToolbar", "CloseActionToolbar" }) {
				bool quit = true;
				// The action runs 100 ms after Application.Run starts, because quitting needs a
				// running main loop.
				GLib.Timeout.Add (100, () => {
					Get<Gtk.Action> (window, action).Activate ();
					return false;
				});
				// If the window never quits, the guard ends the loop and clears quit, so the test
				// fails instead of hanging.
				uint guard = GLib.Timeout.Add (5000, () => {
					quit = false;
					Application.Quit ();
					return false;
				});
				Application.Run ();
				// Removed so that it cannot fire during the next action's loop.
				GLib.Source.Remove (guard);
				Assert.True (quit, action);
			}
			// Two questions in all: No still quits, Yes removes poll.pid, and the third Quit finds
			// no pid and does not ask.
			Assert.Equal (2, Messages.Count (m => m == "Polling is started. Do you want to stop it?"));
			Assert.False (File.Exists ("temp/poll.pid"));
		}
	}
}
