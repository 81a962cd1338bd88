using System;
using System.IO;
using System.Net.Mail;
using System.Diagnostics;
using Gtk;

namespace DocumentBurster
{
	/// <summary>
	/// Provides set of utility functions
	/// </summary>
	public class Utils
	{		
		
		/// <summary>
		/// GetLicenseStatus returns only these values. The comparisons are exact and
		/// case-sensitive.
		/// </summary>
		public const string VALID_LICENSE = "valid";
		public const string INVALID_LICENSE = "invalid";
		public const string EXPIRED_LICENSE = "expired";
		public const string DEMO_LICENSE = "demo";	

		/// <summary>
		/// Shows a folder chooser dialog.
		/// </summary>
		/// <param name="title">
		/// Title of the folder chooser dialog
		/// </param>
		/// <param name="textBox">
		/// Selected folderpath will be pushed back to this TextField.
		/// </param>
		/// <param name="initialFolder">
		/// Initial folder displayed on folder chooser dialog.
		/// </param>
		public static void SelectFolder (string title, Gtk.Entry textBox, string initialFolder)
		{
			// With no parent, the dialog is not transient for any window. Run blocks in a nested
			// loop until a response, and Destroy follows on every path.
			Gtk.FileChooserDialog fc = new Gtk.FileChooserDialog(title, null, Gtk.FileChooserAction.SelectFolder);
			// A null folder leaves GTK's default starting folder.
			if(initialFolder != null)				
				fc.SetCurrentFolder(initialFolder);
			fc.AddButton(Gtk.Stock.Cancel, Gtk.ResponseType.Cancel);
			fc.AddButton(Gtk.Stock.Open, Gtk.ResponseType.Accept);
			
			// Only Accept writes back. Cancel, or closing the dialog, leaves the Entry unchanged.
			if ((ResponseType)fc.Run() ==  Gtk.ResponseType.Accept)
				textBox.Text = fc.Filename;
			fc.Destroy();	
		}
		
		public static void BrowseOutput ()
		{
			Config config = new Config();
			config.Load();
			// The path is cut at its first segment that holds a variable. If the result doesn't
			// exist, the relative or partial path goes to the chooser unchanged.
			string outputPath = GetFolderPathWithoutVariables(config.documentburster.settings.outputfolder);
			bool exists = System.IO.Directory.Exists(outputPath);	
			if(exists)
			{
				DirectoryInfo foldInfo = new DirectoryInfo(outputPath);
				outputPath = foldInfo.FullName;
			}
				
			Utils.ChooseFile(outputPath, new string[]{"*.pdf", "*.xls", "*.xlsx", "*.txt"}, "Browse Generated Reports");
		}
		
		public static void BrowseQuarantine ()
		{
			Config config = new Config();
			config.Load();
			string quarantinePath = GetFolderPathWithoutVariables(config.documentburster.settings.quarantinefolder);
			bool exists = System.IO.Directory.Exists(quarantinePath);
			if(exists)
			{
				DirectoryInfo foldInfo = new DirectoryInfo(quarantinePath);
				quarantinePath = foldInfo.FullName;
			}		
			Utils.ChooseFile(quarantinePath, new string[]{"*.pdf", "*.xls", "*.xlsx"}, "Browse Quarantined Reports");
		}
		
		/// <summary>
		/// Shows a file chooser dialog.
		/// </summary>
		/// <param name="title">
		/// Title of the file chooser dialog
		/// </param>
		/// <param name="folder">
		/// Initial folder displayed on file chooser dialog.
		/// </param>
		/// <param name="filters">
		/// Type of files that will be shown on the file chooser dialog.
		/// </param>
		public static void ChooseFile (string folder, string[] filters, string title)
		{
			// With open set to true, the chosen file is opened and the returned "" is discarded.
			ChooseFile(folder, filters, title, true);
		}
		
		/// <summary>
		/// Shows a file chooser dialog.
		/// </summary>
		/// <param name="title">
		/// Title of the file chooser dialog
		/// </param>
		/// <param name="folder">
		/// Initial folder displayed on file chooser dialog.
		/// </param>
		/// <param name="filters">
		/// Type of files that will be shown on the file chooser dialog.
		/// </param>
		public static string ChooseFile (string folder, string[] filters, string title, bool open)
		{
			Gtk.FileChooserDialog fc = new Gtk.FileChooserDialog(title, null, Gtk.FileChooserAction.Open);
			if(folder != null)
				fc.SetCurrentFolder(folder);
			fc.AddButton(Gtk.Stock.Cancel, Gtk.ResponseType.Cancel);
			fc.AddButton(Gtk.Stock.Open, Gtk.ResponseType.Accept);
			// All patterns go into one filter, so a file matching any pattern is shown. A null
			// filters array throws in the foreach.
			fc.Filter = new Gtk.FileFilter();
			foreach(string filter in filters)
				fc.Filter.AddPattern(filter);
			// Returns "" on cancel and also whenever open is true.
			string selectedFile = "";
			if ((ResponseType)fc.Run() ==  Gtk.ResponseType.Accept)
			{
				if(open)
					OpenFile(fc.Filename);
				else
					selectedFile = fc.Filename;
			}
			fc.Destroy();
			return selectedFile;
		}
		
		/// <summary>
		/// Shows a file chooser dialog.
		/// </summary>
		/// <param name="title">
		/// Title of the file chooser dialog
		/// </param>
		/// <param name="folder">
		/// Initial folder displayed on file chooser dialog.
		/// </param>
		/// <param name="filters">
		/// Type of files that will be shown on the file chooser dialog.
		/// </param>
		public static string[] ChooseFiles (string folder, string[] filters, string title)
		{
			Gtk.FileChooserDialog fc = new Gtk.FileChooserDialog(title, null, Gtk.FileChooserAction.Open);
			fc.SelectMultiple = true;
			if(folder != null)
				fc.SetCurrentFolder(folder);
			fc.AddButton(Gtk.Stock.Cancel, Gtk.ResponseType.Cancel);
			fc.AddButton(Gtk.Stock.Open, Gtk.ResponseType.Accept);
			fc.Filter = new Gtk.FileFilter();
			foreach(string filter in filters)
				fc.Filter.AddPattern(filter);
			// Cancel gives null, not an empty array, so callers must check for null.
			string[] selectedFiles = null;
			if ((ResponseType)fc.Run() ==  Gtk.ResponseType.Accept)
			{	
				selectedFiles = IsUnixLinuxOS() ? GetFilenames(fc) : fc.Filenames;
			}
			fc.Destroy();
			return selectedFiles;
		}
		
		[System.Runtime.InteropServices.DllImport("libgtk-x11-2.0.so.0")]
		static extern IntPtr gtk_file_chooser_get_filenames(IntPtr chooser);

		/// <summary>
		/// GTK#'s Filenames garbles the paths here and later frees them twice, so on Unix the
		/// chooser's list is read directly.
		/// </summary>
		private static string[] GetFilenames(Gtk.FileChooserDialog fc)
		{
			System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
			IntPtr list = gtk_file_chooser_get_filenames(fc.Handle);
			for (IntPtr node = list; node != IntPtr.Zero; node = System.Runtime.InteropServices.Marshal.ReadIntPtr(node, IntPtr.Size))
				files.Add(GLib.Marshaller.FilenamePtrToStringGFree(System.Runtime.InteropServices.Marshal.ReadIntPtr(node)));
			new GLib.SList(list, typeof(string), true, false).Dispose();
			return files.ToArray();
		}
		
		/// <summary>
		/// Opens the given file with its default associated program.
		/// </summary>
		/// <param name="file">
		/// A <see cref="System.String"/>
		/// </param>
		
		public static void OpenFile(string file)
		{
			// open file with default associate program (e.g. pdf reader)
			
			if(System.IO.File.Exists(file))
			{
				Process p = new Process();
				// Shell execute hands the file to the program the OS associates with its type. A
				// missing file produces an info dialog, not an exception.
				p.StartInfo.Verb = "open";  
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = file;
				// Mono shell-executes only programs, so on Unix the desktop's opener gets the file.
				if (IsUnixLinuxOS()) { p.StartInfo.FileName = "xdg-open"; p.StartInfo.Arguments = "\"" + file + "\""; }
                p.Start();
			}else
				Utils.ShowMessage(null, MessageType.Info, ButtonsType.Ok, "File not found.");
		}
		
		public static bool IsUnixLinuxOS()
		{
			if (System.Environment.OSVersion.Platform == PlatformID.Unix)
				return true;
			else 
				return false;
		}

		public static bool IsDocumentBursterServer()
		{
			// Checked relative to the current directory. Either script is enough.
			if (System.IO.File.Exists("startServer.bat") || System.IO.File.Exists("startServer.sh"))
				return true;
			else 
				return false;
		}
		
		
		public static void ShowMessage(Gtk.Window parent, MessageType msgType, ButtonsType btnType, string message)
		{
			// The message is plain text, so a name holding '&' or '<' shows as written.
			MessageDialog md = new MessageDialog(parent, DialogFlags.Modal, 
                msgType, btnType, false,
				message);				
			md.Run();
			md.Destroy();
		}
		
		
		/// <summary>
		/// Keeps the leading segments up to the first one that contains '$'. Any '/' makes '/' the
		/// only separator. Example: "/home/u/reports/${x}/y" splits into "", "home", "u",
		/// "reports", "${x}", "y" and gives "/home/u/reports". "$HOME/out" gives the current
		/// directory. Null throws.
		/// </summary>
		public static string GetFolderPathWithoutVariables(string folderPath)
		{
			string separator = @"\";
			if((folderPath.Contains("/")) ) // means linux
				separator = @"/";
			
			string[] folders = folderPath.Split(separator.ToCharArray());
			
			int endIndex = folders.GetLength(0);
			if(endIndex > 0)
			{
				if(folders[0].Contains("$")) // DB_HOME, DB_OUTPUT, etc
				{
					return System.IO.Directory.GetCurrentDirectory();					
				}else{
					string folderPathOutput = folders[0];
					bool folderFound = false;
					for(int i = 1; i < endIndex && !folderFound; i++)
					{
						string tempFolderPath = folders[i];
						if(!tempFolderPath.Contains("$")) 
							folderPathOutput = folderPathOutput + separator + tempFolderPath;
						else 
							folderFound = true;
					}
					return folderPathOutput;
				}
			}	
			  return "";
		}
		
		public static string SaveFile (string folder, string filter, string title)
		{
			Gtk.FileChooserDialog fc = new Gtk.FileChooserDialog(title, null, Gtk.FileChooserAction.Save);
			if(folder != null)
				fc.SetCurrentFolder(folder);
			fc.AddButton(Gtk.Stock.Cancel, Gtk.ResponseType.Cancel);
			fc.AddButton(Gtk.Stock.Save, Gtk.ResponseType.Accept);
			fc.Filter = new Gtk.FileFilter();
			fc.Filter.AddPattern(filter);
			string selectedFile = "";
			if ((ResponseType)fc.Run() ==  Gtk.ResponseType.Accept)
				selectedFile = fc.Filename;
			fc.Destroy();
			return selectedFile;
		}
		
		/// <summary>
		/// Closing the dialog through the window manager returns DeleteEvent, which callers
		/// comparing with Yes treat as a No.
		/// </summary>
		public static ResponseType AskQuestion(Gtk.Window parent, string message)
		{			
			MessageDialog md = new MessageDialog (parent, DialogFlags.Modal, 
                MessageType.Question, ButtonsType.YesNo, false, message);
			ResponseType response = (ResponseType)md.Run ();
			md.Destroy();
            return response;
		}
		
		/// <summary>
		/// Keeps folderName itself and removes everything inside it. Files are cleared of read-only
		/// first. Each subfolder is emptied recursively before its non-recursive Delete, which
		/// would fail on a non-empty folder.
		/// </summary>
		public static void EmptyFolder(string folderName) 
		{ 
		    DirectoryInfo dir = new DirectoryInfo(folderName); 

		    foreach (FileInfo fi in dir.GetFiles()) 
		    { 
		        fi.IsReadOnly = false; 
		        fi.Delete(); 
		    }
		
		    foreach (DirectoryInfo di in dir.GetDirectories()) 
		    { 
		        EmptyFolder(di.FullName); 
		        di.Delete(); 
		    } 
		} 
		
		/// <summary>
		/// FileInfo.Length throws FileNotFoundException when the file does not exist.
		/// </summary>
		public static bool IsFileEmpty(string filePath)
		{
			FileInfo fileInfo = new FileInfo(filePath);
			return (fileInfo.Length == 0);	
		}		
		
		/// <summary>
		/// Null or empty gives demo. Only exact "valid" or "expired" pass through. Anything else,
		/// "demo" included, gives invalid.
		/// </summary>
		public static string GetLicenseStatus(string licenseStatus){
			
			if(licenseStatus == null || licenseStatus.Length == 0)
				return Utils.DEMO_LICENSE;
			else if(licenseStatus.Equals(Utils.VALID_LICENSE))
				return Utils.VALID_LICENSE;
			else if(licenseStatus.Equals(Utils.EXPIRED_LICENSE))
				return Utils.EXPIRED_LICENSE;
			else
				return Utils.INVALID_LICENSE;
		}
	}
}
