/*
 * Registers the program's 16x16 icons as Gtk stock ids on the first call only, loading each PNG
 * from embedded resources into one icon factory.
 */
using Gtk;

namespace Stetic
{
	internal class Gui
	{
		private static bool initialized = false;
		
		internal static void Initialize (Gtk.Widget iconRenderer)
		{
			// The flag is set before loading, so later calls do nothing even if a resource load
			// throws partway.
			if (!initialized) {
				// Initialize stock icons
				initialized = true;
				
				IconFactory iconFactory = new IconFactory ();
				
				// 16x16 icons for widgetlib
				IconSet iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.burst16.png"));
				iconFactory.Add ("burst16", iconSet);
				iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.configure16.png"));
				iconFactory.Add ("configure16", iconSet);
				iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.templates16.png"));
				iconFactory.Add ("templates16", iconSet);
				iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.viewgenerated16.png"));
				iconFactory.Add ("viewgenerated16", iconSet);
				iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.logging16.png"));
				iconFactory.Add ("logging16", iconSet);
				iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.steps16.png"));
				iconFactory.Add ("steps16", iconSet);
				iconSet = new IconSet (Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.logo16.png"));
				iconFactory.Add ("logo16", iconSet);
				// AddDefault makes these ids visible to every widget's icon lookup; without it the
				// factory stays unused.
				iconFactory.AddDefault ();
			} 
		}
	}
}
