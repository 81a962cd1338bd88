/*
 * Drives the Merge, Burst and Trace screen end to end. Each test opens the screen, fills entries,
 * clicks buttons by widget name, and then checks the messages shown, widget state, files on disk
 * and the engine's log. Runs that reach the engine are awaited through WaitFor or WaitForMessage.
 * Refused input must leave the log empty.
 */
using System.IO;
using System.Linq;
using Gtk;
using Xunit;

namespace DocumentBurster.Tests
{
	/// <summary>
	/// Actions > Merge, Burst and Trace: burst, merge, poll and the quality assurance test run.
	/// </summary>
	public class BurstScreenTests : ProgramFolder
	{
		/// <summary>
		/// Every logged engine command carries this config argument after its input arguments. The
		/// job is named after the file without its extension, so a line reads e.g. "burst job
		/// Invoices: -f &lt;path&gt; -c ./config/burst/settings.xml".
		/// </summary>
		const string TEMPLATE = " -c ./config/burst/settings.xml";

		[Fact]
		public void BurstRunsTheEngineAndShowsTheJobWhileItRuns ()
		{
			string report = Write ("Invoices.pdf", "%PDF");
			Actions actions = Open ("MergeBurstAndTraceAction");
			Get<Entry> (actions, "txtPDFPath").Text = report;
			Click (actions, "btnBurstPDF");
			// While the job runs, the job list shows a row holding the file name and the job type.
			Assert.True (WaitFor (() => Rows (Get<NodeView> (actions, "jobList")).Any (row => row[0] == "Invoices.pdf" && row[1] == "burst")));
			// The engine ends while the main loop is busy: its message waits for the GTK main thread.
			System.Threading.Thread.Sleep (3000);
			// Nothing pumped the main loop during the sleep, so the finish message must still be
			// absent here and may only arrive during the wait below.
			Assert.DoesNotContain ("Job Finished.", Messages);
			Assert.True (WaitForMessage ("Job Finished."));
			Assert.Contains ("burst job Invoices: -f " + report + TEMPLATE, Log ());
			// After the first message, the next two must be the confirmation and the in-progress
			// notice, in that order.
			Assert.Equal (new[] { "Are you sure you want to post another job?", "Operation in progress. Please press OK and wait for job completion." }, Messages.Skip (1).Take (2));
		}

		[Fact]
		public void MergeSendsTheListedReportsInTheirOrder ()
		{
			string first = Write ("a.pdf", "%PDF"), second = Write ("b.pdf", "%PDF");
			Actions actions = Open ("MergeBurstAndTraceAction");
			NodeView list = Get<NodeView> (actions, "mergeReportsList");
			Choose (first);
			Click (actions, "btnAdd");
			Choose (second);
			Click (actions, "btnAdd");
			Assert.Equal (new[] { "a.pdf", "b.pdf" }, Rows (list).Select (row => row[0]));
			list.Selection.SelectPath (new TreePath ("0"));
			// Moving row 0 down turns a, b into b, a. The merge sends that order joined by '|',
			// and the job is named after the first file, b.
			Click (actions, "btnDown");
			Get<Entry> (actions, "txtMergedFileName").Text = "merged\"";
			Get<CheckButton> (actions, "chkBurstOutputMerged").Active = true;
			Click (actions, "btnRun");
			Assert.True (WaitForMessage ("Job Finished."));
			// The quote typed into the merged file name is gone from '-o merged', and the checked
			// box adds '-b'.
			Assert.Contains ("merge job b: -m " + second + "|" + first + TEMPLATE + " -o merged -b", Log ());
		}

		[Fact]
		public void MergeListRemoveUpAndClearKeepThePlaceholderAndAnEmptyListIsRefused ()
		{
			Actions actions = Open ("MergeBurstAndTraceAction");
			NodeView list = Get<NodeView> (actions, "mergeReportsList");
			foreach (string name in new[] { "a.pdf", "b.pdf", "c.pdf" }) {
				Choose (Write (name, ""));
				Click (actions, "btnAdd");
			}
			list.Selection.SelectPath (new TreePath ("2"));
			// Worked through: a, b, c with row 2 moved up gives a, c, b, and removing row 0 then
			// leaves c, b.
			Click (actions, "btnUp");
			list.Selection.SelectPath (new TreePath ("0"));
			Click (actions, "btnRemove");
			Assert.Equal (new[] { "c.pdf", "b.pdf" }, Rows (list).Select (row => row[0]));
			Answers.Enqueue (ResponseType.No);
			Click (actions, "btnClear");
			// Clear answered No keeps both rows. The second Clear has no answer queued; it empties
			// the list down to its two-column placeholder row, and Run treats that row as an empty
			// list.
			Assert.Equal (2, Rows (list).Count);
			Click (actions, "btnClear");
			Assert.Equal (new[] { "No files", "No files selected ..." }, Rows (list).Single ());
			Click (actions, "btnRun");
			Assert.Equal ("Please select the PDF reports to merge!", Messages.Last ());
		}

		[Fact]
		public void PollStartsAndStopsThroughThePidFile ()
		{
			Actions actions = Open ("MergeBurstAndTraceAction");
			Get<Entry> (actions, "txtPollFolderPath").Text = Path.Combine (Folder, "docs");
			Click (actions, "btnStartPoll");
			Assert.True (WaitForMessage ("Polling started."));
			// The pid file path is relative to the current folder. Its presence and the swapped
			// button sensitivity mark a running poll, and End Poll reverses both.
			Assert.True (File.Exists ("temp/poll.pid"));
			Assert.False (Get<Button> (actions, "btnStartPoll").Sensitive);
			Assert.True (Get<Button> (actions, "btnEndPoll").Sensitive);
			Click (actions, "btnEndPoll");
			Assert.False (File.Exists ("temp/poll.pid"));
			Assert.True (Get<Button> (actions, "btnStartPoll").Sensitive);
			Assert.False (Get<Button> (actions, "btnEndPoll").Sensitive);
			Assert.True (WaitFor (() => Log ().Contains ("polling " + Folder + "/docs ended")));
		}

		[Fact]
		public void TestRunPassesTheChosenTokens ()
		{
			string report = Write ("Payslips.pdf", "%PDF");
			Actions actions = Open ("MergeBurstAndTraceAction");
			Get<Entry> (actions, "txtRunTestPDFPath").Text = report;
			Get<Entry> (actions, "txtRunTestListOfTokens").Text = "a,b";
			// No radio button is set before this run, so the list of tokens is the mode already
			// selected. The next run only types a count and is still confirmed as a random-token
			// run.
			Click (actions, "btnRunTestRun");
			Assert.True (WaitForMessage ("Job Finished."));
			Get<Entry> (actions, "txtRunTestRandom").Text = "3";
			Click (actions, "btnRunTestRun");
			Assert.True (WaitFor (() => Messages.Count (m => m == "Job Finished.") == 2));
			Get<RadioButton> (actions, "btnRunTestLAllTokens").Active = true;
			Click (actions, "btnRunTestRun");
			Assert.True (WaitFor (() => Messages.Count (m => m == "Job Finished.") == 3));
			Assert.Equal (new[] { "Are you sure you want to test list of tokens: [a,b]?", "Are you sure you want to test 3 random tokens?", "Are you sure you want to test all tokens?" }, Messages.Where (m => m.Contains ("test")));
			// The trailing newline pins each token option as the end of its logged line.
			foreach (string tokens in new[] { " -tl a,b", " -tr 3", " -ta" })
				Assert.Contains ("test job Payslips: -f " + report + TEMPLATE + tokens + "\n", Log ());
		}

		/// <summary>
		/// The Select and Browse buttons fill their fields, the View buttons browse their folders
		/// or logs, and Close closes the screen.
		/// </summary>
		[Fact]
		public void ButtonsChooseBrowseAndClose ()
		{
			Actions actions = Open ("MergeBurstAndTraceAction");
			// Each triple names a Select or Browse button, the entry it fills and the chosen file
			// or folder name. The file r.pdf is rewritten on each round.
			foreach (string[] names in new[] { new[] { "btnPDFPath", "txtPDFPath", "r.pdf" }, new[] { "btnRunTestPDFPath", "txtRunTestPDFPath", "r.pdf" }, new[] { "btnBrowsePollFolder", "txtPollFolderPath", "docs" } }) {
				string file = Path.Combine (Folder, names[2]);
				Write ("r.pdf", "%PDF");
				Choose (file);
				Click (actions, names[0]);
				Assert.Equal (file, Get<Entry> (actions, names[1]).Text);
			}
			string titles = "";
			OnDialog = dialog => {
				titles += dialog.Title + "|";
				dialog.Respond (ResponseType.Cancel);
			};
			foreach (string button in new[] { "btnViewBurstedFiles", "btnViewBurstedFilesMerge", "btnViewGeneratedFiles", "btnViewBurstedFilesRunTest", "btnViewAllLogs", "btnViewQuarantined", "btnViewErrorLogFile", "btnViewWarnLogFile" })
				Click (actions, button);
			// Eight View buttons give six dialog titles, and the four generated-report views share
			// one title. The error and warning log buttons show 'File not found.' instead, as the
			// next line checks.
			Assert.Equal ("Browse Generated Reports|Browse Generated Reports|Browse Generated Reports|Browse Generated Reports|Browse Log Files|Browse Quarantined Reports|", titles);
			Assert.Equal (new[] { "File not found.", "File not found." }, Messages.Skip (1));
			Click (actions, "buttonOkBurst");
			Assert.Null (Find<Actions> ());
		}

		[Fact]
		public void InvalidInputIsRefusedBeforeTheEngineRuns ()
		{
			Actions actions = Open ("MergeBurstAndTraceAction");
			string missing = Path.Combine (Folder, "missing.pdf");
			// The six refusals, in order, are: an empty report, then a missing report; an empty
			// poll folder, then a missing one; an empty token list with that mode chosen; and a
			// count that is not a number.
			Click (actions, "btnBurstPDF");
			Get<Entry> (actions, "txtPDFPath").Text = missing;
			Click (actions, "btnBurstPDF");
			Click (actions, "btnStartPoll");
			Get<Entry> (actions, "txtPollFolderPath").Text = missing;
			Click (actions, "btnStartPoll");
			Get<Entry> (actions, "txtRunTestPDFPath").Text = Write ("r.pdf", "");
			Get<RadioButton> (actions, "btnRunTestListOfTokens").Active = true;
			Click (actions, "btnRunTestRun");
			Get<Entry> (actions, "txtRunTestRandom").Text = "some";
			Click (actions, "btnRunTestRun");
			Assert.Equal (new[] {
				"Please select the PDF or Excel report to burst!",
				"File does not exist. Please select an existing file!",
				"Please select the folder to poll!",
				"Folder does not exist. Please select an existing folder to poll!",
				"Please provide a comma separated list of burst tokens which should be tested!",
				"Please provide the number of random burst tokens which should be tested!"
			}, Messages.Where (m => m.StartsWith ("Please") || m.StartsWith ("File") || m.StartsWith ("Folder")));
			// The pause gives any started job time to write to the log. An empty log shows that
			// none of these clicks reached the engine.
			Pump (500);
			Assert.Equal ("", Log ());
		}
	}
}
