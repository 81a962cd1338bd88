/*
 * Program entry: initializes GTK, creates and shows MainWindow, then runs the event loop until
 * Gtk.Application.Quit is called.
 */
namespace DocumentBurster
{
	class DocumentBurster
	{
		static MainWindow win;
		
		public static void Main (string[] args)
		{
			
			Gtk.Application.Init();
			win = new MainWindow();
			win.Show();
			Gtk.Application.Run();
		}
	}
}
