/*
 * Builds the configuration window entirely in code and wires it to its handlers. Small factory
 * methods create labels, buttons, entries, checkboxes, images, text views and containers with
 * shared defaults. Attach places a widget in a table row and picks its stretch from its column and
 * type, and Pack adds one to a box. Build puts the template combo and tree on the left and, on the
 * right, a header, a notebook whose pages are added in a fixed order, and a status bar. It then
 * adds the action buttons, shows everything and connects the handlers last. The widget fields are
 * assigned only in Build, so it must run before any of them is read.
 */
namespace DocumentBurster
{
	public partial class Actions
	{
		/// <summary>
		/// The three option texts are shared constants, so the Burst, Merge, Poll and Quality
		/// Assurance pages show exactly the same wording as the General page's checkboxes.
		/// </summary>
		private const string DELIVER_OPTION = "Deliver burst reports";
		private const string DELETE_OPTION = "Delete burst reports";
		private const string QUARANTINE_OPTION = "Quarantine reports which fail to be delivered";

		/// <summary>
		/// Labels are left-aligned and parsed as Pango markup, as About's rows are.
		/// </summary>
		private static Gtk.Label CreateLabel (string name, string text)
		{
			// Static, because nothing here needs the dialog instance, unlike the factories that
			// load stock icons.
			Gtk.Label label = new Gtk.Label ();
			label.Name = name;
			label.Xalign = 0F;
			// Catalog.GetString looks the text up for translation, and the result is what gets
			// parsed as Pango markup, so a literal '<' or '&' in a caption must be written
			// escaped.
			label.LabelProp = global::Mono.Unix.Catalog.GetString (text);
			label.UseMarkup = true;
			return label;
		}

		/// <summary>
		/// A button holding a stock icon and a caption, either of which may be null.
		/// </summary>
		private Gtk.Button CreateButton (string name, string text, string icon)
		{
			// An instance method, because IconLoader.LoadIcon is given this dialog as the widget
			// to load the stock icon for.
			Gtk.Button button = new Gtk.Button ();
			button.CanFocus = true;
			button.Name = name;
			// UseUnderline on both the button and its inner label lets an underscore mark a
			// mnemonic: "_Cancel" shows as Cancel and can be activated with Alt+C.
			button.UseUnderline = true;
			Gtk.HBox box = new Gtk.HBox ();
			box.Spacing = 2;
			// A null icon leaves out the image, as for the provider buttons on the Email Server
			// page, which show text only.
			if (icon != null)
				box.Add (new Gtk.Image (global::Stetic.IconLoader.LoadIcon (this, icon, Gtk.IconSize.Menu)));
			// A null text gives an icon-only button; with both present the image comes first, then
			// the caption.
			if (text != null) {
				Gtk.Label label = new Gtk.Label ();
				label.LabelProp = global::Mono.Unix.Catalog.GetString (text);
				label.UseUnderline = true;
				box.Add (label);
			}
			// Centre alignment with zero scale keeps the icon and caption at their natural size in
			// the middle of the button when Attach stretches the button across a column.
			Gtk.Alignment alignment = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			alignment.Add (box);
			button.Add (alignment);
			return button;
		}

		/// <summary>
		/// Static factory for a one-line text entry that starts empty and editable.
		/// </summary>
		private static Gtk.Entry CreateEntry (string name)
		{
			Gtk.Entry entry = new Gtk.Entry ();
			entry.CanFocus = true;
			entry.Name = name;
			// Read-only fields such as the naming example and the download link turn this back off
			// after the entry is created.
			entry.IsEditable = true;
			// This character is drawn only when the entry's Visibility is false, as for the two
			// password entries.
			entry.InvisibleChar = '●';
			return entry;
		}

		/// <summary>
		/// Static factory for a checkbox whose translated caption sits beside the box.
		/// </summary>
		private static Gtk.CheckButton CreateCheck (string name, string text)
		{
			Gtk.CheckButton check = new Gtk.CheckButton (global::Mono.Unix.Catalog.GetString (text));
			check.CanFocus = true;
			check.Name = name;
			// DrawIndicator keeps the separate tick box instead of drawing the check as a toggle
			// button.
			check.DrawIndicator = true;
			return check;
		}

		/// <summary>
		/// A menu-sized stock icon, loaded through the dialog like the button icons, for the
		/// column-0 markers beside the option rows.
		/// </summary>
		private Gtk.Image CreateImage (string name, string icon)
		{
			Gtk.Image image = new Gtk.Image (global::Stetic.IconLoader.LoadIcon (this, icon, Gtk.IconSize.Menu));
			image.Name = name;
			return image;
		}

		/// <summary>
		/// Null text gives an empty editable view for message bodies; any other text, "" included,
		/// gives a read-only view used for hints and the change log.
		/// </summary>
		private static Gtk.TextView CreateTextView (string name, string text)
		{
			Gtk.TextView view = new Gtk.TextView ();
			view.CanFocus = true;
			view.Name = name;
			// Word wrapping keeps long help texts inside the column width instead of widening the
			// page.
			view.WrapMode = Gtk.WrapMode.Word;
			if (text != null) {
				view.Buffer.Text = global::Mono.Unix.Catalog.GetString (text);
				view.Editable = false;
			}
			return view;
		}

		/// <summary>
		/// Wraps a widget in a scroll area with a sunken border.
		/// </summary>
		private static Gtk.ScrolledWindow CreateScrolled (string name, Gtk.Widget child)
		{
			Gtk.ScrolledWindow scrolled = new Gtk.ScrolledWindow ();
			scrolled.Name = name;
			scrolled.ShadowType = Gtk.ShadowType.In;
			// Add, not AddWithViewport: the tree, node and text views placed here scroll by
			// themselves, whereas the provider page wraps a plain table and needs the viewport.
			scrolled.Add (child);
			return scrolled;
		}

		/// <summary>
		/// Static factory for a table that later grows to the size its rows need.
		/// </summary>
		private static Gtk.Table CreateTable (string name)
		{
			// Starting at 1x1 is enough because a GTK table resizes itself when a widget is
			// attached past its last row or column; non-homogeneous lets each column take its own
			// width.
			Gtk.Table table = new Gtk.Table (1, 1, false);
			table.Name = name;
			table.RowSpacing = 6;
			table.ColumnSpacing = 6;
			return table;
		}

		/// <summary>
		/// Static factory for a vertical box with the same 6-pixel gap the tables use.
		/// </summary>
		private static Gtk.VBox CreateVBox (string name)
		{
			Gtk.VBox box = new Gtk.VBox ();
			box.Name = name;
			box.Spacing = 6;
			return box;
		}

		/// <summary>
		/// Static factory for a horizontal box with the same 6-pixel gap.
		/// </summary>
		private static Gtk.HBox CreateHBox (string name)
		{
			Gtk.HBox box = new Gtk.HBox ();
			box.Name = name;
			box.Spacing = 6;
			return box;
		}

		/// <summary>
		/// Static factory for the padding that sits between a frame and its content.
		/// </summary>
		private static Gtk.Alignment CreateAlignment (string name)
		{
			// Scales of 1 let the child fill the frame, while the 12-pixel left padding indents
			// the content under the bold frame title and the top padding separates it from the
			// title.
			Gtk.Alignment alignment = new Gtk.Alignment (0F, 0F, 1F, 1F);
			alignment.Name = name;
			alignment.LeftPadding = 12;
			alignment.TopPadding = 6;
			return alignment;
		}

		/// <summary>
		/// A borderless frame whose bold label sits above the padded child.
		/// </summary>
		private static Gtk.Frame CreateFrame (string name, Gtk.Alignment alignment, Gtk.Widget child, Gtk.Label label)
		{
			Gtk.Frame frame = new Gtk.Frame ();
			frame.Name = name;
			// No shadow removes the frame border, so only the title marks the section.
			frame.ShadowType = Gtk.ShadowType.None;
			// The alignment must still be empty here; each call in Build passes a freshly made
			// one, so the child can be added to it and the alignment to the frame.
			alignment.Add (child);
			frame.Add (alignment);
			frame.LabelWidget = label;
			return frame;
		}

		/// <summary>
		/// Column 1 holds the value and takes the spare width, unless it is a column of buttons;
		/// lists and notebooks also take the spare height.
		/// </summary>
		private static T Attach<T> (Gtk.Table table, T widget, uint left, uint right, uint top) where T : Gtk.Widget
		{
			// Scroll areas and notebooks are the widgets that should take spare space in both
			// directions.
			bool grows = widget is Gtk.ScrolledWindow || widget is Gtk.Notebook;
			Gtk.AttachOptions fill = Gtk.AttachOptions.Fill;
			Gtk.AttachOptions expand = Gtk.AttachOptions.Expand | Gtk.AttachOptions.Fill;
			// The && binds tighter than ||, so a widget widens when it is in column 1 and not a
			// vertical box, or when it grows. For example, txtPDFPath in column 1 widens but keeps
			// its height, the merge buttons' box in column 1 only fills, and the merge list's
			// scroll area in column 0 widens and takes the spare height. Each widget spans exactly
			// one row, from top to top + 1.
			table.Attach (widget, left, right, top, top + 1, (left == 1 && !(widget is Gtk.VBox) || grows) ? expand : fill, grows ? expand : fill, 0, 0);
			return widget;
		}

		/// <summary>
		/// Adds a widget at the end of a box and returns it typed, so the call can also assign the
		/// field.
		/// </summary>
		private static T Pack<T> (Gtk.Box box, T widget, bool expand) where T : Gtk.Widget
		{
			// One flag drives both expand and fill, with no padding, so a packed child either
			// takes and fills its share of the spare space or keeps its natural size.
			box.PackStart (widget, expand, expand, 0);
			return widget;
		}

		/// <summary>
		/// Adds a page to the main notebook.
		/// </summary>
		private void AppendPage (Gtk.Widget page, Gtk.Label tabLabel)
		{
			// Pages are numbered in call order, so moving one block in Build changes the index of
			// every later page.
			this.configTab.AppendPage (page, tabLabel);
			// Tab labels are outside the dialog's content box, so ShowAll never reaches them.
			tabLabel.ShowAll ();
		}

		/// <summary>
		/// Builds the left tree, the right notebook with one page for each value of the Context
		/// enum and in its order, and the action area; then connects the handlers.
		/// </summary>
		protected virtual void Build ()
		{
			// Stetic has to be initialized before any widget below is created.
			global::Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.Actions";
			this.Title = global::Mono.Unix.Catalog.GetString ("Configuration");
			// The window icon is loaded from the assembly's embedded resources under
			// RESOURCES_PATH.
			this.Icon = Gdk.Pixbuf.LoadFromResource (RESOURCES_PATH + "configure22.png");
			this.WindowPosition = Gtk.WindowPosition.Center;

			// The dialog's own content box, which sits above the action area that holds the
			// buttons.
			Gtk.VBox actionsLayout = this.VBox;
			actionsLayout.Name = "actionsLayout";
			actionsLayout.BorderWidth = 2u;
			// The horizontal layout expands, so it takes all the space above the action buttons.
			this.horizontallayout = Pack (actionsLayout, CreateHBox ("horizontallayout"), true);

			// left: template chooser and navigation tree
			this.leftVerticalLayout = Pack (this.horizontallayout, CreateVBox ("leftVerticalLayout"), false);
			// The left column is packed without expanding, so it keeps its requested width while
			// the right column takes the rest.
			this.lblConfigurationTemplate = Pack (this.leftVerticalLayout, CreateLabel ("lblConfigurationTemplate", "Configuration Template"), false);
			// NewText gives the combo a text renderer on column 0, the template name.
			this.cmbConfigurationTemplate = Pack (this.leftVerticalLayout, Gtk.ComboBox.NewText (), false);
			// Its Changed handler is connected only at the end of Build.
			this.cmbConfigurationTemplate.Name = "cmbConfigurationTemplate";
			this.configTree = new Gtk.TreeView ();
			this.configTree.CanFocus = true;
			this.configTree.Name = "configTree";
			this.configTree.HeadersVisible = false;
			// This width request sets the minimum width of the whole left column.
			this.configTree.WidthRequest = 230;
			// The tree's scroll area expands, so it takes the height left below the template label
			// and combo.
			this.GtkScrolledWindow = Pack (this.leftVerticalLayout, CreateScrolled ("GtkScrolledWindow", this.configTree), true);

			// right: header, pages and job status
			this.rightVerticalLayout = Pack (this.horizontallayout, CreateVBox ("rightVerticalLayout"), true);
			// The header row keeps its natural height above the notebook.
			this.configtoplayout = Pack (this.rightVerticalLayout, CreateHBox ("configtoplayout"), false);
			this.imgConfig = Pack (this.configtoplayout, new Gtk.Image (), false);
			this.imgConfig.Name = "imgConfig";
			// This label expands between the icon and the right-hand label, pushing the latter to
			// the right edge; it starts empty.
			this.lblConfigTop = Pack (this.configtoplayout, CreateLabel ("lblConfigTop", ""), true);
			// The small markup shrinks this right-hand text.
			this.lblSupport = Pack (this.configtoplayout, CreateLabel ("lblSupport", "<small>support@vendor.example</small>"), false);
			// The notebook expands, so the pages get all the height left between the header and
			// the status row.
			this.configTab = Pack (this.rightVerticalLayout, new Gtk.Notebook (), true);
			this.configTab.CanFocus = true;
			this.configTab.Name = "configTab";
			// Scrollable shows arrows when the tabs do not fit, instead of forcing the window wide
			// enough for every tab.
			this.configTab.Scrollable = true;

			// 0 Burst
			this.burstreportlayout = CreateTable ("burstreportlayout");
			// The arguments run left to right, so the alignment and title fields are assigned
			// before CreateFrame fills them; every page frame below follows this pattern.
			this.fraBurstReport = CreateFrame ("fraBurstReport", this.alignBurstReport = CreateAlignment ("alignBurstReport"), this.burstreportlayout, this.lblBurstReport = CreateLabel ("lblBurstReport", "<b>Burst Report</b>"));
			// Labels go in column 0, which keeps its natural width.
			this.lblPDFPath = Attach (this.burstreportlayout, CreateLabel ("lblPDFPath", "PDF or Excel Report"), 0, 1, 0);
			// The entry is in column 1, so it widens with the window.
			this.txtPDFPath = Attach (this.burstreportlayout, CreateEntry ("txtPDFPath"), 1, 2, 0);
			// Column 2 holds the Select button at its natural width.
			this.btnPDFPath = Attach (this.burstreportlayout, CreateButton ("btnPDFPath", "Select", "gtk-directory"), 2, 3, 0);
			// Only a vertical box is kept out of widening, so this horizontal box stretches across
			// column 1, while its buttons, packed without expanding, stay at natural size on the
			// left.
			this.burstreportpdflayout = Attach (this.burstreportlayout, CreateHBox ("burstreportpdflayout"), 1, 2, 1);
			this.btnBurstPDF = Pack (this.burstreportpdflayout, CreateButton ("btnBurstPDF", "Burst", "gtk-execute"), false);
			this.btnViewBurstedFiles = Pack (this.burstreportpdflayout, CreateButton ("btnViewBurstedFiles", "View Burst Files", "gtk-find"), false);
			// Rows 2 to 4 pair a marker icon in column 0 with the option text in column 1.
			this.imgDeliverBurstedBurst = Attach (this.burstreportlayout, CreateImage ("imgDeliverBurstedBurst", "gtk-network"), 0, 1, 2);
			this.lblDeliverBurstBurst = Attach (this.burstreportlayout, CreateLabel ("lblDeliverBurstBurst", DELIVER_OPTION), 1, 2, 2);
			this.imgDeleteBurstedBurst = Attach (this.burstreportlayout, CreateImage ("imgDeleteBurstedBurst", "gtk-delete"), 0, 1, 3);
			this.lblDeleteBurstedBurst = Attach (this.burstreportlayout, CreateLabel ("lblDeleteBurstedBurst", DELETE_OPTION), 1, 2, 3);
			this.imgQuarantinedBurst = Attach (this.burstreportlayout, CreateImage ("imgQuarantinedBurst", "gtk-dialog-warning"), 0, 1, 4);
			this.lblQuarantinedBurst = Attach (this.burstreportlayout, CreateLabel ("lblQuarantinedBurst", QUARANTINE_OPTION), 1, 2, 4);
			// Page 0.
			AppendPage (this.fraBurstReport, this.lblBurstPage = CreateLabel ("lblBurstPage", "Burst"));

			// 1 Merge -> Burst
			this.mergeburstlayout = CreateVBox ("mergeburstlayout");
			// This table goes in the top frame of the page's vertical box.
			this.mergelayout = CreateTable ("mergelayout");
			// The list frame expands and the destination frame below does not, so spare page
			// height goes to the report list.
			this.fraMergeBurstReports = Pack (this.mergeburstlayout, CreateFrame ("fraMergeBurstReports", this.alignMergeBurstReports = CreateAlignment ("alignMergeBurstReports"), this.mergelayout, this.lblMergeBurstReports = CreateLabel ("lblMergeBurstReports", "<b>Reports To Merge</b>")), true);
			this.mergeReportsList = new Gtk.NodeView ();
			this.mergeReportsList.CanFocus = true;
			this.mergeReportsList.Name = "mergeReportsList";
			// A scroll area in column 0 still widens and takes the height, because it grows.
			this.scrolledMergeFiles = Attach (this.mergelayout, CreateScrolled ("scrolledMergeFiles", this.mergeReportsList), 0, 1, 0);
			// A vertical box in column 1 does not widen, so the button column keeps its natural
			// width next to the list.
			this.mergebuttonslayout = Attach (this.mergelayout, CreateVBox ("mergebuttonslayout"), 1, 2, 0);
			this.btnAdd = Pack (this.mergebuttonslayout, CreateButton ("btnAdd", "Add", "gtk-add"), false);
			this.btnRemove = Pack (this.mergebuttonslayout, CreateButton ("btnRemove", "Remove", "gtk-remove"), false);
			this.btnUp = Pack (this.mergebuttonslayout, CreateButton ("btnUp", "Up", "gtk-go-up"), false);
			this.btnDown = Pack (this.mergebuttonslayout, CreateButton ("btnDown", "Down", "gtk-go-down"), false);
			this.btnClear = Pack (this.mergebuttonslayout, CreateButton ("btnClear", "Clear", "gtk-clear"), false);
			this.destinationlayout = CreateTable ("destinationlayout");
			// Packed without expanding, so the destination frame keeps its natural height.
			this.fraDestination = Pack (this.mergeburstlayout, CreateFrame ("fraDestination", this.alignMergeDestination = CreateAlignment ("alignMergeDestination"), this.destinationlayout, this.lblDestination = CreateLabel ("lblDestination", "<b>Merged Report</b>")), false);
			this.lblMergedFileName = Attach (this.destinationlayout, CreateLabel ("lblMergedFileName", "Merged File Name"), 0, 1, 0);
			this.txtMergedFileName = Attach (this.destinationlayout, CreateEntry ("txtMergedFileName"), 1, 2, 0);
			// The checkbox sits in column 1 with column 0 left empty, lining it up with the entry
			// above.
			this.chkBurstOutputMerged = Attach (this.destinationlayout, CreateCheck ("chkBurstOutputMerged", "Burst the merged report"), 1, 2, 1);
			// This horizontal box widens across column 1, but its buttons keep their natural size.
			this.runlayout = Attach (this.destinationlayout, CreateHBox ("runlayout"), 1, 2, 2);
			this.btnRun = Pack (this.runlayout, CreateButton ("btnRun", "Run", "gtk-execute"), false);
			this.btnViewBurstedFilesMerge = Pack (this.runlayout, CreateButton ("btnViewBurstedFilesMerge", "View Burst Files", "gtk-find"), false);
			// Rows 3 to 5 repeat the deliver, delete and quarantine rows under the Run button.
			this.imgDeliverBurstedMerge = Attach (this.destinationlayout, CreateImage ("imgDeliverBurstedMerge", "gtk-network"), 0, 1, 3);
			this.lblDeliverBurstMerge = Attach (this.destinationlayout, CreateLabel ("lblDeliverBurstMerge", DELIVER_OPTION), 1, 2, 3);
			this.imgDeleteBurstedMerge = Attach (this.destinationlayout, CreateImage ("imgDeleteBurstedMerge", "gtk-delete"), 0, 1, 4);
			this.lblDeleteBurstedMerge = Attach (this.destinationlayout, CreateLabel ("lblDeleteBurstedMerge", DELETE_OPTION), 1, 2, 4);
			this.imgQuarantinedMerge = Attach (this.destinationlayout, CreateImage ("imgQuarantinedMerge", "gtk-dialog-warning"), 0, 1, 5);
			this.lblQuarantinedMerge = Attach (this.destinationlayout, CreateLabel ("lblQuarantinedMerge", QUARANTINE_OPTION), 1, 2, 5);
			// Page 1.
			AppendPage (this.mergeburstlayout, this.lblMergeBurstPage = CreateLabel ("lblMergeBurstPage", "Merge -> Burst"));

			// 2 Poll Folder
			this.layoutPoller = CreateTable ("layoutPoller");
			// Same frame and table pattern as the Burst page.
			this.fraPollFolder = CreateFrame ("fraPollFolder", this.alignPoller = CreateAlignment ("alignPoller"), this.layoutPoller, this.lblPollFolder = CreateLabel ("lblPollFolder", "<b>Poll Folder</b>"));
			this.lblFolderPoll = Attach (this.layoutPoller, CreateLabel ("lblFolderPoll", "Folder"), 0, 1, 0);
			this.txtPollFolderPath = Attach (this.layoutPoller, CreateEntry ("txtPollFolderPath"), 1, 2, 0);
			// The Browse button takes column 2, as Select does on the Burst page.
			this.btnBrowsePollFolder = Attach (this.layoutPoller, CreateButton ("btnBrowsePollFolder", "Browse", "gtk-directory"), 2, 3, 0);
			// Start, End and View sit in one box, so they line up under the folder entry.
			this.pollerButtonsLayout = Attach (this.layoutPoller, CreateHBox ("pollerButtonsLayout"), 1, 2, 1);
			this.btnStartPoll = Pack (this.pollerButtonsLayout, CreateButton ("btnStartPoll", "Start", "gtk-media-play"), false);
			this.btnEndPoll = Pack (this.pollerButtonsLayout, CreateButton ("btnEndPoll", "End", "gtk-media-stop"), false);
			// This button shares the Burst page's view handler; see the wiring at the end of
			// Build.
			this.btnViewGeneratedFiles = Pack (this.pollerButtonsLayout, CreateButton ("btnViewGeneratedFiles", "View Generated Files", "gtk-find"), false);
			// Rows 2 to 4 repeat the three option rows.
			this.imgDeliverBurstPoll = Attach (this.layoutPoller, CreateImage ("imgDeliverBurstPoll", "gtk-network"), 0, 1, 2);
			this.lblDeliverBurstPoll = Attach (this.layoutPoller, CreateLabel ("lblDeliverBurstPoll", DELIVER_OPTION), 1, 2, 2);
			this.imgDeleteBurstPoll = Attach (this.layoutPoller, CreateImage ("imgDeleteBurstPoll", "gtk-delete"), 0, 1, 3);
			this.lblDeleteBurstedPoll = Attach (this.layoutPoller, CreateLabel ("lblDeleteBurstedPoll", DELETE_OPTION), 1, 2, 3);
			this.imgQuarantinedPoll = Attach (this.layoutPoller, CreateImage ("imgQuarantinedPoll", "gtk-dialog-warning"), 0, 1, 4);
			this.lblQuarantinedPoll = Attach (this.layoutPoller, CreateLabel ("lblQuarantinedPoll", QUARANTINE_OPTION), 1, 2, 4);
			// Page 2.
			AppendPage (this.fraPollFolder, this.lblPoll = CreateLabel ("lblPoll", "Poll Folder -> Burst"));

			// 3 Quality Assurance test run
			this.runtestvlayout = CreateVBox ("runtestvlayout");
			// The page body is a vertical box of separate tables, not one table.
			this.fraRunTest = CreateFrame ("fraRunTest", this.alignRunTest = CreateAlignment ("alignRunTest"), this.runtestvlayout, this.lblQualityAssuranceRunTest = CreateLabel ("lblQualityAssuranceRunTest", "<b>Quality Assurance</b>"));
			// Each row group is its own table packed without expanding, so the groups stack at
			// natural height; their columns do not line up with one another.
			this.runtestpdfexcellayout = Pack (this.runtestvlayout, CreateTable ("runtestpdfexcellayout"), false);
			this.lblRunTestPDFPath = Attach (this.runtestpdfexcellayout, CreateLabel ("lblRunTestPDFPath", "PDF or Excel Report"), 0, 1, 0);
			this.txtRunTestPDFPath = Attach (this.runtestpdfexcellayout, CreateEntry ("txtRunTestPDFPath"), 1, 2, 0);
			this.btnRunTestPDFPath = Attach (this.runtestpdfexcellayout, CreateButton ("btnRunTestPDFPath", "Select", "gtk-directory"), 2, 3, 0);
			// Created without a group, this radio button leads the group and, being first, starts
			// active.
			this.btnRunTestLAllTokens = Pack (this.runtestvlayout, new Gtk.RadioButton (global::Mono.Unix.Catalog.GetString ("Test all tokens")), false);
			this.btnRunTestLAllTokens.Name = "btnRunTestLAllTokens";
			this.runtestlisttokenslayout = Pack (this.runtestvlayout, CreateTable ("runtestlisttokenslayout"), false);
			// Passing the leader puts this button in the same group, so only one of the three test
			// modes can be active.
			this.btnRunTestListOfTokens = Attach (this.runtestlisttokenslayout, new Gtk.RadioButton (this.btnRunTestLAllTokens, global::Mono.Unix.Catalog.GetString ("Test list of tokens")), 0, 1, 0);
			this.btnRunTestListOfTokens.Name = "btnRunTestListOfTokens";
			this.txtRunTestListOfTokens = Attach (this.runtestlisttokenslayout, CreateEntry ("txtRunTestListOfTokens"), 1, 2, 0);
			// Column 2 holds the hint after the token entry.
			this.lblRunTestListOfTokens = Attach (this.runtestlisttokenslayout, CreateLabel ("lblRunTestListOfTokens", "(comma separated)"), 2, 3, 0);
			this.runtestrandomlayout = Pack (this.runtestvlayout, CreateTable ("runtestrandomlayout"), false);
			this.btnRunTestRandom = Attach (this.runtestrandomlayout, new Gtk.RadioButton (this.btnRunTestLAllTokens, global::Mono.Unix.Catalog.GetString ("Test")), 0, 1, 0);
			this.btnRunTestRandom.Name = "btnRunTestRandom";
			this.txtRunTestRandom = Attach (this.runtestrandomlayout, CreateEntry ("txtRunTestRandom"), 1, 2, 0);
			// The entry asks for four characters of width, but the Expand it gets in column 1 can
			// still widen it.
			this.txtRunTestRandom.WidthChars = 4;
			this.lblRandomTokens = Attach (this.runtestrandomlayout, CreateLabel ("lblRandomTokens", "random tokens"), 2, 3, 0);
			this.runtestrunlayout = Pack (this.runtestvlayout, CreateTable ("runtestrunlayout"), false);
			// The Run Test button sits in column 1 of row 0, above the option texts, with column 0
			// empty.
			this.btnRunTestRun = Attach (this.runtestrunlayout, CreateButton ("btnRunTestRun", "Run Test", "gtk-execute"), 1, 2, 0);
			// Rows 1 to 3 repeat the three option rows.
			this.imgDeliverBurstedRunTest = Attach (this.runtestrunlayout, CreateImage ("imgDeliverBurstedRunTest", "gtk-network"), 0, 1, 1);
			this.lblDeliverBurstRunTest = Attach (this.runtestrunlayout, CreateLabel ("lblDeliverBurstRunTest", DELIVER_OPTION), 1, 2, 1);
			this.imgDeleteBurstedRunTest = Attach (this.runtestrunlayout, CreateImage ("imgDeleteBurstedRunTest", "gtk-delete"), 0, 1, 2);
			this.lblDeleteBurstedRunTest = Attach (this.runtestrunlayout, CreateLabel ("lblDeleteBurstedRunTest", DELETE_OPTION), 1, 2, 2);
			this.imgQuarantinedRunTest = Attach (this.runtestrunlayout, CreateImage ("imgQuarantinedRunTest", "gtk-dialog-warning"), 0, 1, 3);
			this.lblQuarantinedRunTest = Attach (this.runtestrunlayout, CreateLabel ("lblQuarantinedRunTest", QUARANTINE_OPTION), 1, 2, 3);
			// The view button goes in its own box below the option rows.
			this.runtesthviewgeneratedlayout = Pack (this.runtestvlayout, CreateHBox ("runtesthviewgeneratedlayout"), false);
			this.btnViewBurstedFilesRunTest = Pack (this.runtesthviewgeneratedlayout, CreateButton ("btnViewBurstedFilesRunTest", "View Burst Files", "gtk-find"), false);
			// Page 3.
			AppendPage (this.fraRunTest, this.lblRunTest = CreateLabel ("lblRunTest", "Quality Assurance"));

			// 4 General
			Gtk.Table t = this.generalsettingslayout = CreateTable ("generalsettingslayout");
			// t aliases the page table, so the many Attach calls below stay short.
			this.fraGeneralSettings = CreateFrame ("fraGeneralSettings", this.alignGeneralSettings = CreateAlignment ("alignGeneralSettings"), t, this.lblGeneralSettings = CreateLabel ("lblGeneralSettings", "<b>General Settings</b>"));
			// Rows 0 to 4 pair a label and an entry with up to two buttons.
			this.lblBurstFileName = Attach (t, CreateLabel ("lblBurstFileName", "Burst File Name"), 0, 1, 0);
			this.txtBurstFileName = Attach (t, CreateEntry ("txtBurstFileName"), 1, 2, 0);
			// Variables buttons go in column 3, leaving column 2 empty in this row, so they line
			// up with the Variables buttons of the three folder rows.
			this.btnBurstFileNameVariables = Attach (t, CreateButton ("btnBurstFileNameVariables", "Variables", "gtk-zoom-100"), 3, 4, 0);
			this.lblDefaultMergeFileName1 = Attach (t, CreateLabel ("lblDefaultMergeFileName1", "Merge File Name"), 0, 1, 1);
			this.txtDefaultMergeFileName = Attach (t, CreateEntry ("txtDefaultMergeFileName"), 1, 2, 1);
			this.lblOutputFolder = Attach (t, CreateLabel ("lblOutputFolder", "Output Folder"), 0, 1, 2);
			this.txtOutputFolder = Attach (t, CreateEntry ("txtOutputFolder"), 1, 2, 2);
			// Select takes column 2 and Variables column 3.
			this.btnOutputFolder = Attach (t, CreateButton ("btnOutputFolder", "Select", "gtk-directory"), 2, 3, 2);
			this.btnOutputFolderVariables = Attach (t, CreateButton ("btnOutputFolderVariables", "Variables", "gtk-zoom-100"), 3, 4, 2);
			this.lblBackupFolder = Attach (t, CreateLabel ("lblBackupFolder", "Backup Folder"), 0, 1, 3);
			this.txtBackupFolder = Attach (t, CreateEntry ("txtBackupFolder"), 1, 2, 3);
			this.btnBackupFolder = Attach (t, CreateButton ("btnBackupFolder", "Select", "gtk-directory"), 2, 3, 3);
			this.btnBackupFolderVariables = Attach (t, CreateButton ("btnBackupFolderVariables", "Variables", "gtk-zoom-100"), 3, 4, 3);
			this.lblQuarantineFolder = Attach (t, CreateLabel ("lblQuarantineFolder", "Quarantine Folder"), 0, 1, 4);
			this.txtQuarantineFolder = Attach (t, CreateEntry ("txtQuarantineFolder"), 1, 2, 4);
			this.btnQuarantineFolder = Attach (t, CreateButton ("btnQuarantineFolder", "Select", "gtk-directory"), 2, 3, 4);
			this.btnQuarantineFolderVariables = Attach (t, CreateButton ("btnQuarantineFolderVariables", "Variables", "gtk-zoom-100"), 3, 4, 4);
			// The small note in row 5 sits in column 1, right under the quarantine folder entry.
			this.lblQuarantineLocalFolders = Attach (t, CreateLabel ("lblQuarantineLocalFolders", "<small>local folder</small>"), 1, 2, 5);
			this.lblConfigPollFolder = Attach (t, CreateLabel ("lblConfigPollFolder", "Poll Folder"), 0, 1, 6);
			this.txtPollFolder = Attach (t, CreateEntry ("txtPollFolder"), 1, 2, 6);
			this.btnConfigPollFolder = Attach (t, CreateButton ("btnConfigPollFolder", "Select", "gtk-directory"), 2, 3, 6);
			// Row 7 adds the same note under the poll folder entry.
			this.lblPollLocalFolders = Attach (t, CreateLabel ("lblPollLocalFolders", "<small>local folder</small>"), 1, 2, 7);
			this.imgDeliverBursted = Attach (t, CreateImage ("imgDeliverBursted", "gtk-network"), 0, 1, 8);
			// Rows 8 to 10 hold the three options as real checkboxes, with the same texts the
			// other pages show as labels.
			this.chkDeliverBurstReports = Attach (t, CreateCheck ("chkDeliverBurstReports", DELIVER_OPTION), 1, 2, 8);
			this.imgDeleteBursted = Attach (t, CreateImage ("imgDeleteBursted", "gtk-delete"), 0, 1, 9);
			this.chkDeleteBursted = Attach (t, CreateCheck ("chkDeleteBursted", DELETE_OPTION), 1, 2, 9);
			this.imgQuarantined = Attach (t, CreateImage ("imgQuarantined", "gtk-dialog-warning"), 0, 1, 10);
			this.chkQuarantined = Attach (t, CreateCheck ("chkQuarantined", QUARANTINE_OPTION), 1, 2, 10);
			this.lblFilesFolderNamingConventions = Attach (t, CreateLabel ("lblFilesFolderNamingConventions", "Naming Example"), 0, 1, 11);
			this.txtFilesFolderNamingConventions = Attach (t, CreateEntry ("txtFilesFolderNamingConventions"), 1, 2, 11);
			// The preset naming example is read-only, though its text can still be selected and
			// copied.
			this.txtFilesFolderNamingConventions.Text = "$burst_token$.pdf";
			this.txtFilesFolderNamingConventions.IsEditable = false;
			this.txtFilesFolderNamingConventionsUrl = Attach (t, CreateEntry ("txtFilesFolderNamingConventionsUrl"), 1, 2, 12);
			// A second read-only preset row.
			this.txtFilesFolderNamingConventionsUrl.Text = "docs/";
			this.txtFilesFolderNamingConventionsUrl.IsEditable = false;
			// Page 4.
			AppendPage (this.fraGeneralSettings, this.lblGeneralSettingsPage = CreateLabel ("lblGeneralSettingsPage", GENERAL_SETTINGS_LABEL));

			// 5 Email server
			t = this.emailserversettingslayout = CreateTable ("emailserversettingslayout");
			// The email server table runs from row 0 to row 10.
			this.fraEmailServer = CreateFrame ("fraEmailServer", this.alignEmailServerSettings = CreateAlignment ("alignEmailServerSettings"), t, this.lblEmailServerSettings = CreateLabel ("lblEmailServerSettings", "<b>Email Server</b>"));
			// Rows 0 to 5 pair a label and an entry with a Variables button in column 2.
			this.lblSenderName = Attach (t, CreateLabel ("lblSenderName", "From Name"), 0, 1, 0);
			this.txtSenderName = Attach (t, CreateEntry ("txtSenderName"), 1, 2, 0);
			this.btnSenderNameVariables = Attach (t, CreateButton ("btnSenderNameVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblSenderEmailAddress = Attach (t, CreateLabel ("lblSenderEmailAddress", "From Email Address"), 0, 1, 1);
			this.txtSenderEmailAddress = Attach (t, CreateEntry ("txtSenderEmailAddress"), 1, 2, 1);
			this.btnSenderEmailAddressVariables = Attach (t, CreateButton ("btnSenderEmailAddressVariables", "Variables", "gtk-zoom-100"), 2, 3, 1);
			this.lblHost = Attach (t, CreateLabel ("lblHost", "Host"), 0, 1, 2);
			this.txtHost = Attach (t, CreateEntry ("txtHost"), 1, 2, 2);
			this.btnSenderHostVariables = Attach (t, CreateButton ("btnSenderHostVariables", "Variables", "gtk-zoom-100"), 2, 3, 2);
			this.lblUserName = Attach (t, CreateLabel ("lblUserName", "User Name"), 0, 1, 3);
			this.txtUserName = Attach (t, CreateEntry ("txtUserName"), 1, 2, 3);
			this.btnUsrNameVariables = Attach (t, CreateButton ("btnUsrNameVariables", "Variables", "gtk-zoom-100"), 2, 3, 3);
			this.lblPassword = Attach (t, CreateLabel ("lblPassword", "Password"), 0, 1, 4);
			this.txtPassword = Attach (t, CreateEntry ("txtPassword"), 1, 2, 4);
			// With Visibility off, the entry shows the invisible character set in CreateEntry
			// instead of the password.
			this.txtPassword.Visibility = false;
			this.btnPasswordVariables = Attach (t, CreateButton ("btnPasswordVariables", "Variables", "gtk-zoom-100"), 2, 3, 4);
			this.lblPort = Attach (t, CreateLabel ("lblPort", "Port"), 0, 1, 5);
			this.txtPort = Attach (t, CreateEntry ("txtPort"), 1, 2, 5);
			this.btnPortVariables = Attach (t, CreateButton ("btnPortVariables", "Variables", "gtk-zoom-100"), 2, 3, 5);
			// SSL and TLS are two separate checkboxes in column 1, on rows 6 and 7.
			this.chkSSL = Attach (t, CreateCheck ("chkSSL", "SSL"), 1, 2, 6);
			this.chkTLS = Attach (t, CreateCheck ("chkTLS", "TLS"), 1, 2, 7);
			this.lblTestConnection = Attach (t, CreateLabel ("lblTestConnection", "Test"), 0, 1, 8);
			// The send button is in column 1 and the clear button in column 2.
			this.btnTestConnection = Attach (t, CreateButton ("btnTestConnection", "Send Test Email", "gtk-network"), 1, 2, 8);
			// This clear button and the one on the SMS settings page share one handler.
			this.btnClearErrors1 = Attach (t, CreateButton ("btnClearErrors1", "Clear Errors", "gtk-clear"), 2, 3, 8);
			this.vboxCloudEmailButtons = CreateVBox ("vboxCloudEmailButtons");
			// The provider frame spans columns 0 to 3 of row 9; starting in column 0, it fills
			// without taking spare width. The same constant, without bold, titles the provider
			// page.
			this.fraCloudEmailButtons = Attach (t, CreateFrame ("fraCloudEmailButtons", this.alignCloudEmailButtons = CreateAlignment ("alignCloudEmailButtons"), this.vboxCloudEmailButtons, this.lblCloudEmailButtons = CreateLabel ("lblCloudEmailButtons", "<b>" + CLOUD_EMAIL_PROVIDERS + "</b>")), 0, 3, 9);
			// The separator goes above the row of provider buttons.
			this.sepCloudEmailButtons = Pack (this.vboxCloudEmailButtons, new Gtk.HSeparator (), false);
			this.hboxCloudEmailButtons = Pack (this.vboxCloudEmailButtons, CreateHBox ("hboxCloudEmailButtons"), false);
			// The provider buttons pass a null icon, so they show their caption only.
			this.btnLoadOffice365SMTP = Pack (this.hboxCloudEmailButtons, CreateButton ("btnLoadOffice365SMTP", "Office 365", null), false);
			this.btnLoadGoogleAppsSMTP = Pack (this.hboxCloudEmailButtons, CreateButton ("btnLoadGoogleAppsSMTP", "Google Apps", null), false);
			this.btnLoadMandrillSMTP = Pack (this.hboxCloudEmailButtons, CreateButton ("btnLoadMandrillSMTP", "Mandrill", null), false);
			this.btnLoadSendGridSMTP = Pack (this.hboxCloudEmailButtons, CreateButton ("btnLoadSendGridSMTP", "SendGrid", null), false);
			// This vertical box spans columns 0 to 3 of row 10 below the provider frame.
			this.vboxMicrosoftExchange = Attach (t, CreateVBox ("vboxMicrosoftExchange"), 0, 3, 10);
			this.imgMicrosoftExchangeServer = Pack (this.vboxMicrosoftExchange, CreateImage ("imgMicrosoftExchangeServer", "gtk-dialog-info"), false);
			this.lblMicrosoftExchangeServerInfo = Pack (this.vboxMicrosoftExchange, CreateLabel ("lblMicrosoftExchangeServerInfo", "<b>Microsoft Exchange Server</b>"), false);
			// The text is non-null, so the view is read-only.
			this.txtMicrosoftExchangeServerInfo = Pack (this.vboxMicrosoftExchange, CreateTextView ("txtMicrosoftExchangeServerInfo", "Give the Exchange server's SMTP host and port above."), false);
			// Page 5.
			AppendPage (this.fraEmailServer, this.lblEmailServerSettingsPage = CreateLabel ("lblEmailServerSettingsPage", "Email Server"));

			// 6 Email message
			t = this.defaultemaillayout = CreateTable ("defaultemaillayout");
			// The email message table.
			this.fraDefaultEmailMessage = CreateFrame ("fraDefaultEmailMessage", this.alignDefaultEmailMessage = CreateAlignment ("alignDefaultEmailMessage"), t, this.lblDefaultEmailMessage = CreateLabel ("lblDefaultEmailMessage", "<b>Email Message</b>"));
			// Rows 0 to 3 are the To, CC, BCC and Subject entries with their Variables buttons.
			this.lblTo = Attach (t, CreateLabel ("lblTo", "To"), 0, 1, 0);
			this.txtTo = Attach (t, CreateEntry ("txtTo"), 1, 2, 0);
			this.btnToVariables = Attach (t, CreateButton ("btnToVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblCC = Attach (t, CreateLabel ("lblCC", "CC"), 0, 1, 1);
			this.txtCC = Attach (t, CreateEntry ("txtCC"), 1, 2, 1);
			this.btnCCVariables = Attach (t, CreateButton ("btnCCVariables", "Variables", "gtk-zoom-100"), 2, 3, 1);
			this.lblBCC = Attach (t, CreateLabel ("lblBCC", "BCC"), 0, 1, 2);
			this.txtBCC = Attach (t, CreateEntry ("txtBCC"), 1, 2, 2);
			this.btnBCCVariables = Attach (t, CreateButton ("btnBCCVariables", "Variables", "gtk-zoom-100"), 2, 3, 2);
			this.lblSubject = Attach (t, CreateLabel ("lblSubject", "Subject"), 0, 1, 3);
			this.txtSubject = Attach (t, CreateEntry ("txtSubject"), 1, 2, 3);
			this.btnSubjectVariables = Attach (t, CreateButton ("btnSubjectVariables", "Variables", "gtk-zoom-100"), 2, 3, 3);
			// The HTML checkbox sits in column 1 of row 4.
			this.chkHTML = Attach (t, CreateCheck ("chkHTML", "HTML"), 1, 2, 4);
			this.lblText = Attach (t, CreateLabel ("lblText", "Message"), 0, 1, 5);
			// A notebook in column 1 widens and takes the spare height, so the message editor gets
			// most of the page.
			this.emailMessageTab = Attach (t, new Gtk.Notebook (), 1, 2, 5);
			this.emailMessageTab.CanFocus = true;
			this.emailMessageTab.Name = "emailMessageTab";
			// Page 0 is the HTML message and page 1 the plain text one; the handlers rely on it.
			this.scrollHTML = CreateScrolled ("scrollHTML", this.txtHTMLMessage = CreateTextView ("txtHTMLMessage", null));
			this.emailMessageTab.AppendPage (this.scrollHTML, this.lblHTMLMessagePage = CreateLabel ("lblHTMLMessagePage", "HTML"));
			// The inner tab labels need their own ShowAll, since AppendPage only serves the main
			// notebook.
			this.lblHTMLMessagePage.ShowAll ();
			this.scrollPlain = CreateScrolled ("scrollPlain", this.txtMessage = CreateTextView ("txtMessage", null));
			this.emailMessageTab.AppendPage (this.scrollPlain, this.lblPlainTextMessagePage = CreateLabel ("lblPlainTextMessagePage", "Text"));
			this.lblPlainTextMessagePage.ShowAll ();
			// A vertical box in column 2 keeps the four message buttons at their natural width.
			this.verticalButtons = Attach (t, CreateVBox ("verticalButtons"), 2, 3, 5);
			this.btnMessageVariables = Pack (this.verticalButtons, CreateButton ("btnMessageVariables", "Variables", "gtk-zoom-100"), false);
			this.btnLoadTemplate = Pack (this.verticalButtons, CreateButton ("btnLoadTemplate", "Load", "gtk-open"), false);
			this.btnSaveTemplate = Pack (this.verticalButtons, CreateButton ("btnSaveTemplate", "Save", "gtk-save"), false);
			this.btnZoomMessage = Pack (this.verticalButtons, CreateButton ("btnZoomMessage", "Zoom", "gtk-zoom-in"), false);
			// Page 6.
			AppendPage (this.fraDefaultEmailMessage, this.lblDefaultEmailMessagePage = CreateLabel ("lblDefaultEmailMessagePage", "Email Message"));

			// 7 Attachments
			this.attachmentslayout = CreateVBox ("attachmentslayout");
			// attachmentsLayout and attachmentslayout are different fields that differ only in
			// case: this one is the table and the other the page's vertical box.
			t = this.attachmentsLayout = CreateTable ("attachmentsLayout");
			// The list frame expands and the archive frame does not, so spare height goes to the
			// attachment list.
			this.fraSelectAttachments = Pack (this.attachmentslayout, CreateFrame ("fraSelectAttachments", this.alignSelectAttachments = CreateAlignment ("alignSelectAttachments"), t, this.lblSelectAttachments = CreateLabel ("lblSelectAttachments", "<b>Attachments</b>")), true);
			this.attachmentsList = new Gtk.NodeView ();
			this.attachmentsList.CanFocus = true;
			this.attachmentsList.Name = "attachmentsList";
			// The scroll area in column 0 grows both ways.
			this.scrolledAttachmentFiles = Attach (t, CreateScrolled ("scrolledAttachmentFiles", this.attachmentsList), 0, 1, 0);
			// The buttons' vertical box in column 1 keeps its natural width.
			this.attachmentsbuttonslayout = Attach (t, CreateVBox ("attachmentsbuttonslayout"), 1, 2, 0);
			this.btnAddAttachment = Pack (this.attachmentsbuttonslayout, CreateButton ("btnAddAttachment", "Add", "gtk-add"), false);
			this.btnEditAttachment = Pack (this.attachmentsbuttonslayout, CreateButton ("btnEditAttachment", "Edit", "gtk-edit"), false);
			this.btnRemoveAttachment = Pack (this.attachmentsbuttonslayout, CreateButton ("btnRemoveAttachment", "Remove", "gtk-remove"), false);
			this.btnUpAttachment = Pack (this.attachmentsbuttonslayout, CreateButton ("btnUpAttachment", "Up", "gtk-go-up"), false);
			this.btnDownAttachment = Pack (this.attachmentsbuttonslayout, CreateButton ("btnDownAttachment", "Down", "gtk-go-down"), false);
			this.btnClearAttachments = Pack (this.attachmentsbuttonslayout, CreateButton ("btnClearAttachments", "Clear", "gtk-clear"), false);
			// The archive table is the page's second frame.
			t = this.archiveaatachmentslayout = CreateTable ("archiveaatachmentslayout");
			this.fraZipAttachments = Pack (this.attachmentslayout, CreateFrame ("fraZipAttachments", this.alignZipAttachments = CreateAlignment ("alignZipAttachments"), t, this.lblZipAttachments = CreateLabel ("lblZipAttachments", "<b>Archive</b>")), false);
			// The archive checkbox pairs with a disk icon in column 0.
			this.imgZip = Attach (t, CreateImage ("imgZip", "gtk-harddisk"), 0, 1, 0);
			this.chkArchiveAttachments = Attach (t, CreateCheck ("chkArchiveAttachments", "Archive the attachments in one file"), 1, 2, 0);
			this.lblArchiveFileName = Attach (t, CreateLabel ("lblArchiveFileName", "Archive File Name"), 0, 1, 1);
			this.txtArchiveFileName = Attach (t, CreateEntry ("txtArchiveFileName"), 1, 2, 1);
			this.btnArchiveFilleNameVariables = Attach (t, CreateButton ("btnArchiveFilleNameVariables", "Variables", "gtk-zoom-100"), 2, 3, 1);
			// Page 7.
			AppendPage (this.attachmentslayout, this.lblAttachments = CreateLabel ("lblAttachments", "Attachments"));

			// 8 Cloud email providers
			t = this.layoutCloudEmail = CreateTable ("layoutCloudEmail");
			// A table cannot scroll by itself, so AddWithViewport wraps it in a viewport inside
			// this scroll area.
			this.GtkScrolledWindow1 = new Gtk.ScrolledWindow ();
			this.GtkScrolledWindow1.Name = "GtkScrolledWindow1";
			this.GtkScrolledWindow1.AddWithViewport (t);
			// The frame holds the scroll area, not the table, so the whole provider list scrolls
			// under a fixed title.
			this.fraCloudEmail = CreateFrame ("fraCloudEmail", this.alignCloudEmail = CreateAlignment ("alignCloudEmail"), this.GtkScrolledWindow1, this.lblCloudEmail = CreateLabel ("lblCloudEmail", "<b>" + CLOUD_EMAIL_PROVIDERS + "</b>"));
			// Each provider block is an icon row and a text row, followed by a separator.
			this.imgOffice365 = Attach (t, CreateImage ("imgOffice365", "gtk-network"), 0, 1, 0);
			this.lblOffice365Info = Attach (t, CreateLabel ("lblOffice365Info", "<b>Office 365</b>"), 1, 2, 0);
			// The read-only text view in column 1 widens with the page.
			this.txtOffice365Info = Attach (t, CreateTextView ("txtOffice365Info", "Check the documentation for the Office 365 SMTP configuration."), 1, 2, 1);
			// Separators span columns 0 and 1; since they start in column 0, they fill without
			// taking spare width.
			this.sepCloudEmailButtons1 = Attach (t, new Gtk.HSeparator (), 0, 2, 2);
			this.imgGoogleApps = Attach (t, CreateImage ("imgGoogleApps", "gtk-network"), 0, 1, 3);
			this.lblGoogleAppsInfo = Attach (t, CreateLabel ("lblGoogleAppsInfo", "<b>Google Apps</b>"), 1, 2, 3);
			this.txtGoogleAppsInfo = Attach (t, CreateTextView ("txtGoogleAppsInfo", "Check the documentation for the Google Apps SMTP configuration."), 1, 2, 4);
			this.sepCloudEmailButtons2 = Attach (t, new Gtk.HSeparator (), 0, 2, 5);
			this.imgMandrill = Attach (t, CreateImage ("imgMandrill", "gtk-network"), 0, 1, 6);
			this.lblMandrillInfo = Attach (t, CreateLabel ("lblMandrillInfo", "<b>Mandrill</b>"), 1, 2, 6);
			this.txtMandrillInfo = Attach (t, CreateTextView ("txtMandrillInfo", "Check the documentation for the Mandrill SMTP configuration."), 1, 2, 7);
			this.sepCloudEmailButtons3 = Attach (t, new Gtk.HSeparator (), 0, 2, 8);
			this.imgSendGrid = Attach (t, CreateImage ("imgSendGrid", "gtk-network"), 0, 1, 9);
			this.lblSendGridInfo = Attach (t, CreateLabel ("lblSendGridInfo", "<b>SendGrid</b>"), 1, 2, 9);
			this.txtSendGridInfo = Attach (t, CreateTextView ("txtSendGridInfo", "Check the documentation for the SendGrid SMTP configuration."), 1, 2, 10);
			this.sepCloudEmailButtons4 = Attach (t, new Gtk.HSeparator (), 0, 2, 11);
			this.imageMailGun = Attach (t, CreateImage ("imageMailGun", "gtk-network"), 0, 1, 12);
			this.lblMailGunInfo = Attach (t, CreateLabel ("lblMailGunInfo", "<b>MailGun</b>"), 1, 2, 12);
			this.txtMailGunInfo = Attach (t, CreateTextView ("txtMailGunInfo", "Check the documentation for the MailGun SMTP configuration."), 1, 2, 13);
			// Page 8.
			AppendPage (this.fraCloudEmail, this.lblCloudEmailProviders = CreateLabel ("lblCloudEmailProviders", CLOUD_EMAIL_PROVIDERS));

			// 9 to 13 Upload: FTP, File Share, FTPS, SFTP, HTTP
			t = this.layoutFTP = CreateTable ("layoutFTP");
			// The five upload pages share one layout: command, synopsis, example and hint.
			this.fraUpload = CreateFrame ("fraUpload", this.alignUpload = CreateAlignment ("alignUpload"), t, this.lblUploadTitle = CreateLabel ("lblUploadTitle", "<b>FTP Upload</b>"));
			this.lblUploadCommand = Attach (t, CreateLabel ("lblUploadCommand", "Upload Command"), 0, 1, 0);
			// The command entry has a Variables button in column 2.
			this.txtUploadCommand = Attach (t, CreateEntry ("txtUploadCommand"), 1, 2, 0);
			this.btnUploadCommandVariables = Attach (t, CreateButton ("btnUploadCommandVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblUploadCommandSynopsis = Attach (t, CreateLabel ("lblUploadCommandSynopsis", "Synopsis"), 0, 1, 1);
			// On this page the pattern label is attached directly; the other four upload pages
			// wrap it in a horizontal box.
			this.lblUploadCommandPattern = Attach (t, CreateLabel ("lblUploadCommandPattern", "<i>ftp upload command</i>"), 1, 2, 1);
			this.lblUploadCommandExample = Attach (t, CreateLabel ("lblUploadCommandExample", "Example"), 0, 1, 2);
			this.txtUploadCommandExample = Attach (t, CreateEntry ("txtUploadCommandExample"), 1, 2, 2);
			// The example entries start with preset text.
			this.txtUploadCommandExample.Text = "$extracted_file_path$";
			this.lblHint = Attach (t, CreateLabel ("lblHint", "Hint"), 0, 1, 3);
			// The hint text is non-null, so the view is read-only.
			this.txtUploadHint = Attach (t, CreateTextView ("txtUploadHint", "The command may hold variables."), 1, 2, 3);
			// Page 9.
			AppendPage (this.fraUpload, this.lblUpload = CreateLabel ("lblUpload", FTP_SETTINGS_LABEL));

			t = this.layoutFileShare = CreateTable ("layoutFileShare");
			this.fraFileShare = CreateFrame ("fraFileShare", this.alignFileShare = CreateAlignment ("alignFileShare"), t, this.lblFileShareTitle = CreateLabel ("lblFileShareTitle", "<b>File Share Upload</b>"));
			this.lblFileShareCommand = Attach (t, CreateLabel ("lblFileShareCommand", "Upload Command"), 0, 1, 0);
			this.txtFileShareCommand = Attach (t, CreateEntry ("txtFileShareCommand"), 1, 2, 0);
			this.btnFileShareVariables = Attach (t, CreateButton ("btnFileShareVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblFileShareCommandSynopsis = Attach (t, CreateLabel ("lblFileShareCommandSynopsis", "Synopsis"), 0, 1, 1);
			// This horizontal box widens across column 1, while the label packed in it keeps its
			// natural size on the left.
			this.layoutFileShareFormat = Attach (t, CreateHBox ("layoutFileShareFormat"), 1, 2, 1);
			this.lblFileShareCommandPattern = Pack (this.layoutFileShareFormat, CreateLabel ("lblFileShareCommandPattern", "<i>file share upload command</i>"), false);
			this.lblFileShareExample = Attach (t, CreateLabel ("lblFileShareExample", "Example"), 0, 1, 2);
			this.txtUploadFileShareExample = Attach (t, CreateEntry ("txtUploadFileShareExample"), 1, 2, 2);
			this.txtUploadFileShareExample.Text = "$extracted_file_path$";
			this.lblFileShareHint = Attach (t, CreateLabel ("lblFileShareHint", "Hint"), 0, 1, 3);
			this.txtFileShareHint = Attach (t, CreateTextView ("txtFileShareHint", "The command may hold variables."), 1, 2, 3);
			// Page 10.
			AppendPage (this.fraFileShare, this.lblFileShare = CreateLabel ("lblFileShare", FILESHARE_SETTINGS_LABEL));

			t = this.layoutFTPs = CreateTable ("layoutFTPs");
			this.fraFTPs = CreateFrame ("fraFTPs", this.alignFTPs = CreateAlignment ("alignFTPs"), t, this.lblFTPsTitle = CreateLabel ("lblFTPsTitle", "<b>FTPS Upload</b>"));
			this.lblFTPsCommand = Attach (t, CreateLabel ("lblFTPsCommand", "Upload Command"), 0, 1, 0);
			this.txtFTPsCommand = Attach (t, CreateEntry ("txtFTPsCommand"), 1, 2, 0);
			this.btnFTPsVariables = Attach (t, CreateButton ("btnFTPsVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblFTPsCommandSynopsis = Attach (t, CreateLabel ("lblFTPsCommandSynopsis", "Synopsis"), 0, 1, 1);
			this.layoutFTPsFormat = Attach (t, CreateHBox ("layoutFTPsFormat"), 1, 2, 1);
			this.lblFTPsCommandPattern = Pack (this.layoutFTPsFormat, CreateLabel ("lblFTPsCommandPattern", "<i>ftps upload command</i>"), false);
			this.lblFTPsExample = Attach (t, CreateLabel ("lblFTPsExample", "Example"), 0, 1, 2);
			this.txtUploadFTPsExample = Attach (t, CreateEntry ("txtUploadFTPsExample"), 1, 2, 2);
			this.txtUploadFTPsExample.Text = "$extracted_file_path$";
			this.lblFTPsHint = Attach (t, CreateLabel ("lblFTPsHint", "Hint"), 0, 1, 3);
			this.txtFTPsHint = Attach (t, CreateTextView ("txtFTPsHint", "The command may hold variables."), 1, 2, 3);
			// Page 11.
			AppendPage (this.fraFTPs, this.lblFTPSUpload = CreateLabel ("lblFTPSUpload", FTPS_SETTINGS_LABEL));

			t = this.layoutSFTP = CreateTable ("layoutSFTP");
			this.fraSFTP = CreateFrame ("fraSFTP", this.alignSFTP = CreateAlignment ("alignSFTP"), t, this.lblSFTPTitle = CreateLabel ("lblSFTPTitle", "<b>SFTP/SCP Upload</b>"));
			this.lblSFTPCommand = Attach (t, CreateLabel ("lblSFTPCommand", "Upload Command"), 0, 1, 0);
			this.txtSFTPCommand = Attach (t, CreateEntry ("txtSFTPCommand"), 1, 2, 0);
			this.btnSFTPVariables = Attach (t, CreateButton ("btnSFTPVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblSFTPCommandSynopsis = Attach (t, CreateLabel ("lblSFTPCommandSynopsis", "Synopsis"), 0, 1, 1);
			this.layoutSFTPFormat = Attach (t, CreateHBox ("layoutSFTPFormat"), 1, 2, 1);
			this.lblSFTPCommandPattern = Pack (this.layoutSFTPFormat, CreateLabel ("lblSFTPCommandPattern", "<i>sftp upload command</i>"), false);
			this.lblSFTPExample = Attach (t, CreateLabel ("lblSFTPExample", "Example"), 0, 1, 2);
			this.txtSFTPExample = Attach (t, CreateEntry ("txtSFTPExample"), 1, 2, 2);
			this.txtSFTPExample.Text = "$extracted_file_path$";
			this.lblSFTPHint = Attach (t, CreateLabel ("lblSFTPHint", "Hint"), 0, 1, 3);
			this.txtSFTPHint = Attach (t, CreateTextView ("txtSFTPHint", "The command may hold variables."), 1, 2, 3);
			// Page 12.
			AppendPage (this.fraSFTP, this.lblSFTP = CreateLabel ("lblSFTP", SFTP_SETTINGS_LABEL));

			t = this.layoutHTTP = CreateTable ("layoutHTTP");
			this.fraHTTP = CreateFrame ("fraHTTP", this.alignHTTP = CreateAlignment ("alignHTTP"), t, this.lblHTTPTitle = CreateLabel ("lblHTTPTitle", "<b>HTTP/WebDAV Upload</b>"));
			this.lblHTTPCommand = Attach (t, CreateLabel ("lblHTTPCommand", "Upload Command"), 0, 1, 0);
			this.txtHTTPCommand = Attach (t, CreateEntry ("txtHTTPCommand"), 1, 2, 0);
			this.btnHTTPVariables = Attach (t, CreateButton ("btnHTTPVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblHTTPCommandSynopsis = Attach (t, CreateLabel ("lblHTTPCommandSynopsis", "Synopsis"), 0, 1, 1);
			this.layoutHTTPFormat = Attach (t, CreateHBox ("layoutHTTPFormat"), 1, 2, 1);
			this.lblHTTPCommandPattern = Pack (this.layoutHTTPFormat, CreateLabel ("lblHTTPCommandPattern", "<i>http upload command</i>"), false);
			this.lblHTTPExample = Attach (t, CreateLabel ("lblHTTPExample", "Example"), 0, 1, 2);
			this.txtHTTPExample = Attach (t, CreateEntry ("txtHTTPExample"), 1, 2, 2);
			this.txtHTTPExample.Text = "$extracted_file_path$";
			// Only this upload page has a second example row, which moves its hint down to row 4.
			this.lblHTTPSharePointExample = Attach (t, CreateLabel ("lblHTTPSharePointExample", "SharePoint Example"), 0, 1, 3);
			this.txtHTTPSharePointExample = Attach (t, CreateEntry ("txtHTTPSharePointExample"), 1, 2, 3);
			this.txtHTTPSharePointExample.Text = "$extracted_file_path$";
			this.lblHTTPHint = Attach (t, CreateLabel ("lblHTTPHint", "Hint"), 0, 1, 4);
			this.txtHTTPHint = Attach (t, CreateTextView ("txtHTTPHint", "The command may hold variables."), 1, 2, 4);
			// Page 13.
			AppendPage (this.fraHTTP, this.lblHTTP = CreateLabel ("lblHTTP", HTTP_SETTINGS_LABEL));

			// 14 Twilio
			t = this.twiliosettingslayout = CreateTable ("twiliosettingslayout");
			// The SMS service settings table.
			this.fraTwilio = CreateFrame ("fraTwilio", this.alignTwilioSettings = CreateAlignment ("alignTwilioSettings"), t, this.lblTwilioSettings = CreateLabel ("lblTwilioSettings", "<b>Twilio</b>"));
			this.lblTwilioSID = Attach (t, CreateLabel ("lblTwilioSID", "Account SID"), 0, 1, 0);
			this.txtTwilioSID = Attach (t, CreateEntry ("txtTwilioSID"), 1, 2, 0);
			this.lblTwilioAuthToken = Attach (t, CreateLabel ("lblTwilioAuthToken", "Auth Token"), 0, 1, 1);
			this.txtTwilioAuthToken = Attach (t, CreateEntry ("txtTwilioAuthToken"), 1, 2, 1);
			this.lblTwilioURL = Attach (t, CreateLabel ("lblTwilioURL", "URL"), 0, 1, 2);
			this.txtTwilioURL = Attach (t, CreateEntry ("txtTwilioURL"), 1, 2, 2);
			// The URL entry is read-only.
			this.txtTwilioURL.IsEditable = false;
			this.lblTestConnection1 = Attach (t, CreateLabel ("lblTestConnection1", "Test"), 0, 1, 3);
			this.btnTestTwilio = Attach (t, CreateButton ("btnTestTwilio", "Send Test SMS", "gtk-network"), 1, 2, 3);
			// Shares the clear handler with the Email Server page's clear button.
			this.btnClearTwilioErrors = Attach (t, CreateButton ("btnClearTwilioErrors", "Clear Errors", "gtk-clear"), 2, 3, 3);
			// Page 14.
			AppendPage (this.fraTwilio, this.lblTwilio = CreateLabel ("lblTwilio", TWILIO_SETTINGS_LABEL));

			// 15 SMS message
			t = this.smstextlayout = CreateTable ("smstextlayout");
			this.fraSMSText = CreateFrame ("fraSMSText", this.alignSMSText = CreateAlignment ("alignSMSText"), t, this.lblSMSTextMessage = CreateLabel ("lblSMSTextMessage", "<b>SMS Message</b>"));
			// The From and To numbers each have a Variables button in column 2.
			this.lblFromTelephoneNumber = Attach (t, CreateLabel ("lblFromTelephoneNumber", "From Telephone Number"), 0, 1, 0);
			this.txtFromTelephoneNumber = Attach (t, CreateEntry ("txtFromTelephoneNumber"), 1, 2, 0);
			this.btnSMSFromNumberVariables = Attach (t, CreateButton ("btnSMSFromNumberVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblToTelephoneNumber = Attach (t, CreateLabel ("lblToTelephoneNumber", "To Telephone Number"), 0, 1, 1);
			this.txtToTelephoneNumber = Attach (t, CreateEntry ("txtToTelephoneNumber"), 1, 2, 1);
			this.btnSMSToNumberVariables = Attach (t, CreateButton ("btnSMSToNumberVariables", "Variables", "gtk-zoom-100"), 2, 3, 1);
			this.lblSMSText = Attach (t, CreateLabel ("lblSMSText", "Text"), 0, 1, 2);
			// A scroll area in column 1 grows both ways, so the SMS text view takes the page's
			// spare height.
			this.GtkScrolledWindowSMSText = Attach (t, CreateScrolled ("GtkScrolledWindowSMSText", this.txtSMSMessage = CreateTextView ("txtSMSMessage", null)), 1, 2, 2);
			// A vertical box in column 2 keeps the Variables button at its natural width.
			this.verticalButtonsSMSText = Attach (t, CreateVBox ("verticalButtonsSMSText"), 2, 3, 2);
			this.btnSMSTextVariables = Pack (this.verticalButtonsSMSText, CreateButton ("btnSMSTextVariables", "Variables", "gtk-zoom-100"), false);
			// Page 15.
			AppendPage (this.fraSMSText, this.lblSMSMessage = CreateLabel ("lblSMSMessage", "SMS Message"));

			// 16 DocumentBurster Portal
			t = this.layoutDocumentBursterPortal = CreateTable ("layoutDocumentBursterPortal");
			// The constant is used bold in the frame title here and as the tab text at the end of
			// this block.
			this.fraDocumentBursterPortal = CreateFrame ("fraDocumentBursterPortal", this.alignDocumentBursterPortal = CreateAlignment ("alignDocumentBursterPortal"), t, this.lblDocumentBursterPortalTitle = CreateLabel ("lblDocumentBursterPortalTitle", "<b>" + DOCUMENTBURSTER_PORTAL_LABEL + "</b>"));
			this.lblDocumentBursterPortalCommand = Attach (t, CreateLabel ("lblDocumentBursterPortalCommand", "Upload Command"), 0, 1, 0);
			this.txtDocumentBursterPortalCommand = Attach (t, CreateEntry ("txtDocumentBursterPortalCommand"), 1, 2, 0);
			this.btnDocumentBursterPortalVariables = Attach (t, CreateButton ("btnDocumentBursterPortalVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblDocumentBursterPortalExampleCommand = Attach (t, CreateLabel ("lblDocumentBursterPortalExampleCommand", "Example"), 0, 1, 1);
			// The example text view is non-null, so it is read-only.
			this.txtDocumentBursterPortalExample = Attach (t, CreateTextView ("txtDocumentBursterPortalExample", "$extracted_file_path$"), 1, 2, 1);
			this.lblDocumentBursterPortalPortal = Attach (t, CreateLabel ("lblDocumentBursterPortalPortal", "Portal"), 0, 1, 2);
			this.txtDocumentBursterPortalHint = Attach (t, CreateTextView ("txtDocumentBursterPortalHint", "The command may hold variables."), 1, 2, 2);
			this.lblDocumentBursterPortalTestDrive = Attach (t, CreateLabel ("lblDocumentBursterPortalTestDrive", "Test Drive"), 0, 1, 3);
			this.txtDocumentBursterPortalDemo = Attach (t, CreateEntry ("txtDocumentBursterPortalDemo"), 1, 2, 3);
			// The test drive and services entries are read-only.
			this.txtDocumentBursterPortalDemo.IsEditable = false;
			this.lblDocumentBursterPortalUseCases = Attach (t, CreateLabel ("lblDocumentBursterPortalUseCases", "Managed Services"), 0, 1, 4);
			this.txtDocumentBursterPortalManagedServices = Attach (t, CreateEntry ("txtDocumentBursterPortalManagedServices"), 1, 2, 4);
			this.txtDocumentBursterPortalManagedServices.IsEditable = false;
			// Page 16.
			AppendPage (this.fraDocumentBursterPortal, this.lblDocuments2Web = CreateLabel ("lblDocuments2Web", DOCUMENTS2WEB_LABEL));

			// 17 WordPress
			t = this.layoutWordPress = CreateTable ("layoutWordPress");
			// The same constant titles the frame, in bold, and the tab.
			this.fraWordPress = CreateFrame ("fraWordPress", this.alignWordPress = CreateAlignment ("alignWordPress"), t, this.lblWordPressTitle = CreateLabel ("lblWordPressTitle", "<b>" + WORDPRESS_LABEL + "</b>"));
			this.lblWordPressCommand = Attach (t, CreateLabel ("lblWordPressCommand", "Upload Command"), 0, 1, 0);
			this.txtWordPressCommand = Attach (t, CreateEntry ("txtWordPressCommand"), 1, 2, 0);
			this.btnWordPressCommandVariables = Attach (t, CreateButton ("btnWordPressCommandVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			this.lblWordPressExample = Attach (t, CreateLabel ("lblWordPressExample", "Example"), 0, 1, 1);
			// The example and hint views are both read-only.
			this.txtWordPressExample = Attach (t, CreateTextView ("txtWordPressExample", "$extracted_file_path$"), 1, 2, 1);
			this.lblWordPressHint = Attach (t, CreateLabel ("lblWordPressHint", "Hint"), 0, 1, 2);
			this.txtWordPress = Attach (t, CreateTextView ("txtWordPress", "The command may hold variables."), 1, 2, 2);
			// Page 17.
			AppendPage (this.fraWordPress, this.lblWordPress = CreateLabel ("lblWordPress", WORDPRESS_LABEL));

			// 18 Quality Assurance: test email server
			t = this.testemailserversettingslayout = CreateTable ("testemailserversettingslayout");
			// The test email server table mirrors the Email Server rows, with extra Use checks.
			this.fraTestEmailServer = CreateFrame ("fraTestEmailServer", this.alignTestEmailServerSettings = CreateAlignment ("alignTestEmailServerSettings"), t, this.lblTestEmailServerSettings = CreateLabel ("lblTestEmailServerSettings", "<b>Test Email Server</b>"));
			this.lblTestServerSenderName = Attach (t, CreateLabel ("lblTestServerSenderName", "From Name"), 0, 1, 0);
			this.txtTestServerSenderName = Attach (t, CreateEntry ("txtTestServerSenderName"), 1, 2, 0);
			this.btnTestServerSenderNameVariables = Attach (t, CreateButton ("btnTestServerSenderNameVariables", "Variables", "gtk-zoom-100"), 2, 3, 0);
			// The Use checks take column 3, next to the Variables buttons in column 2.
			this.chkTestEmailServerCopyFromName = Attach (t, CreateCheck ("chkTestEmailServerCopyFromName", "Use"), 3, 4, 0);
			this.lblTestServerSenderEmailAddress = Attach (t, CreateLabel ("lblTestServerSenderEmailAddress", "From Email Address"), 0, 1, 1);
			this.txtTestServerSenderEmailAddress = Attach (t, CreateEntry ("txtTestServerSenderEmailAddress"), 1, 2, 1);
			this.btnTestServerSenderEmailAddressVariables = Attach (t, CreateButton ("btnTestServerSenderEmailAddressVariables", "Variables", "gtk-zoom-100"), 2, 3, 1);
			this.chkTestEmailServerCopyFromEmailAddress = Attach (t, CreateCheck ("chkTestEmailServerCopyFromEmailAddress", "Use"), 3, 4, 1);
			this.lblTestServerHost = Attach (t, CreateLabel ("lblTestServerHost", "Host"), 0, 1, 2);
			this.txtTestServerHost = Attach (t, CreateEntry ("txtTestServerHost"), 1, 2, 2);
			this.lblTestServerUserName = Attach (t, CreateLabel ("lblTestServerUserName", "User Name"), 0, 1, 3);
			this.txtTestServerUserName = Attach (t, CreateEntry ("txtTestServerUserName"), 1, 2, 3);
			// Small notes sit in column 2 beside the user name and password entries.
			this.lblTestServerChangeMe1 = Attach (t, CreateLabel ("lblTestServerChangeMe1", "<small>change me</small>"), 2, 3, 3);
			this.lblTestServerPassword = Attach (t, CreateLabel ("lblTestServerPassword", "Password"), 0, 1, 4);
			this.txtTestServerPassword = Attach (t, CreateEntry ("txtTestServerPassword"), 1, 2, 4);
			// The test server password is hidden as well.
			this.txtTestServerPassword.Visibility = false;
			this.lblTestServerChangeMe2 = Attach (t, CreateLabel ("lblTestServerChangeMe2", "<small>change me</small>"), 2, 3, 4);
			this.lblTestServerPort = Attach (t, CreateLabel ("lblTestServerPort", "Port"), 0, 1, 5);
			this.txtTestServerPort = Attach (t, CreateEntry ("txtTestServerPort"), 1, 2, 5);
			this.chkTestServerSSL = Attach (t, CreateCheck ("chkTestServerSSL", "SSL"), 1, 2, 6);
			this.chkTestServerTLS = Attach (t, CreateCheck ("chkTestServerTLS", "TLS"), 1, 2, 7);
			this.lblTestServerTestConnection = Attach (t, CreateLabel ("lblTestServerTestConnection", "Test"), 0, 1, 8);
			this.btnTestServerTestConnection = Attach (t, CreateButton ("btnTestServerTestConnection", "Send Test Email", "gtk-network"), 1, 2, 8);
			this.btnTestEmailServerClearErrors = Attach (t, CreateButton ("btnTestEmailServerClearErrors", "Clear Errors", "gtk-clear"), 2, 3, 8);
			// The start button gets its own row, 9, below the send and clear buttons.
			this.btnStartTestEmailServer = Attach (t, CreateButton ("btnStartTestEmailServer", "Start Test Email Server", "gtk-media-play"), 1, 2, 9);
			// The help text is read-only.
			this.txtTestServerHelp = Attach (t, CreateTextView ("txtTestServerHelp", "Start the Test Email Server, then send a test email to it."), 1, 2, 10);
			// Page 18.
			AppendPage (this.fraTestEmailServer, this.lblQualityAssurance = CreateLabel ("lblQualityAssurance", QUALITY_ASSURANCE_LABEL));

			// 19 Advanced
			t = this.advancedsettingslayout = CreateTable ("advancedsettingslayout");
			this.fraAdvancedSettings = CreateFrame ("fraAdvancedSettings", this.alignAdvancedSettings = CreateAlignment ("alignAdvancedSettings"), t, this.lblAdvancedSettings = CreateLabel ("lblAdvancedSettings", "<b>Advanced Settings</b>"));
			this.lblStartDelimiterBurstToken = Attach (t, CreateLabel ("lblStartDelimiterBurstToken", "Burst Token Start Delimiter"), 0, 1, 0);
			// The two delimiters are plain entries, one row each.
			this.txtStartDelimiterBurstToken = Attach (t, CreateEntry ("txtStartDelimiterBurstToken"), 1, 2, 0);
			this.lblEndDelimiterBurstToken = Attach (t, CreateLabel ("lblEndDelimiterBurstToken", "Burst Token End Delimiter"), 0, 1, 1);
			this.txtEndDelimiterBurstToken = Attach (t, CreateEntry ("txtEndDelimiterBurstToken"), 1, 2, 1);
			this.imgReuseToken = Attach (t, CreateImage ("imgReuseToken", "gtk-refresh"), 0, 1, 2);
			// Rows 2 and 3 pair an icon in column 0 with a checkbox in column 1.
			this.chkReuseToken = Attach (t, CreateCheck ("chkReuseToken", "Reuse the last burst token when none is found"), 1, 2, 2);
			this.imgAllowLocalEmailAddresses = Attach (t, CreateImage ("imgAllowLocalEmailAddresses", "gtk-home"), 0, 1, 3);
			this.chkAllowLocalAdresses = Attach (t, CreateCheck ("chkAllowLocalAdresses", "Allow local email addresses"), 1, 2, 3);
			this.lblNumberUserVariables = Attach (t, CreateLabel ("lblNumberUserVariables", "Number Of User Variables"), 0, 1, 4);
			// The counts and the delay are plain text entries; nothing here restricts them to
			// numbers.
			this.txtNumberUserVariables = Attach (t, CreateEntry ("txtNumberUserVariables"), 1, 2, 4);
			this.lblNumberOfDistributionThreads = Attach (t, CreateLabel ("lblNumberOfDistributionThreads", "Concurrent Distribution Threads"), 0, 1, 5);
			this.txtNumberDistributionThreads = Attach (t, CreateEntry ("txtNumberDistributionThreads"), 1, 2, 5);
			this.lblSleepTime = Attach (t, CreateLabel ("lblSleepTime", "Delay Each Distribution By"), 0, 1, 6);
			this.txtSleepTime = Attach (t, CreateEntry ("txtSleepTime"), 1, 2, 6);
			// The unit label sits in column 2 after the delay entry.
			this.lblSeconds = Attach (t, CreateLabel ("lblSeconds", "seconds"), 2, 3, 6);
			// Page 19.
			AppendPage (this.fraAdvancedSettings, this.lblAdvanced = CreateLabel ("lblAdvanced", ADVANCED_SETTINGS_LABEL));

			// 20 Configuration templates
			t = this.configurationTemplatesLayout = CreateTable ("configurationTemplatesLayout");
			this.fraConfigurationTemplates = CreateFrame ("fraConfigurationTemplates", this.alignConfigurationTemplates = CreateAlignment ("alignConfigurationTemplates"), t, this.lblConfigurationTemplates = CreateLabel ("lblConfigurationTemplates", "<b>" + CONFIGURATION_TEMPLATES_LABEL + "</b>"));
			this.configurationTemplatesList = new Gtk.NodeView ();
			this.configurationTemplatesList.CanFocus = true;
			this.configurationTemplatesList.Name = "configurationTemplatesList";
			// The list's scroll area in column 0 grows both ways.
			this.scrolledConfigurationTemplates = Attach (t, CreateScrolled ("scrolledConfigurationTemplates", this.configurationTemplatesList), 0, 1, 0);
			// Add, Edit and Remove stack in a vertical box in column 1, which does not widen.
			this.configurationtemplatesbuttonslayout = Attach (t, CreateVBox ("configurationtemplatesbuttonslayout"), 1, 2, 0);
			this.btnAddConfigurationTemplate = Pack (this.configurationtemplatesbuttonslayout, CreateButton ("btnAddConfigurationTemplate", "Add", "gtk-add"), false);
			this.btnEditConfigurationTemplate = Pack (this.configurationtemplatesbuttonslayout, CreateButton ("btnEditConfigurationTemplate", "Edit", "gtk-edit"), false);
			this.btnRemoveConfigurationTemplate = Pack (this.configurationtemplatesbuttonslayout, CreateButton ("btnRemoveConfigurationTemplate", "Remove", "gtk-remove"), false);
			// Page 20.
			AppendPage (this.fraConfigurationTemplates, this.lblConfigurationTemplatesTab = CreateLabel ("lblConfigurationTemplatesTab", CONFIGURATION_TEMPLATES_LABEL));

			// 21 Error handling
			this.vErrorHandling = CreateVBox ("vErrorHandling");
			this.fraErrorHandling = CreateFrame ("fraErrorHandling", this.alignErrorHandling = CreateAlignment ("alignErrorHandling"), this.vErrorHandling, this.lblErrorHandlingFrame = CreateLabel ("lblErrorHandlingFrame", "<b>Error Handling</b>"));
			// Each line of the page is its own horizontal box, packed without expanding.
			this.hErrorHandling1 = Pack (this.vErrorHandling, CreateHBox ("hErrorHandling1"), false);
			this.lblAnyFails = Pack (this.hErrorHandling1, CreateLabel ("lblAnyFails", "If any distribution fails"), false);
			this.hErrorHandling2 = Pack (this.vErrorHandling, CreateHBox ("hErrorHandling2"), false);
			// This radio button leads its group and, being first, starts active, so failing the
			// job is the initial choice.
			this.rbIfFailsHalt = Pack (this.hErrorHandling2, new Gtk.RadioButton (global::Mono.Unix.Catalog.GetString ("Fail the job")), false);
			this.rbIfFailsHalt.Name = "rbIfFailsHalt";
			// Joining the leader's group makes the two choices exclusive.
			this.rbIfFailsContinue = Pack (this.hErrorHandling2, new Gtk.RadioButton (this.rbIfFailsHalt, global::Mono.Unix.Catalog.GetString ("Continue with the other distributions")), false);
			this.rbIfFailsContinue.Name = "rbIfFailsContinue";
			// Page 21.
			AppendPage (this.fraErrorHandling, this.lblErrorHandling = CreateLabel ("lblErrorHandling", "Error Handling"));

			// 22 Logging and jobs
			this.logginglayout = CreateVBox ("logginglayout");
			this.fraLogging = CreateFrame ("fraLogging", this.alignLogging = CreateAlignment ("alignLogging"), this.logginglayout, this.lblLogging = CreateLabel ("lblLogging", "<b>Logging</b>"));
			// Pack returns the table, so t now points at the logging button grid.
			t = this.loggingtoplayout = Pack (this.logginglayout, CreateTable ("loggingtoplayout"), false);
			// The grid has one column per log kind, with View in row 0 and Clear in row 1.
			this.btnViewInfoLogFile = Attach (t, CreateButton ("btnViewInfoLogFile", "View INFO Log", "gtk-info"), 0, 1, 0);
			this.btnClearInfoLogFile = Attach (t, CreateButton ("btnClearInfoLogFile", "Clear INFO Log", "gtk-clear"), 0, 1, 1);
			// Buttons in column 1 widen under Attach's rule, so the ERROR column stretches while
			// the others keep their natural width.
			this.btnViewErrorLogFile = Attach (t, CreateButton ("btnViewErrorLogFile", "View ERROR Log", "gtk-dialog-error"), 1, 2, 0);
			this.btnClearErrorLogFile = Attach (t, CreateButton ("btnClearErrorLogFile", "Clear ERROR Log", "gtk-clear"), 1, 2, 1);
			this.btnViewWarnLogFile = Attach (t, CreateButton ("btnViewWarnLogFile", "View WARN Log", "gtk-dialog-warning"), 2, 3, 0);
			this.btnClearWarnLogFile = Attach (t, CreateButton ("btnClearWarnLogFile", "Clear WARN Log", "gtk-clear"), 2, 3, 1);
			this.btnViewAllLogs = Attach (t, CreateButton ("btnViewAllLogs", "View ALL Logs", "gtk-find"), 3, 4, 0);
			this.btnClearAllLogFiles = Attach (t, CreateButton ("btnClearAllLogFiles", "Clear ALL Logs", "gtk-clear"), 3, 4, 1);
			// Column 4 is for the quarantined files.
			this.btnViewQuarantined = Attach (t, CreateButton ("btnViewQuarantined", "View Quarantined Files", "gtk-convert"), 4, 5, 0);
			this.btnClearQuarantinedFiles = Attach (t, CreateButton ("btnClearQuarantinedFiles", "Clear Quarantined Files", "gtk-clear"), 4, 5, 1);
			this.jobList = new Gtk.NodeView ();
			this.jobList.CanFocus = true;
			this.jobList.Name = "jobList";
			this.scrolledJobs = CreateScrolled ("scrolledJobs", this.jobList);
			// The jobs frame expands, so the job list takes the page height left below the button
			// grid.
			this.fraJobs = Pack (this.logginglayout, CreateFrame ("fraJobs", this.alignjobs = CreateAlignment ("alignjobs"), this.scrolledJobs, this.lblJobs = CreateLabel ("lblJobs", "<b>Jobs</b>")), true);
			// Page 22.
			AppendPage (this.fraLogging, this.lblLoggingPage = CreateLabel ("lblLoggingPage", LOGGING_LABEL));

			// 23 License
			t = this.layoutLicense = CreateTable ("layoutLicense");
			this.fraLicense = CreateFrame ("fraLicense", this.alignLicense = CreateAlignment ("alignLicense"), t, this.lblLicenseDetails = CreateLabel ("lblLicenseDetails", "<b>License Details</b>"));
			this.lblKey = Attach (t, CreateLabel ("lblKey", "License Key"), 0, 1, 0);
			// The key entry is in column 1 and the license button in column 2.
			this.txtKey = Attach (t, CreateEntry ("txtKey"), 1, 2, 0);
			// A plain caption, because LoadLicenseDetails replaces it with CHECK_LICENSE_LABEL.
			this.btnLicense = Attach (t, new Gtk.Button (global::Mono.Unix.Catalog.GetString ("Activate License")), 2, 3, 0);
			this.btnLicense.Name = "btnLicense";
			this.lblStatus = Attach (t, CreateLabel ("lblStatus", "Status"), 0, 1, 1);
			this.hstatus = Attach (t, CreateHBox ("hstatus"), 1, 2, 1);
			// The four status buttons sit side by side in column 1.
			this.btnLicenseDemo = Pack (this.hstatus, CreateButton ("btnLicenseDemo", "Demo", "gtk-dialog-info"), false);
			this.btnLicenseActive = Pack (this.hstatus, CreateButton ("btnLicenseActive", "Active", "gtk-yes"), false);
			this.btnLicenseInvalid = Pack (this.hstatus, CreateButton ("btnLicenseInvalid", "Invalid", "gtk-no"), false);
			this.btnLicenseExpired = Pack (this.hstatus, CreateButton ("btnLicenseExpired", "Expired", "gtk-dialog-warning"), false);
			this.lblCustomerName = Attach (t, CreateLabel ("lblCustomerName", "Customer"), 0, 1, 2);
			// Despite the txt prefix, the customer and version fields are labels that start empty.
			this.txtCustomerName = Attach (t, CreateLabel ("txtCustomerName", ""), 1, 2, 2);
			this.lblVersion = Attach (t, CreateLabel ("lblVersion", "Version"), 0, 1, 3);
			this.txtVersion = Attach (t, CreateLabel ("txtVersion", ""), 1, 2, 3);
			this.lblDownload = Attach (t, CreateLabel ("lblDownload", "Download"), 0, 1, 4);
			// The download and renew entries are read-only.
			this.txtDownload = Attach (t, CreateEntry ("txtDownload"), 1, 2, 4);
			this.txtDownload.IsEditable = false;
			this.lblRenew = Attach (t, CreateLabel ("lblRenew", "Renew"), 0, 1, 5);
			this.txtRenewLink = Attach (t, CreateEntry ("txtRenewLink"), 1, 2, 5);
			this.txtRenewLink.IsEditable = false;
			this.lblChangeLog = Attach (t, CreateLabel ("lblChangeLog", "Change Log"), 0, 1, 6);
			// "" is not null, so CreateTextView makes the change log read-only.
			this.scrolledChangeLog = Attach (t, CreateScrolled ("scrolledChangeLog", this.changeLog = CreateTextView ("changeLog", "")), 1, 2, 6);
			// Page 23, the last page.
			AppendPage (this.fraLicense, this.lblLicense = CreateLabel ("lblLicense", "License"));

			// The status row goes below the notebook at its natural height.
			this.hstatusjobsbox = Pack (this.rightVerticalLayout, CreateHBox ("hstatusjobsbox"), false);
			// The status bar expands within its row.
			this.jobsStatus = Pack (this.hstatusjobsbox, new Gtk.Statusbar (), true);
			this.jobsStatus.Name = "jobsStatus";
			this.jobsStatus.Spacing = 6;

			// The dialog's action area holds the buttons, aligned to the end.
			Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "actionsButtonArea";
			actionArea.Spacing = 10;
			actionArea.BorderWidth = 5u;
			actionArea.LayoutStyle = Gtk.ButtonBoxStyle.End;
			// The underscore in "_Cancel" makes Alt+C its mnemonic.
			this.buttonCancel = CreateButton ("buttonCancel", "_Cancel", "gtk-cancel");
			// AddActionWidget makes a click emit the dialog's Response signal with this type, in
			// addition to the Pressed handler connected below.
			this.AddActionWidget (this.buttonCancel, Gtk.ResponseType.Cancel);
			this.buttonOk = CreateButton ("buttonOk", "_OK", "gtk-ok");
			this.AddActionWidget (this.buttonOk, Gtk.ResponseType.Ok);
			// This button reports ResponseType.Close but runs the same Pressed handler as OK.
			this.buttonOkBurst = CreateButton ("buttonOkBurst", "_Close", "gtk-close");
			this.AddActionWidget (this.buttonOkBurst, Gtk.ResponseType.Close);

			// ShowAll makes every widget built above visible; only the tab labels needed their own
			// call.
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			// The default size applies when the window is first shown.
			this.DefaultWidth = 1024;
			this.DefaultHeight = 680;
			this.Show ();

			// Handlers are connected only after every widget exists, so changes made while
			// building trigger none of them.
			this.cmbConfigurationTemplate.Changed += new System.EventHandler (this.OnCmbConfigurationTemplateChanged);
			// These handlers use Pressed, which fires when the mouse button goes down, before a
			// click completes.
			this.btnPDFPath.Pressed += new System.EventHandler (this.OnBtnPDFPathPressed);
			this.btnBurstPDF.Pressed += new System.EventHandler (this.OnBtnBurstPDFPressed);
			this.btnViewBurstedFiles.Pressed += new System.EventHandler (this.OnBtnViewBurstedFilesPressed);
			this.btnAdd.Pressed += new System.EventHandler (this.OnBtnAddPressed);
			this.btnRemove.Pressed += new System.EventHandler (this.OnBtnRemovePressed);
			this.btnUp.Pressed += new System.EventHandler (this.OnBtnUpPressed);
			this.btnDown.Pressed += new System.EventHandler (this.OnBtnDownPressed);
			this.btnClear.Pressed += new System.EventHandler (this.OnBtnClearPressed);
			this.btnRun.Pressed += new System.EventHandler (this.OnBtnRunPressed);
			this.btnViewBurstedFilesMerge.Pressed += new System.EventHandler (this.OnBtnViewBurstedFilesMergePressed);
			this.btnBrowsePollFolder.Pressed += new System.EventHandler (this.OnBtnBrowsePollFolderPressed);
			this.btnStartPoll.Pressed += new System.EventHandler (this.OnBtnStartPollPressed);
			this.btnEndPoll.Pressed += new System.EventHandler (this.OnBtnEndPollPressed);
			// The Poll page's view button shares the Burst page's handler.
			this.btnViewGeneratedFiles.Pressed += new System.EventHandler (this.OnBtnViewBurstedFilesPressed);
			this.btnRunTestPDFPath.Pressed += new System.EventHandler (this.OnBtnRunTestPDFPathPressed);
			this.txtRunTestListOfTokens.Changed += new System.EventHandler (this.OnTxtRunTestListOfTokensChanged);
			this.txtRunTestRandom.Changed += new System.EventHandler (this.OnTxtRunTestRandomChanged);
			this.btnRunTestRun.Pressed += new System.EventHandler (this.OnBtnRunTestRunPressed);
			// The Quality Assurance view button shares the same handler as well.
			this.btnViewBurstedFilesRunTest.Pressed += new System.EventHandler (this.OnBtnViewBurstedFilesPressed);
			this.btnBurstFileNameVariables.Pressed += new System.EventHandler (this.OnBtnBurstFileNameVariablesPressed);
			this.btnOutputFolder.Pressed += new System.EventHandler (this.OnBtnOutputFolderPressed);
			this.btnOutputFolderVariables.Pressed += new System.EventHandler (this.OnBtnOutputFolderVariablesPressed);
			this.btnBackupFolder.Pressed += new System.EventHandler (this.OnBtnBackupFolderPressed);
			this.btnBackupFolderVariables.Pressed += new System.EventHandler (this.OnBtnBackupFolderVariablesPressed);
			this.btnQuarantineFolder.Pressed += new System.EventHandler (this.OnBtnQuarantineFolderPressed);
			this.btnQuarantineFolderVariables.Pressed += new System.EventHandler (this.OnBtnQuarantineFolderVariablesPressed);
			this.btnConfigPollFolder.Pressed += new System.EventHandler (this.OnBtnConfigPollFolderPressed);
			this.btnSenderNameVariables.Pressed += new System.EventHandler (this.OnBtnSenderNameVariablesPressed);
			this.btnSenderEmailAddressVariables.Pressed += new System.EventHandler (this.OnBtnSenderEmailAddressVariablesPressed);
			this.btnSenderHostVariables.Pressed += new System.EventHandler (this.OnBtnSenderHostVariablesPressed);
			this.btnUsrNameVariables.Pressed += new System.EventHandler (this.OnBtnUsrNameVariablesPressed);
			this.btnPasswordVariables.Pressed += new System.EventHandler (this.OnBtnPasswordVariablesPressed);
			this.btnPortVariables.Pressed += new System.EventHandler (this.OnBtnPortVariablesPressed);
			this.btnTestConnection.Pressed += new System.EventHandler (this.OnBtnTestConnectionPressed);
			this.btnClearErrors1.Pressed += new System.EventHandler (this.OnBtnClearErrorsPressed);
			this.btnLoadOffice365SMTP.Pressed += new System.EventHandler (this.OnBtnLoadOffice365SMTPPressed);
			this.btnLoadGoogleAppsSMTP.Pressed += new System.EventHandler (this.OnBtnLoadGoogleAppsSMTPPressed);
			this.btnLoadMandrillSMTP.Pressed += new System.EventHandler (this.OnBtnLoadMandrillSMTPPressed);
			this.btnLoadSendGridSMTP.Pressed += new System.EventHandler (this.OnBtnLoadSendGridSMTPPressed);
			this.btnToVariables.Pressed += new System.EventHandler (this.OnBtnToVariablesPressed);
			this.btnCCVariables.Pressed += new System.EventHandler (this.OnBtnCCVariablesPressed);
			this.btnBCCVariables.Pressed += new System.EventHandler (this.OnBtnBCCVariablesPressed);
			this.btnSubjectVariables.Pressed += new System.EventHandler (this.OnBtnSubjectVariables);
			// Toggled fires on every state change, including ones set in code, while Released
			// fires only when a pointer press ends on the checkbox.
			this.chkHTML.Toggled += new System.EventHandler (this.OnChkHTMLToggled);
			this.chkHTML.Released += new System.EventHandler (this.OnChkHTMLReleased);
			this.btnMessageVariables.Pressed += new System.EventHandler (this.OnBtnMessageVariablesPressed);
			this.btnLoadTemplate.Pressed += new System.EventHandler (this.OnBtnLoadTemplatePressed);
			this.btnSaveTemplate.Pressed += new System.EventHandler (this.OnBtnSaveTemplatePressed);
			this.btnZoomMessage.Pressed += new System.EventHandler (this.OnBtnZoomMessagePressed);
			this.btnAddAttachment.Pressed += new System.EventHandler (this.OnBtnAddAttachmentPressed);
			this.btnEditAttachment.Pressed += new System.EventHandler (this.OnBtnEditAttachmentPressed);
			this.btnRemoveAttachment.Pressed += new System.EventHandler (this.OnBtnRemoveAttachmentPressed);
			this.btnUpAttachment.Pressed += new System.EventHandler (this.OnBtnUpAttachmentPressed);
			this.btnDownAttachment.Pressed += new System.EventHandler (this.OnBtnDownAttachmentPressed);
			this.btnClearAttachments.Pressed += new System.EventHandler (this.OnBtnClearAttachmentsPressed);
			this.btnArchiveFilleNameVariables.Pressed += new System.EventHandler (this.OnBtnArchiveFilleNameVariablesPressed);
			// The FTP page's Variables button connects to the FTP handler.
			this.btnUploadCommandVariables.Pressed += new System.EventHandler (this.OnBtnFTPVariablesPressed);
			this.btnFileShareVariables.Pressed += new System.EventHandler (this.OnBtnFileShareVariablesPressed);
			this.btnFTPsVariables.Pressed += new System.EventHandler (this.OnBtnFTPsVariablesPressed);
			this.btnSFTPVariables.Pressed += new System.EventHandler (this.OnBtnSFTPVariablesPressed);
			this.btnHTTPVariables.Pressed += new System.EventHandler (this.OnBtnHTTPVariablesPressed);
			this.btnTestTwilio.Pressed += new System.EventHandler (this.OnBtnTestTwilioPressed);
			// Both clear buttons run one handler.
			this.btnClearTwilioErrors.Pressed += new System.EventHandler (this.OnBtnClearErrorsPressed);
			this.btnSMSFromNumberVariables.Pressed += new System.EventHandler (this.OnBtnSMSFromNumberVariablesPressed);
			this.btnSMSToNumberVariables.Pressed += new System.EventHandler (this.OnBtnSMSToNumberVariablesPressed);
			this.btnSMSTextVariables.Pressed += new System.EventHandler (this.OnBtnSMSTextVariablesPressed);
			this.btnDocumentBursterPortalVariables.Pressed += new System.EventHandler (this.OnBtnDocumentBursterPortalVariablesPressed);
			this.btnWordPressCommandVariables.Pressed += new System.EventHandler (this.OnBtnWordPressCommandVariablesPressed);
			// The test email server buttons connect to handlers with Dummy in their names.
			this.btnTestServerSenderNameVariables.Pressed += new System.EventHandler (this.OnBtnDummyServerSenderNameVariablesPressed);
			this.btnTestServerSenderEmailAddressVariables.Pressed += new System.EventHandler (this.OnBtnDummyServerSenderEmailAddressVariablesPressed);
			// The Use checks react to Toggled.
			this.chkTestEmailServerCopyFromName.Toggled += new System.EventHandler (this.OnChkCopyFromNameToggled);
			this.chkTestEmailServerCopyFromEmailAddress.Toggled += new System.EventHandler (this.OnChkCopyFromEmailAddressToggled);
			this.btnTestServerTestConnection.Pressed += new System.EventHandler (this.OnBtnTestServerTestConnectionPressed);
			this.btnTestEmailServerClearErrors.Pressed += new System.EventHandler (this.OnBtnDummyServerClearErrorsPressed);
			this.btnStartTestEmailServer.Pressed += new System.EventHandler (this.OnBtnStartDummyEmailServerPressed);
			this.btnAddConfigurationTemplate.Pressed += new System.EventHandler (this.OnBtnAddConfigurationTemplatePressed);
			this.btnEditConfigurationTemplate.Pressed += new System.EventHandler (this.OnBtnEditConfigurationTemplatePressed);
			this.btnRemoveConfigurationTemplate.Pressed += new System.EventHandler (this.OnBtnRemoveConfigurationTemplatePressed);
			this.btnViewInfoLogFile.Pressed += new System.EventHandler (this.OnBtnViewInfoLogFilePressed);
			this.btnClearInfoLogFile.Pressed += new System.EventHandler (this.OnBtnClearInfoLogFilePressed);
			this.btnViewErrorLogFile.Pressed += new System.EventHandler (this.OnBtnViewErrorLogFilePressed);
			this.btnClearErrorLogFile.Pressed += new System.EventHandler (this.OnBtnClearErrorLogFilePressed);
			this.btnViewWarnLogFile.Pressed += new System.EventHandler (this.OnBtnViewWarnLogFilePressed);
			this.btnClearWarnLogFile.Pressed += new System.EventHandler (this.OnBtnClearWarnLogFilePressed);
			this.btnViewAllLogs.Pressed += new System.EventHandler (this.OnBtnViewAllLogsPressed);
			this.btnClearAllLogFiles.Pressed += new System.EventHandler (this.OnBtnClearAllLogFilesPressed);
			this.btnViewQuarantined.Pressed += new System.EventHandler (this.OnBtnViewQuarantinedPressed);
			this.btnClearQuarantinedFiles.Pressed += new System.EventHandler (this.OnBtnClearQuarantinedFilesPressed);
			// The license button was built as a plain button but is wired like the rest.
			this.btnLicense.Pressed += new System.EventHandler (this.OnBtnLicensePressed);
			this.buttonCancel.Pressed += new System.EventHandler (this.OnButtonCancelPressed);
			// OK and Close share this handler.
			this.buttonOk.Pressed += new System.EventHandler (this.OnButtonOkPressed);
			this.buttonOkBurst.Pressed += new System.EventHandler (this.OnButtonOkPressed);
		}
	}
}
