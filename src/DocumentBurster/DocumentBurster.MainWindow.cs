/*
 * Builds the main window's widgets in code. Twenty-eight GTK actions go into one action group, and
 * a UIManager turns two XML strings into a menu bar and an icon-only toolbar. These stack above a
 * job list and a status bar in a vertical box. Every command in the menus has a toolbar twin, and
 * both are wired to the same handler in MainWindow. Build has to run before anything uses jobList
 * or jobsStatus, since it is what creates them.
 */
namespace DocumentBurster
{
	public partial class MainWindow
	{
		/// <summary>
		/// Owns the action group and builds the menu bar and toolbar from the XML strings that
		/// Build passes to AddUiFromString.
		/// </summary>
		private global::Gtk.UIManager UIManager;
		/// <summary>
		/// ActionsAction, ViewAction and HelpAction only head the three menus; Build attaches no
		/// Activated handler to them.
		/// </summary>
		private global::Gtk.Action ActionsAction;
		private global::Gtk.Action ViewAction;
		private global::Gtk.Action HelpAction;
		/// <summary>
		/// Actions created with a label are menu items. Those created with a null label and a
		/// tooltip, such as configure16Action or CloseActionToolbar, are toolbar buttons and show
		/// only their icon.
		/// </summary>
		private global::Gtk.Action MergeBurstAndTraceAction;
		private global::Gtk.Action ConfigureAction;
		private global::Gtk.Action QuitActionMenu;
		private global::Gtk.Action MergeBurstAndTraceActionToolbar;
		private global::Gtk.Action configure16Action;
		private global::Gtk.Action CloseActionToolbar;
		private global::Gtk.Action ViewErrorLogActionToolbar;
		private global::Gtk.Action helpAction;
		private global::Gtk.Action helpAction1;
		private global::Gtk.Action AboutAction;
		private global::Gtk.Action ViewGeneratedReportsAction;
		private global::Gtk.Action ViewINFOLogAction;
		private global::Gtk.Action ViewErrorLogActionMenu;
		private global::Gtk.Action ViewQuarantinedActionMenu;
		private global::Gtk.Action viewgenerated16Action;
		private global::Gtk.Action ViewWarnLogActionToolbar;
		private global::Gtk.Action logo16Action;
		private global::Gtk.Action ConfigurationTemplatesAction;
		private global::Gtk.Action templates16Action;
		private global::Gtk.Action logging16Action;
		private global::Gtk.Action ViewAllLogFilesActionToolbar;
		private global::Gtk.Action ViewQuarantinedActionToolbar;
		private global::Gtk.Action ViewWarnLogActionMenu;
		private global::Gtk.Action ViewALLLogFilesAction;
		private global::Gtk.Action convertAction1;
		/// <summary>
		/// Stacks, top to bottom, the menu bar, the toolbar, the job list and the status bar.
		/// </summary>
		private global::Gtk.VBox mainlayout;
		private global::Gtk.MenuBar mainmenu;
		/// <summary>
		/// Holds the whole toolbar widget built from the second XML string, with Quit as its last
		/// item.
		/// </summary>
		private global::Gtk.Toolbar QuitActionToolbar;
		/// <summary>
		/// jobList and jobsStatus are handed to StatusUtils by the MainWindow constructor, which
		/// refreshes them on a timer.
		/// </summary>
		private global::Gtk.NodeView jobList;
		private global::Gtk.Statusbar jobsStatus;

		/// <summary>
		/// Creates the actions, lays out the widgets, shows the window and only then wires the
		/// event handlers. The MainWindow constructor calls it before it builds StatusUtils.
		/// </summary>
		protected virtual void Build ()
		{
			global::Stetic.Gui.Initialize (this);
			this.UIManager = new global::Gtk.UIManager ();
			// The single group named "Default" holds every action. UIManager resolves each
			// action='...' attribute in the XML against the names given here, so renaming an
			// action also means renaming it in the XML strings.
			global::Gtk.ActionGroup actionGroup = new global::Gtk.ActionGroup ("Default");
			// Gtk.Action takes a name, a label, a tooltip and an icon id, in that order. Labels
			// pass through Catalog.GetString so gettext can translate them.
			this.ActionsAction = new global::Gtk.Action ("ActionsAction", global::Mono.Unix.Catalog.GetString ("Actions"), null, null);
			// With HideIfEmpty false, the menu header stays visible even when it has no items.
			this.ActionsAction.HideIfEmpty = false;
			this.ActionsAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("Actions");
			actionGroup.Add (this.ActionsAction, null);
			this.ViewAction = new global::Gtk.Action ("ViewAction", global::Mono.Unix.Catalog.GetString ("View"), null, null);
			this.ViewAction.HideIfEmpty = false;
			this.ViewAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("View");
			actionGroup.Add (this.ViewAction, null);
			this.HelpAction = new global::Gtk.Action ("HelpAction", global::Mono.Unix.Catalog.GetString ("Help"), null, null);
			this.HelpAction.HideIfEmpty = false;
			this.HelpAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("Help");
			actionGroup.Add (this.HelpAction, null);
			// The fourth argument names the icon. Ids such as burst16, configure16 and logo16 are
			// custom, while gtk-close, gtk-help, gtk-convert and gtk-dialog-error are GTK stock
			// ids.
			this.MergeBurstAndTraceAction = new global::Gtk.Action ("MergeBurstAndTraceAction", global::Mono.Unix.Catalog.GetString ("Merge,  Burst and Trace..."), null, "burst16");
			this.MergeBurstAndTraceAction.HideIfEmpty = false;
			// ShortLabel is the shorter text GTK uses where space is tight, such as on tool items.
			this.MergeBurstAndTraceAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("Merge & Burst");
			actionGroup.Add (this.MergeBurstAndTraceAction, null);
			this.ConfigureAction = new global::Gtk.Action ("ConfigureAction", global::Mono.Unix.Catalog.GetString ("Configure"), null, "configure16");
			this.ConfigureAction.HideIfEmpty = false;
			this.ConfigureAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("Config");
			actionGroup.Add (this.ConfigureAction, null);
			this.QuitActionMenu = new global::Gtk.Action ("QuitActionMenu", global::Mono.Unix.Catalog.GetString ("Quit"), null, "gtk-close");
			this.QuitActionMenu.HideIfEmpty = false;
			this.QuitActionMenu.ShortLabel = global::Mono.Unix.Catalog.GetString ("Quit");
			actionGroup.Add (this.QuitActionMenu, null);
			// This is the toolbar twin of MergeBurstAndTraceAction. Its label is null, so "Merge,
			// Burst and Trace..." appears only as a tooltip.
			this.MergeBurstAndTraceActionToolbar = new global::Gtk.Action ("MergeBurstAndTraceActionToolbar", null, global::Mono.Unix.Catalog.GetString ("Merge, Burst and Trace..."), "burst16");
			actionGroup.Add (this.MergeBurstAndTraceActionToolbar, null);
			this.configure16Action = new global::Gtk.Action ("configure16Action", null, global::Mono.Unix.Catalog.GetString ("Configure"), "configure16");
			actionGroup.Add (this.configure16Action, null);
			this.CloseActionToolbar = new global::Gtk.Action ("CloseActionToolbar", null, global::Mono.Unix.Catalog.GetString ("Quit"), "gtk-close");
			actionGroup.Add (this.CloseActionToolbar, null);
			this.ViewErrorLogActionToolbar = new global::Gtk.Action ("ViewErrorLogActionToolbar", null, global::Mono.Unix.Catalog.GetString ("View ERROR Log"), "gtk-dialog-error");
			actionGroup.Add (this.ViewErrorLogActionToolbar, null);
			// Documentation on the Help menu; helpAction1 below is its toolbar twin, and both open
			// the PDF chooser.
			this.helpAction = new global::Gtk.Action ("helpAction", global::Mono.Unix.Catalog.GetString ("Documentation"), null, "gtk-help");
			this.helpAction.HideIfEmpty = false;
			this.helpAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("Documentation");
			actionGroup.Add (this.helpAction, null);
			this.helpAction1 = new global::Gtk.Action ("helpAction1", null, global::Mono.Unix.Catalog.GetString ("Documentation"), "gtk-help");
			actionGroup.Add (this.helpAction1, null);
			this.AboutAction = new global::Gtk.Action ("AboutAction", global::Mono.Unix.Catalog.GetString ("About"), null, "logo16");
			this.AboutAction.HideIfEmpty = false;
			this.AboutAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("About");
			actionGroup.Add (this.AboutAction, null);
			this.ViewGeneratedReportsAction = new global::Gtk.Action ("ViewGeneratedReportsAction", global::Mono.Unix.Catalog.GetString ("View Generated Reports"), null, "viewgenerated16");
			this.ViewGeneratedReportsAction.HideIfEmpty = false;
			this.ViewGeneratedReportsAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("View Generated Reports");
			actionGroup.Add (this.ViewGeneratedReportsAction, null);
			this.ViewINFOLogAction = new global::Gtk.Action ("ViewINFOLogAction", global::Mono.Unix.Catalog.GetString ("View INFO Log"), null, "logging16");
			this.ViewINFOLogAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("View INFO Log");
			actionGroup.Add (this.ViewINFOLogAction, null);
			this.ViewErrorLogActionMenu = new global::Gtk.Action ("ViewErrorLogActionMenu", global::Mono.Unix.Catalog.GetString ("View ERROR Log"), null, "gtk-dialog-error");
			this.ViewErrorLogActionMenu.ShortLabel = global::Mono.Unix.Catalog.GetString ("View ERROR Log");
			actionGroup.Add (this.ViewErrorLogActionMenu, null);
			// The menu entry reads "Quarantined Reports" while the toolbar twin reads "Quarantined
			// Files", but both call the same handler.
			this.ViewQuarantinedActionMenu = new global::Gtk.Action ("ViewQuarantinedActionMenu", global::Mono.Unix.Catalog.GetString ("View Quarantined Reports"), null, "gtk-convert");
			this.ViewQuarantinedActionMenu.HideIfEmpty = false;
			this.ViewQuarantinedActionMenu.ShortLabel = global::Mono.Unix.Catalog.GetString ("View Quarantined Reports");
			actionGroup.Add (this.ViewQuarantinedActionMenu, null);
			this.viewgenerated16Action = new global::Gtk.Action ("viewgenerated16Action", null, global::Mono.Unix.Catalog.GetString ("View Generated Reports"), "viewgenerated16");
			actionGroup.Add (this.viewgenerated16Action, null);
			this.ViewWarnLogActionToolbar = new global::Gtk.Action ("ViewWarnLogActionToolbar", null, global::Mono.Unix.Catalog.GetString ("View WARN Log"), "gtk-dialog-warning");
			actionGroup.Add (this.ViewWarnLogActionToolbar, null);
			this.logo16Action = new global::Gtk.Action ("logo16Action", null, global::Mono.Unix.Catalog.GetString ("About"), "logo16");
			actionGroup.Add (this.logo16Action, null);
			this.ConfigurationTemplatesAction = new global::Gtk.Action ("ConfigurationTemplatesAction", global::Mono.Unix.Catalog.GetString ("Configuration Templates"), null, "templates16");
			this.ConfigurationTemplatesAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("Configuration Templates...");
			actionGroup.Add (this.ConfigurationTemplatesAction, null);
			this.templates16Action = new global::Gtk.Action ("templates16Action", null, global::Mono.Unix.Catalog.GetString ("Configuration Templates"), "templates16");
			actionGroup.Add (this.templates16Action, null);
			this.logging16Action = new global::Gtk.Action ("logging16Action", null, global::Mono.Unix.Catalog.GetString ("View INFO Log"), "logging16");
			actionGroup.Add (this.logging16Action, null);
			this.ViewAllLogFilesActionToolbar = new global::Gtk.Action ("ViewAllLogFilesActionToolbar", null, global::Mono.Unix.Catalog.GetString ("View ALL Log Files"), "steps16");
			actionGroup.Add (this.ViewAllLogFilesActionToolbar, null);
			this.ViewQuarantinedActionToolbar = new global::Gtk.Action ("ViewQuarantinedActionToolbar", null, global::Mono.Unix.Catalog.GetString ("View Quarantined Files"), "gtk-convert");
			actionGroup.Add (this.ViewQuarantinedActionToolbar, null);
			this.ViewWarnLogActionMenu = new global::Gtk.Action ("ViewWarnLogActionMenu", global::Mono.Unix.Catalog.GetString ("View WARN Log"), null, "gtk-dialog-warning");
			this.ViewWarnLogActionMenu.ShortLabel = global::Mono.Unix.Catalog.GetString ("View WARN Log");
			actionGroup.Add (this.ViewWarnLogActionMenu, null);
			this.ViewALLLogFilesAction = new global::Gtk.Action ("ViewALLLogFilesAction", global::Mono.Unix.Catalog.GetString ("View ALL Log Files"), null, "steps16");
			this.ViewALLLogFilesAction.ShortLabel = global::Mono.Unix.Catalog.GetString ("View ALL Log Files");
			actionGroup.Add (this.ViewALLLogFilesAction, null);
			this.convertAction1 = new global::Gtk.Action ("convertAction1", global::Mono.Unix.Catalog.GetString ("View _Quarantined Files"), null, "gtk-convert");
			this.convertAction1.ShortLabel = global::Mono.Unix.Catalog.GetString ("View Quarantined Files");
			actionGroup.Add (this.convertAction1, null);
			// Inserting at position 0 puts this group first in the UIManager's lookup order.
			this.UIManager.InsertActionGroup (actionGroup, 0);
			// Attaches the UIManager's accelerator group to the window. Every action is added with
			// a null accelerator, so none has a keyboard shortcut of its own.
			this.AddAccelGroup (this.UIManager.AccelGroup);
			this.Name = "DocumentBurster.MainWindow";
			this.Title = global::Mono.Unix.Catalog.GetString ("DocumentBurster");
			this.WindowPosition = global::Gtk.WindowPosition.Center;

			this.mainlayout = new global::Gtk.VBox ();
			this.mainlayout.Name = "mainlayout";
			this.mainlayout.Spacing = 6;

			// The Actions menu holds Merge and Burst, Configure and Templates, then Quit after a
			// separator. The View menu holds generated reports, the INFO, ERROR, WARN and ALL log
			// entries, then quarantined reports, each group split by separators. The Help menu
			// holds Documentation and About.
			this.UIManager.AddUiFromString ("<ui><menubar name='mainmenu'><menu name='ActionsAction' action='ActionsAction'><menuitem name='MergeBurstAndTraceAction' action='MergeBurstAndTraceAction'/><menuitem name='ConfigureAction' action='ConfigureAction'/><menuitem name='ConfigurationTemplatesAction' action='ConfigurationTemplatesAction'/><separator/><menuitem name='QuitActionMenu' action='QuitActionMenu'/></menu><menu name='ViewAction' action='ViewAction'><menuitem name='ViewGeneratedReportsAction' action='ViewGeneratedReportsAction'/><separator/><menuitem name='ViewINFOLogAction' action='ViewINFOLogAction'/><menuitem name='ViewErrorLogActionMenu' action='ViewErrorLogActionMenu'/><menuitem name='ViewWarnLogActionMenu' action='ViewWarnLogActionMenu'/><menuitem name='ViewALLLogFilesAction' action='ViewALLLogFilesAction'/><separator/><menuitem name='ViewQuarantinedActionMenu' action='ViewQuarantinedActionMenu'/></menu><menu name='HelpAction' action='HelpAction'><menuitem name='helpAction' action='helpAction'/><menuitem name='AboutAction' action='AboutAction'/></menu></menubar></ui>");
			// GetWidget finds the node by the menubar name given in the XML; the cast expects that
			// node to be a MenuBar.
			this.mainmenu = ((global::Gtk.MenuBar)(this.UIManager.GetWidget ("/mainmenu")));
			this.mainmenu.Name = "mainmenu";
			this.mainlayout.Add (this.mainmenu);
			// Indexing the box with a child returns its packing record. Position 0 puts the menu
			// first, and Expand and Fill false keep it at its natural height when the window
			// grows.
			global::Gtk.Box.BoxChild menuChild = ((global::Gtk.Box.BoxChild)(this.mainlayout [this.mainmenu]));
			menuChild.Position = 0;
			menuChild.Expand = false;
			menuChild.Fill = false;

			// Tool items run burst, configure and templates, then generated reports, then the four
			// log viewers, then quarantine, then documentation and about, and finally quit.
			// Separators sit between these groups, mirroring the menus.
			this.UIManager.AddUiFromString ("<ui><toolbar name='QuitActionToolbar'><toolitem name='MergeBurstAndTraceActionToolbar' action='MergeBurstAndTraceActionToolbar'/><toolitem name='configure16Action' action='configure16Action'/><toolitem name='templates16Action' action='templates16Action'/><separator/><toolitem name='viewgenerated16Action' action='viewgenerated16Action'/><separator/><toolitem name='logging16Action' action='logging16Action'/><toolitem name='ViewErrorLogActionToolbar' action='ViewErrorLogActionToolbar'/><toolitem name='ViewWarnLogActionToolbar' action='ViewWarnLogActionToolbar'/><toolitem name='ViewAllLogFilesActionToolbar' action='ViewAllLogFilesActionToolbar'/><separator/><toolitem name='ViewQuarantinedActionToolbar' action='ViewQuarantinedActionToolbar'/><separator/><toolitem name='helpAction1' action='helpAction1'/><toolitem name='logo16Action' action='logo16Action'/><separator/><toolitem name='CloseActionToolbar' action='CloseActionToolbar'/></toolbar></ui>");
			this.QuitActionToolbar = ((global::Gtk.Toolbar)(this.UIManager.GetWidget ("/QuitActionToolbar")));
			this.QuitActionToolbar.Name = "QuitActionToolbar";
			// With no overflow arrow, the toolbar asks for enough width to show every button, so
			// the window cannot be narrowed below that width.
			this.QuitActionToolbar.ShowArrow = false;
			// Small icons only, so the toolbar actions' text is seen only as tooltips.
			this.QuitActionToolbar.ToolbarStyle = global::Gtk.ToolbarStyle.Icons;
			this.QuitActionToolbar.IconSize = global::Gtk.IconSize.SmallToolbar;
			this.mainlayout.Add (this.QuitActionToolbar);
			global::Gtk.Box.BoxChild toolbarChild = ((global::Gtk.Box.BoxChild)(this.mainlayout [this.QuitActionToolbar]));
			toolbarChild.Position = 1;
			toolbarChild.Expand = false;
			toolbarChild.Fill = false;

			this.jobList = new global::Gtk.NodeView ();
			this.jobList.CanFocus = true;
			this.jobList.Name = "jobList";
			this.mainlayout.Add (this.jobList);
			global::Gtk.Box.BoxChild jobListChild = ((global::Gtk.Box.BoxChild)(this.mainlayout [this.jobList]));
			// Only Position is set, so the job list keeps the Expand and Fill that Add gives by
			// default. It therefore takes the extra height when the window is resized.
			jobListChild.Position = 2;

			this.jobsStatus = new global::Gtk.Statusbar ();
			this.jobsStatus.Name = "jobsStatus";
			this.jobsStatus.Spacing = 6;
			this.mainlayout.Add (this.jobsStatus);
			global::Gtk.Box.BoxChild statusChild = ((global::Gtk.Box.BoxChild)(this.mainlayout [this.jobsStatus]));
			// The status bar comes last and, like the menu and toolbar, keeps its natural height.
			statusChild.Position = 3;
			statusChild.Expand = false;
			statusChild.Fill = false;
			this.Add (this.mainlayout);
			// ShowAll makes the box and all its children visible, and Show then maps the window
			// itself.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			// The starting size is 824 by 249 pixels; the user can still resize the window.
			this.DefaultWidth = 824;
			this.DefaultHeight = 249;
			this.Show ();
			// The window's close button goes to OnDeleteEvent, which runs the same quit path as
			// the Quit items.
			this.DeleteEvent += new global::Gtk.DeleteEventHandler (this.OnDeleteEvent);
			// Each menu action and its toolbar twin point to one MainWindow method. For example,
			// ConfigureAction and configure16Action both call OnConfigureActionMenuActivated, so a
			// command's behaviour is changed in one place.
			this.MergeBurstAndTraceAction.Activated += new global::System.EventHandler (this.OnMergeBurstAndTraceActionMenuActivated);
			this.ConfigureAction.Activated += new global::System.EventHandler (this.OnConfigureActionMenuActivated);
			this.QuitActionMenu.Activated += new global::System.EventHandler (this.OnQuitActionMenuActivated);
			this.MergeBurstAndTraceActionToolbar.Activated += new global::System.EventHandler (this.OnMergeBurstAndTraceActionMenuActivated);
			this.configure16Action.Activated += new global::System.EventHandler (this.OnConfigureActionMenuActivated);
			this.CloseActionToolbar.Activated += new global::System.EventHandler (this.OnQuitActionMenuActivated);
			this.ViewErrorLogActionToolbar.Activated += new global::System.EventHandler (this.OnViewErrorLogActionMenuActivated);
			this.helpAction.Activated += new global::System.EventHandler (this.OnDocumentationActionMenuActivated);
			this.helpAction1.Activated += new global::System.EventHandler (this.OnDocumentationActionMenuActivated);
			this.AboutAction.Activated += new global::System.EventHandler (this.OnAboutActionMenuActivated);
			this.ViewGeneratedReportsAction.Activated += new global::System.EventHandler (this.OnViewGeneratedReportsActionMenuActivated);
			// The INFO log menu item and logging16Action both open logs/info.log through
			// OnViewInfoLogActionMenuActivated.
			this.ViewINFOLogAction.Activated += new global::System.EventHandler (this.OnViewInfoLogActionMenuActivated);
			this.ViewErrorLogActionMenu.Activated += new global::System.EventHandler (this.OnViewErrorLogActionMenuActivated);
			this.ViewQuarantinedActionMenu.Activated += new global::System.EventHandler (this.OnQuarantinedReportsActionMenuActivated);
			this.viewgenerated16Action.Activated += new global::System.EventHandler (this.OnViewGeneratedReportsActionMenuActivated);
			this.ViewWarnLogActionToolbar.Activated += new global::System.EventHandler (this.OnViewWarnLogActionMenuActivated);
			this.logo16Action.Activated += new global::System.EventHandler (this.OnAboutActionMenuActivated);
			this.ConfigurationTemplatesAction.Activated += new global::System.EventHandler (this.OnConfigurationTemplatesActionMenuActivated);
			this.templates16Action.Activated += new global::System.EventHandler (this.OnConfigurationTemplatesActionMenuActivated);
			this.logging16Action.Activated += new global::System.EventHandler (this.OnViewInfoLogActionMenuActivated);
			this.ViewAllLogFilesActionToolbar.Activated += new global::System.EventHandler (this.OnViewAllLogFilesActionMenuActivated);
			this.ViewQuarantinedActionToolbar.Activated += new global::System.EventHandler (this.OnQuarantinedReportsActionMenuActivated);
			this.ViewWarnLogActionMenu.Activated += new global::System.EventHandler (this.OnViewWarnLogActionMenuActivated);
			// The three menu headers get no handler; activating one only opens its submenu.
			this.ViewALLLogFilesAction.Activated += new global::System.EventHandler (this.OnViewAllLogFilesActionMenuActivated);
		}
	}
}
