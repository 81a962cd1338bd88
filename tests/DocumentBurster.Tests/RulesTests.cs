/*
 * Tests call the Utils helpers directly and drive Actions screens opened through the main window's
 * menu. They check the licence page against each licence status, the sender options for the test
 * email server, how a folder path is cut at its first variable, and how the logging page clears
 * logs and quarantined files. The licence and settings files are rewritten in the test folder
 * before each check.
 */
using System.Linq;
using System.IO;
using System.Reflection;
using Gtk;
using Xunit;

namespace DocumentBurster.Tests
{
	/// <summary>
	/// The rules the jobs rest on: licence states, folder paths, the logging page's clean-up.
	/// </summary>
	public class RulesTests : ProgramFolder
	{
		[Fact]
		public void LicenseStatusDecidesWhatTheLicensePageShows ()
		{
			// Null and empty both mean demo. Matching is case-sensitive, so Valid is invalid, and
			// a stored demo status is also invalid.
			Assert.Equal (new[] { "demo", "demo", "valid", "expired", "invalid", "invalid" },
				new[] { null, "", "valid", "expired", "demo", "Valid" }.Select (Utils.GetLicenseStatus));
			Actions actions = Open ("ConfigureAction");
			// The private loader is invoked through reflection after each rewrite of the licence
			// file, so one screen is reused for every state.
			MethodInfo load = typeof (Actions).GetMethod ("LoadLicenseDetails", BindingFlags.NonPublic | BindingFlags.Instance);
			// Each state lists the stored status, the latest version, the one button expected
			// visible, and the expected version text.
			foreach (string[] state in new[] {
				new[] { "valid", "2.2", "btnLicenseActive", "You have the latest version (2.2)" },
				new[] { "expired", "3.0", "btnLicenseExpired", "Latest version is 3.0 (You have 2.2)" },
				new[] { "revoked", "", "btnLicenseInvalid", "Latest version is --.--.-- (You have 2.2)" },
				new[] { "", "", "btnLicenseDemo", "" } }) {
				Write (LicenseDetails.LICENSE_FILE_PATH, "<licenseinfo><license><key>K</key><status>" + state[0] + "</status><latestversion>" + state[1] + "</latestversion></license></licenseinfo>");
				// Cleared before each load so that text from the previous state cannot carry over
				// into the empty expected text of the demo case.
				Get<Label> (actions, "txtVersion").Text = "";
				load.Invoke (actions, null);
				// Exactly one of the four licence buttons may be visible.
				Assert.Equal (new[] { state[2] }, new[] { "btnLicenseDemo", "btnLicenseActive", "btnLicenseInvalid", "btnLicenseExpired" }.Where (button => Get<Button> (actions, button).Visible));
				Assert.Equal (state[3], Get<Label> (actions, "txtVersion").Text);
				// The renew link appears only when the licence has expired. The download field
				// appears for any status except empty or valid, and the change log for any
				// non-empty status.
				Assert.Equal (state[0] == "expired", Get<Entry> (actions, "txtRenewLink").Visible);
				Assert.Equal (state[0] != "" && state[0] != "valid", Get<Entry> (actions, "txtDownload").Visible);
				Assert.Equal (state[0] != "", Get<Label> (actions, "lblChangeLog").Visible);
			}
		}

		[Fact]
		public void TestServerOffersTheSenderOnlyWhereItDiffers ()
		{
			string settings = File.ReadAllText ("config/burst/settings.xml").Replace ("<name></name>", "<name>Alice</name>");
			int address = settings.IndexOf ("<fromaddress></fromaddress>");
			// Replaces only the first empty fromaddress element, whereas Replace would change
			// every one. 27 is the length of that element.
			Write ("config/burst/settings.xml", settings.Substring (0, address) + "<fromaddress>alice@example.test</fromaddress>" + settings.Substring (address + 27));
			Actions actions = Open ("ConfigureAction");
			CheckButton copyName = Get<CheckButton> (actions, "chkTestEmailServerCopyFromName");
			CheckButton copyAddress = Get<CheckButton> (actions, "chkTestEmailServerCopyFromEmailAddress");
			// Only the address option is offered. Its label is Use followed by the configured
			// address, and checking it copies the address into the test server's field.
			Assert.False (copyName.Visible);
			Assert.True (copyAddress.Visible);
			Assert.Equal ("Use alice@example.test", copyAddress.Label);
			copyAddress.Active = true;
			Assert.Equal ("alice@example.test", Get<Entry> (actions, "txtTestServerSenderEmailAddress").Text);
		}

		[Fact]
		public void FolderPathStopsAtTheFirstVariable ()
		{
			// The path is cut before the first segment that holds a variable. A path that starts
			// with a variable gives the current directory, backslash paths are handled too, and
			// empty input stays empty.
			Assert.Equal ("/home/u/reports", Utils.GetFolderPathWithoutVariables ("/home/u/reports/${x}/y"));
			Assert.Equal (Directory.GetCurrentDirectory (), Utils.GetFolderPathWithoutVariables ("$HOME/out"));
			Assert.Equal (@"C:\out", Utils.GetFolderPathWithoutVariables (@"C:\out\$burst_token$\a"));
			Assert.Equal ("", Utils.GetFolderPathWithoutVariables (""));
		}

		[Fact]
		public void LoggingPageClearsLogsAndQuarantinedFiles ()
		{
			// The quarantine folder has a variable, so clearing works on quarantine itself,
			// including its subfolder.
			EditSettings ("<quarantinefolder></quarantinefolder>", "<quarantinefolder>quarantine/$burst_token$</quarantinefolder>");
			Directory.CreateDirectory ("quarantine/2026");
			Write ("quarantine/2026/a.pdf", "");
			Actions actions = Open ("MergeBurstAndTraceAction");
			Click (actions, "btnViewInfoLogFile");
			Assert.Equal ("File not found.", Messages.Last ());
			foreach (string log in new[] { "info", "errors", "warnings" })
				Write ("logs/" + log + ".log", log);
			// With nothing queued, confirmations get Yes, so the info and error logs go. The
			// queued No keeps warnings.log.
			Click (actions, "btnClearInfoLogFile");
			Click (actions, "btnClearErrorLogFile");
			Answers.Enqueue (ResponseType.No);
			Click (actions, "btnClearWarnLogFile");
			Assert.Equal (new[] { "logs/warnings.log" }, Directory.GetFiles ("logs"));
			Click (actions, "btnClearAllLogFiles");
			Assert.Empty (Directory.GetFiles ("logs"));
			Click (actions, "btnClearQuarantinedFiles");
			Assert.Equal (new[] { "Delete all log files?", "Delete all quarantined files?" }, Messages.Skip (Messages.Count - 2));
			Assert.Empty (Directory.GetFileSystemEntries ("quarantine"));
		}
	}
}
