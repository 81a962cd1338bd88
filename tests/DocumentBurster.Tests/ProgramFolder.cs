using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Gtk;
using Xunit;

// GTK and the current directory are shared by the whole process, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace DocumentBurster.Tests
{
	/// <summary>
	/// A copy of the program's folder as the build lays it out, made the current directory, with
	/// every modal dialog answered: message dialogs with the next queued answer (Yes or OK when
	/// none is queued), any other dialog by OnDialog.
	/// </summary>
	public class ProgramFolder : IDisposable
	{
		static bool initialized;
		static object unhandled;
		public readonly string Folder;
		public readonly List<string> Messages = new List<string> ();
		public readonly Queue<ResponseType> Answers = new Queue<ResponseType> ();
		public Action<Dialog> OnDialog;
		readonly HashSet<Window> answered = new HashSet<Window> ();
		readonly uint timer;

		public ProgramFolder ()
		{
			if (!initialized) {
				Application.Init ();
				// An exception in a handler fails the test instead of ending the test host.
				GLib.ExceptionManager.UnhandledException += args => {
					unhandled = unhandled ?? args.ExceptionObject;
					args.ExitApplication = false;
				};
				initialized = true;
			}
			string build = AppDomain.CurrentDomain.BaseDirectory;
			Folder = Path.Combine (Path.GetTempPath (), "documentburster-" + Guid.NewGuid ().ToString ("N"));
			foreach (string dir in new[] { "config/burst/internal", "temp", "logs", "templates", "docs" })
				Directory.CreateDirectory (Path.Combine (Folder, dir));
			foreach (string file in new[] { "config/burst/settings.xml", LicenseDetails.LICENSE_FILE_PATH, "documentburster.sh" })
				File.Copy (Path.Combine (build, file), Path.Combine (Folder, file));
			Directory.SetCurrentDirectory (Folder);
			timer = GLib.Timeout.Add (50, Answer);
		}

		bool Answer ()
		{
			foreach (Window window in Window.ListToplevels ()) {
				Dialog dialog = window as Dialog;
				if (dialog == null || !dialog.Visible || !dialog.Modal || answered.Contains (dialog) || dialog is Variables)
					continue;
				answered.Add (dialog);
				MessageDialog message = dialog as MessageDialog;
				if (message != null) {
					Messages.Add (message.Text);
					bool yesNo = message.ActionArea.Children.Any (b => ((Button) b).Label == Stock.Yes);
					message.Respond (Answers.Count > 0 ? Answers.Dequeue () : yesNo ? ResponseType.Yes : ResponseType.Ok);
				} else if (OnDialog != null) {
					// Run apart from this timer, so that the dialogs it opens are answered too.
					Action<Dialog> answer = OnDialog;
					GLib.Timeout.Add (0, () => {
						answer (dialog);
						return false;
					});
				}
			}
			return true;
		}

		/// <summary>
		/// Runs the GTK main loop until the condition holds or the time is up.
		/// </summary>
		public static bool WaitFor (Func<bool> condition, int milliseconds = 10000)
		{
			DateTime end = DateTime.Now.AddMilliseconds (milliseconds);
			do {
				while (Application.EventsPending ())
					Application.RunIteration ();
				if (condition ())
					return true;
				Thread.Sleep (20);
			} while (DateTime.Now < end);
			return false;
		}

		public static void Pump (int milliseconds)
		{
			WaitFor (() => false, milliseconds);
		}

		public bool WaitForMessage (string text)
		{
			return WaitFor (() => Messages.Contains (text));
		}

		public static T Get<T> (object owner, string field)
		{
			return (T) owner.GetType ().GetField (field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (owner);
		}

		/// <summary>
		/// The newest visible window of the type, as the menus and buttons open them.
		/// </summary>
		public static T Find<T> () where T : Window
		{
			return Window.ListToplevels ().OfType<T> ().LastOrDefault (w => w.Visible);
		}

		/// <summary>
		/// A mouse click on the button: pressed, where the dialogs here act, then clicked.
		/// </summary>
		public static void Click (object owner, string button)
		{
			Button b = Get<Button> (owner, button);
			b.Press ();
			b.Click ();
		}

		public static IEnumerable<string> Texts (Widget widget)
		{
			if (widget is Label)
				yield return ((Label) widget).Text;
			Container container = widget as Container;
			if (container != null)
				foreach (Widget child in container.AllChildren)
					foreach (string text in Texts (child))
						yield return text;
		}

		public static List<string[]> Rows (TreeView view)
		{
			return Rows (view.Model);
		}

		public static List<string[]> Rows (TreeModel treeModel)
		{
			List<string[]> rows = new List<string[]> ();
			if (treeModel != null)
				treeModel.Foreach ((model, path, iter) => {
				rows.Add (Enumerable.Range (0, model.NColumns).Select (c => (model.GetValue (iter, c) ?? "").ToString ()).ToArray ());
				return false;
			});
			return rows;
		}

		/// <summary>
		/// Opens a screen from the main window's menu, as the user does.
		/// </summary>
		public static Actions Open (string menuAction)
		{
			Get<Gtk.Action> (new MainWindow (), menuAction).Activate ();
			return Find<Actions> ();
		}

		/// <summary>
		/// Answers the next file choosers with this file, a save dialog with its folder and name,
		/// or cancels them when it is null. (GTK#'s Filenames is broken here: read only Filename.)
		/// </summary>
		public void Choose (string file)
		{
			OnDialog = dialog => {
				FileChooserDialog chooser = (FileChooserDialog) dialog;
				if (file == null) {
					chooser.Respond (ResponseType.Cancel);
					return;
				}
				if (chooser.Action == FileChooserAction.Save) {
					chooser.SetCurrentFolder (Path.GetDirectoryName (file));
					chooser.CurrentName = Path.GetFileName (file);
				} else
					chooser.SelectFilename (file);
				WaitFor (() => chooser.Filename == file, 5000);
				chooser.Respond (ResponseType.Accept);
			};
		}

		public string Write (string file, string text)
		{
			File.WriteAllText (Path.Combine (Folder, file), text);
			return Path.Combine (Folder, file);
		}

		/// <summary>
		/// Replaces text in the program's settings.xml, as an edit by hand would.
		/// </summary>
		public void EditSettings (string text, string replacement)
		{
			Write ("config/burst/settings.xml", File.ReadAllText ("config/burst/settings.xml").Replace (text, replacement));
		}

		public string Log ()
		{
			return File.Exists ("logs/info.log") ? File.ReadAllText ("logs/info.log") : "";
		}

		public void Dispose ()
		{
			GLib.Source.Remove (timer);
			// The main window's status timer lives as long as the program, so it is only hidden;
			// the toolkit's own popup windows are left to their widgets.
			foreach (Window window in Window.ListToplevels ())
				if (window is MainWindow)
					window.Hide ();
				else if (window is Dialog)
					window.Destroy ();
			Pump (100);
			object exception = unhandled;
			unhandled = null;
			Assert.Null (exception);
		}
	}
}
