using System;
using Gtk;
using Gdk;

namespace Stetic
{
	internal class IconLoader
	{
		public static Gdk.Pixbuf LoadIcon (Gtk.Widget widget, string name, Gtk.IconSize size)
		{
			Gdk.Pixbuf ico = widget.RenderIcon (name, size, null);
			if (ico != null)
				return ico;

			int w, h;
			Icon.SizeLookup (size, out w, out h);

			try {
				return IconTheme.Default.LoadIcon (name, w, (IconLookupFlags) 0);
			} catch (System.Exception) {
				// The name check ends the recursion when the fallback icon is also missing.
				if (name != "gtk-missing-image") {
					return LoadIcon (widget, "gtk-missing-image", size);
				} else {
					// Missing image not found?  Draw a custom dumb one
					Gdk.Pixmap pm;

					//create new bitmap
					pm = new Gdk.Pixmap (Gdk.Screen.Default.RootWindow, w, w);

					//get gc
					Gdk.GC gc = new Gdk.GC (pm);

					//clear image to white
					gc.RgbFgColor = new Gdk.Color (255, 255, 255);
					pm.DrawRectangle (gc, true, 0, 0, w, w);

					//draw black rectangle around, like HTML alt tag
					gc.RgbFgColor = new Gdk.Color (0, 0, 0);
					// An outline w-1 wide spans pixels 0 to w-1, the last pixel column and row.
					pm.DrawRectangle (gc, false, 0, 0, w - 1, w - 1);

					//draw red X through image
					gc.SetLineAttributes (3, Gdk.LineStyle.Solid, Gdk.CapStyle.Round, Gdk.JoinStyle.Miter);
					gc.RgbFgColor = new Gdk.Color (255, 0, 0);
					// For w = 16, this runs from (4,4) to (11,11).
					pm.DrawLine (gc, w / 4, w / 4, w - 1 -w / 4, w - 1 - w / 4);
					pm.DrawLine (gc, w - 1-w / 4, w / 4, w / 4, w - 1 - w / 4);

					return Gdk.Pixbuf.FromDrawable (pm, pm.Colormap, 0, 0, 0, 0, w, w);
				}
			}
		}
	}
}
