/*
 * Builds the About dialog's widgets: a picture above a two-page notebook, plus a Close button in
 * the dialog's action area. The About constructor in the other partial calls Build first, then
 * overwrites the version row and starts cycling the picture, so every field it touches must
 * already be assigned here. Each text row is made by CreateRow and packed top to bottom without
 * expanding. Closing by button or by the window manager ends in the same Destroy call through the
 * handlers wired at the end of Build.
 */
namespace DocumentBurster
{
	public partial class About
	{
		private global::Gtk.VBox infolayout;
		private global::Gtk.Image images;
		private global::Gtk.Notebook aboutTab;
		private global::Gtk.VBox firsttablayout;
		private global::Gtk.Label tab1row1;
		private global::Gtk.Label tab1row2;
		private global::Gtk.Label tab1row3;
		private global::Gtk.Label tab1row4;
		private global::Gtk.Label tab1row5;
		private global::Gtk.Label tab1row6;
		private global::Gtk.Label tab1row7;
		private global::Gtk.Label lblAbout;
		private global::Gtk.VBox secondtablayout;
		private global::Gtk.Label tab2row1;
		private global::Gtk.Label tab2row2;
		private global::Gtk.Label tab2row3;
		private global::Gtk.Label tab2row14;
		private global::Gtk.Label tab2row4;
		private global::Gtk.Label tab2row13;
		private global::Gtk.Label tab2row5;
		private global::Gtk.Label tab2row7;
		private global::Gtk.Label lblAboutEnterprise;
		private global::Gtk.Button buttonOk;

		/// <summary>
		/// Makes one left-aligned row; because UseMarkup is on, tags such as
		/// &lt;b&gt;Version&lt;/b&gt; render as bold text instead of appearing literally.
		/// </summary>
		private static global::Gtk.Label CreateRow (string name, string text)
		{
			global::Gtk.Label row = new global::Gtk.Label ();
			row.Name = name;
			row.Xalign = 0F;
			row.LabelProp = text;
			row.UseMarkup = true;
			return row;
		}

		protected virtual void Build ()
		{
			global::Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.About";
			// Catalog.GetString looks the text up in the gettext catalog, so each row is
			// translated as one whole string, markup included.
			this.Title = global::Mono.Unix.Catalog.GetString ("About DocumentBurster");
			this.Icon = global::Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.16x16.logo16.png");
			this.WindowPosition = global::Gtk.WindowPosition.Center;
			// Modal blocks input to the application's other windows while the dialog is open;
			// Resizable and AllowGrow being false keep it at its built size.
			this.Modal = true;
			this.Resizable = false;
			this.AllowGrow = false;

			global::Gtk.VBox aboutlayout = this.VBox;
			aboutlayout.Name = "aboutlayout";
			aboutlayout.BorderWidth = 2u;

			this.infolayout = new global::Gtk.VBox ();
			this.infolayout.Name = "infolayout";
			this.infolayout.Spacing = 6;

			this.images = new global::Gtk.Image ();
			this.images.Name = "images";
			this.images.Xalign = 0F;
			// Same picture as the first entry of About's image array, so the first 750 ms tick
			// sets the image already shown.
			this.images.Pixbuf = global::Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.burst_about.PNG");
			// Expand and fill false with zero padding keep each child at its natural height,
			// stacked in call order from the top; the rows below follow the same pattern.
			this.infolayout.PackStart (this.images, false, false, 0);

			this.aboutTab = new global::Gtk.Notebook ();
			this.aboutTab.CanFocus = true;
			this.aboutTab.Name = "aboutTab";
			// Pages are numbered in AppendPage order, so page 0 is the version and license page.
			this.aboutTab.CurrentPage = 0;

			// first tab: version, license and copyright
			this.firsttablayout = new global::Gtk.VBox ();
			this.firsttablayout.Name = "firsttablayout";
			this.firsttablayout.Spacing = 6;

			this.tab1row1 = CreateRow ("tab1row1", global::Mono.Unix.Catalog.GetString ("<b>Version</b>"));
			this.firsttablayout.PackStart (this.tab1row1, false, false, 0);
			// About's constructor replaces this text with four spaces plus the version loaded from
			// the settings file, keeping the same indent under the bold heading.
			this.tab1row2 = CreateRow ("tab1row2", global::Mono.Unix.Catalog.GetString ("    2.2"));
			this.firsttablayout.PackStart (this.tab1row2, false, false, 0);
			this.tab1row3 = CreateRow ("tab1row3", global::Mono.Unix.Catalog.GetString ("<b>License</b> - two options available"));
			this.firsttablayout.PackStart (this.tab1row3, false, false, 0);
			this.tab1row4 = CreateRow ("tab1row4", global::Mono.Unix.Catalog.GetString ("    1. Commercial"));
			this.firsttablayout.PackStart (this.tab1row4, false, false, 0);
			this.tab1row5 = CreateRow ("tab1row5", global::Mono.Unix.Catalog.GetString ("    2. Free For Schools (registered schools only)"));
			this.firsttablayout.PackStart (this.tab1row5, false, false, 0);
			this.tab1row6 = CreateRow ("tab1row6", global::Mono.Unix.Catalog.GetString ("<b>Copyright</b>"));
			this.firsttablayout.PackStart (this.tab1row6, false, false, 0);
			// CreateRow parses the text as markup, so the ampersand is written as an entity.
			this.tab1row7 = CreateRow ("tab1row7", global::Mono.Unix.Catalog.GetString ("    (c) 2008-2016 WelveLor Systems &amp; Consulting Ltd."));
			this.firsttablayout.PackStart (this.tab1row7, false, false, 0);

			this.lblAbout = new global::Gtk.Label ();
			this.lblAbout.Name = "lblAbout";
			this.lblAbout.LabelProp = global::Mono.Unix.Catalog.GetString ("About DocumentBurster");
			this.aboutTab.AppendPage (this.firsttablayout, this.lblAbout);
			this.lblAbout.ShowAll ();

			// second tab: feature comparison
			this.secondtablayout = new global::Gtk.VBox ();
			this.secondtablayout.Name = "secondtablayout";
			this.secondtablayout.Spacing = 6;

			this.tab2row1 = CreateRow ("tab2row1", global::Mono.Unix.Catalog.GetString ("<b>DocumentBurster Features</b>"));
			this.secondtablayout.PackStart (this.tab2row1, false, false, 0);
			this.tab2row2 = CreateRow ("tab2row2", global::Mono.Unix.Catalog.GetString ("    1. Send PDF reports by email and/or FTP,FTPS,SFTP,TFTP,shared drives,samba servers,WebDAV servers..."));
			this.secondtablayout.PackStart (this.tab2row2, false, false, 0);
			this.tab2row3 = CreateRow ("tab2row3", global::Mono.Unix.Catalog.GetString ("    2. Upload (publish) reports to Microsoft SharePoint and other enterprise like portal products"));
			this.secondtablayout.PackStart (this.tab2row3, false, false, 0);
			this.tab2row14 = CreateRow ("tab2row14", global::Mono.Unix.Catalog.GetString ("    3. Easy to integrate with existing software solutions"));
			this.secondtablayout.PackStart (this.tab2row14, false, false, 0);
			this.tab2row4 = CreateRow ("tab2row4", global::Mono.Unix.Catalog.GetString ("<b>DocumentBurster Server Features</b>"));
			this.secondtablayout.PackStart (this.tab2row4, false, false, 0);
			this.tab2row13 = CreateRow ("tab2row13", global::Mono.Unix.Catalog.GetString ("    1. Runs as a central report distribution server which can be used simultaneously by multiple people and/or apps"));
			this.secondtablayout.PackStart (this.tab2row13, false, false, 0);
			this.tab2row5 = CreateRow ("tab2row5", global::Mono.Unix.Catalog.GetString ("    2. Can be started and automated as Windows Services"));
			this.secondtablayout.PackStart (this.tab2row5, false, false, 0);
			this.tab2row7 = CreateRow ("tab2row7", global::Mono.Unix.Catalog.GetString ("    3. Can schedule reports distribution daily,weekly,every other day,third Monday of the month,etc."));
			this.secondtablayout.PackStart (this.tab2row7, false, false, 0);

			this.lblAboutEnterprise = new global::Gtk.Label ();
			this.lblAboutEnterprise.Name = "lblAboutEnterprise";
			this.lblAboutEnterprise.LabelProp = global::Mono.Unix.Catalog.GetString ("DocumentBurster vs DocumentBurster Server");
			this.aboutTab.AppendPage (this.secondtablayout, this.lblAboutEnterprise);
			this.lblAboutEnterprise.ShowAll ();

			// PackEnd anchors the notebook to the bottom of infolayout, below the picture packed
			// at the start.
			this.infolayout.PackEnd (this.aboutTab, false, false, 0);
			aboutlayout.PackStart (this.infolayout, false, false, 0);

			// ActionArea is the dialog's built-in button row; LayoutStyle End pushes the Close
			// button to its trailing end.
			global::Gtk.HButtonBox aboutButtonArea = this.ActionArea;
			aboutButtonArea.Name = "aboutButtonArea";
			aboutButtonArea.Spacing = 10;
			aboutButtonArea.BorderWidth = 5u;
			aboutButtonArea.LayoutStyle = global::Gtk.ButtonBoxStyle.End;

			this.buttonOk = new global::Gtk.Button ();
			this.buttonOk.CanDefault = true;
			this.buttonOk.CanFocus = true;
			this.buttonOk.Name = "buttonOk";
			// With UseStock on, gtk-close is a stock id, so GTK supplies the translated Close text
			// and icon instead of showing the id.
			this.buttonOk.UseStock = true;
			this.buttonOk.UseUnderline = true;
			this.buttonOk.Label = "gtk-close";
			// As an action widget, a click also emits the dialog's Response signal with
			// ResponseType.Close.
			this.AddActionWidget (this.buttonOk, global::Gtk.ResponseType.Close);
			// Indexing the button box by the button returns its packing properties, which can only
			// be set after the button is added.
			global::Gtk.ButtonBox.ButtonBoxChild okChild = (global::Gtk.ButtonBox.ButtonBoxChild)aboutButtonArea [this.buttonOk];
			okChild.Expand = false;
			okChild.Fill = false;

			// New widgets start hidden; without ShowAll the dialog would open empty.
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 636;
			this.DefaultHeight = 917;
			this.Show ();
			// The window-manager close goes through OnDeleteEvent into the same Destroy as the
			// button, and the Destroyed handler set in About's constructor then removes the image
			// timer.
			this.DeleteEvent += new global::Gtk.DeleteEventHandler (this.OnDeleteEvent);
			this.buttonOk.Pressed += new global::System.EventHandler (this.OnButtonOkPressed);
		}
	}
}
