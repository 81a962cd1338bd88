using System;
using System.Threading;

using Gtk;

namespace DocumentBurster
{
public partial class About : Gtk.Dialog
{
  Config config = new Config();
  Gdk.Pixbuf[] imageBuffers = new Gdk.Pixbuf[3];
  int imageIndex = 0;

	public About()
	{
		Build();

    config.Load();

    // The version comes from the loaded settings and replaces the placeholder text set in Build;
    // the indent matches the other value rows.
    tab1row2.Text = "    " + config.documentburster.settings.version;

    imageBuffers[0] = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.burst_about.PNG");
    imageBuffers[1] = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.distribute_about.PNG");
    imageBuffers[2] = Gdk.Pixbuf.LoadFromResource("DocumentBurster.resources.schedule_about.PNG");

    // The callback runs on the GTK main loop, so it may touch widgets directly; it keeps firing
    // for as long as it returns true, and is removed with the dialog, whose image it sets.
    uint imageTimer = GLib.Timeout.Add(750,ChangeImage);     // repeat every 750 milliseconds
    this.Destroyed += delegate { GLib.Source.Remove(imageTimer); };
	}

  private bool ChangeImage()
  {
    images.Pixbuf = imageBuffers[imageIndex];
    imageIndex++;
    // Wraps after the third image, so the indexes cycle 0, 1, 2, 0 to match the three-element
    // buffer array.
    if (imageIndex > 2)
        imageIndex = 0;
    return true;     // keep repeating the timer
  }

	protected virtual void OnButtonOkPressed(object sender, System.EventArgs e)
	{
		Destroy();
	}

	protected virtual void OnDeleteEvent(object o, Gtk.DeleteEventArgs args)
	{
		// Closing from the window frame takes the same path as the Close button, so both destroy
		// the dialog.
		OnButtonOkPressed(o, args);
	}
}
}
