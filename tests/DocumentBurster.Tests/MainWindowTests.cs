using System.IO;
using System.Linq;
using Gtk;
using Xunit;

namespace DocumentBurster.Tests
{
	public class MainWindowTests : ProgramFolder
	{
		[Fact]
		public void StartShowsMenuToolbarNoJobsAndStatus ()
		{
			MainWindow window = new MainWindow ();
			Assert.True (WaitFor (() => Texts (Get<Statusbar> (window, "jobsStatus")).Contains ("Great. No Errors/No Warnings")));
			Assert.Contains ("0 report(s) in queue", Texts (Get<Statusbar> (window, "jobsStatus")));
			Assert.Equal ("No jobs", Rows (Get<NodeView> (window, "jobList"))[0][0]);
			Assert.Equal (3, Get<MenuBar> (window, "mainmenu").Children.Length);
		}
	}
}
