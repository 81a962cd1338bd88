/*
 * A modal picker lists variable names and inserts the chosen one into a caller's text widget. The
 * constructor fills a two-column list whose built-in entries depend on the screen value, then
 * appends the user-defined $varN$ names. OK, or activating a row, inserts the selected name at the
 * cursor of the given Entry. When no Entry was given, it inserts into the TextView set by
 * SetTextView, then destroys the dialog. Cancel destroys the dialog without inserting anything.
 */
using System;
using Gtk;

namespace DocumentBurster
{
	public class Variables : Dialog
	{
		/// <summary>
		/// Decides which built-ins are listed: BeforeBurst gets 9, Burst 11 and Distribute 13,
		/// since each later screen adds two.
		/// </summary>
		public enum VariablesScreen {
			VariablesBeforeBurst = 1,
			VariablesBurst = 2,
			VariablesDistribute = 3
		};
		
		/// <summary>
		/// Insert target; when it is null, txtView is used instead.
		/// </summary>
		private Entry txtEntry;
		/// <summary>
		/// Read only when txtEntry is null, so SetTextView must be called before OK in that case.
		/// </summary>
		private TextView txtView;
		
		private ScrolledWindow GtkScrolledWindow;
		private NodeView variables;
		private Button buttonCancel;
		private Button buttonOk;
		
		public Variables (VariablesScreen screen, Entry txtEntry, int numberOfUserVariables) 
		{
			// Build creates the variables view that the following lines fill.
			this.Build ();
			this.txtEntry = txtEntry;
			
			variables.AppendColumn ("Name", new CellRendererText (), "text", 0);
			variables.AppendColumn ("Type", new CellRendererText (), "text", 1);
			
			ListStore listModel = new ListStore (typeof (string), typeof (string));
			listModel.AppendValues ("$input_document_name$", "built-in");
			listModel.AppendValues ("$input_document_extension$", "built-in");
			// Burst token and index are listed for every screen except BeforeBurst.
			if (screen != VariablesScreen.VariablesBeforeBurst) {
				listModel.AppendValues ("$burst_token$", "built-in");
				listModel.AppendValues ("$burst_index$", "built-in");
			}
			// Output folder and extracted file path are offered only on the Distribute screen.
			if (screen == VariablesScreen.VariablesDistribute) {
				listModel.AppendValues ("$output_folder$", "built-in");
				listModel.AppendValues ("$extracted_file_path$", "built-in");
			}
			listModel.AppendValues ("$now; format=\"yyyy.MM.dd_HH.mm.ss\"$", "built-in");
			listModel.AppendValues ("$now_default_date$", "built-in");
			listModel.AppendValues ("$now_short_date$", "built-in");
			listModel.AppendValues ("$now_medium_date$", "built-in");
			listModel.AppendValues ("$now_long_date$", "built-in");
			listModel.AppendValues ("$now_full_date$", "built-in");
			listModel.AppendValues ("$now_quarter$", "built-in");
			
			// User variables are numbered from 0, so a count of 3 adds $var0$, $var1$ and $var2$;
			// a count of zero or less adds none.
			for (int i=0; i<numberOfUserVariables; i++) {
				string variable = "$var" + i + "$";
				listModel.AppendValues (variable, "user-defined");
			}
			
			variables.Model = listModel;			
		}		
		
		protected virtual void OnButtonCancelPressed (object sender, System.EventArgs e)
		{
			this.Destroy ();
		}

		/// <summary>
		/// With no selected row nothing is inserted, but the dialog still closes.
		/// </summary>
		protected virtual void OnButtonOkPressed (object sender, System.EventArgs e)
		{
			TreeSelection selection = variables.Selection;
			
			TreeModel model;
			TreeIter iter;
			if (selection.GetSelected (out model, out iter)) {
				string variable = model.GetValue (iter, 0).ToString ();
				if (txtEntry != null) {
					// The name goes in at the entry's current cursor position rather than
					// replacing its text.
					int pos = txtEntry.Position;
					txtEntry.InsertText (variable, ref pos);
				}
				else {
					txtView.Buffer.InsertAtCursor (variable);
				}
			}
			
			this.Destroy ();
		}

		/// <summary>
		/// Double-click or Enter on a row takes the same path as OK, so it inserts the name and
		/// closes the dialog.
		/// </summary>
		protected virtual void OnVariablesRowActivated (object o, Gtk.RowActivatedArgs args)
		{
			OnButtonOkPressed (o, args);
		}
		
		public void SetTextView (TextView txtView)
		{
			this.txtView = txtView;
		}
		
		/// <summary>
		/// Builds the widgets and shows the dialog, and only then connects the handlers.
		/// </summary>
		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.Variables";
			this.Title = Mono.Unix.Catalog.GetString ("Variables");
			this.Icon = Stetic.IconLoader.LoadIcon (this, "gtk-zoom-100", IconSize.SmallToolbar);
			this.WindowPosition = WindowPosition.Center;
			this.Modal = true;
			
			Gtk.VBox dialogBox = this.VBox;
			dialogBox.Name = "variables_VBox";
			dialogBox.BorderWidth = 2;
			
			GtkScrolledWindow = new ScrolledWindow ();
			GtkScrolledWindow.Name = "GtkScrolledWindow";
			GtkScrolledWindow.ShadowType = ShadowType.In;
			
			variables = new NodeView ();
			variables.WidthRequest = 400;
			variables.HeightRequest = 500;
			variables.CanFocus = true;
			variables.Name = "variables";
			GtkScrolledWindow.Add (variables);
			
			dialogBox.Add (GtkScrolledWindow);
			Gtk.Box.BoxChild scrolledChild = (Gtk.Box.BoxChild) dialogBox [GtkScrolledWindow];
			scrolledChild.Position = 0;
			
			Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "variables_ActionArea";
			actionArea.Spacing = 10;
			actionArea.BorderWidth = 5;
			actionArea.LayoutStyle = ButtonBoxStyle.End;
			
			buttonCancel = new Button ();
			buttonCancel.CanDefault = true;
			buttonCancel.CanFocus = true;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseUnderline = true;
			Alignment cancelAlignment = new Alignment (0.5f, 0.5f, 0f, 0f);
			HBox cancelBox = new HBox ();
			cancelBox.Spacing = 2;
			Gtk.Image cancelImage = new Gtk.Image ();
			cancelImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-close", IconSize.SmallToolbar);
			cancelBox.Add (cancelImage);
			Label cancelLabel = new Label ();
			cancelLabel.LabelProp = Mono.Unix.Catalog.GetString ("_Cancel");
			cancelLabel.UseUnderline = true;
			cancelBox.Add (cancelLabel);
			cancelAlignment.Add (cancelBox);
			buttonCancel.Add (cancelAlignment);
			// Here Cancel answers with Cancel and OK with Ok, both also being handled on Pressed.
			this.AddActionWidget (buttonCancel, ResponseType.Cancel);
			Gtk.ButtonBox.ButtonBoxChild cancelChild = (Gtk.ButtonBox.ButtonBoxChild) actionArea [buttonCancel];
			cancelChild.Expand = false;
			cancelChild.Fill = false;
			
			buttonOk = new Button ();
			buttonOk.CanDefault = true;
			buttonOk.CanFocus = true;
			buttonOk.Name = "buttonOk";
			buttonOk.UseUnderline = true;
			Alignment okAlignment = new Alignment (0.5f, 0.5f, 0f, 0f);
			HBox okBox = new HBox ();
			okBox.Spacing = 2;
			Gtk.Image okImage = new Gtk.Image ();
			okImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-ok", IconSize.SmallToolbar);
			okBox.Add (okImage);
			Label okLabel = new Label ();
			okLabel.LabelProp = Mono.Unix.Catalog.GetString ("_OK");
			okLabel.UseUnderline = true;
			okBox.Add (okLabel);
			okAlignment.Add (okBox);
			buttonOk.Add (okAlignment);
			this.AddActionWidget (buttonOk, ResponseType.Ok);
			Gtk.ButtonBox.ButtonBoxChild okChild = (Gtk.ButtonBox.ButtonBoxChild) actionArea [buttonOk];
			okChild.Position = 1;
			okChild.Expand = false;
			okChild.Fill = false;
			
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 441;
			this.DefaultHeight = 565;
			this.Show ();
			
			variables.RowActivated += new RowActivatedHandler (OnVariablesRowActivated);
			buttonCancel.Pressed += new EventHandler (OnButtonCancelPressed);
			buttonOk.Pressed += new EventHandler (OnButtonOkPressed);
		}
	}
}
