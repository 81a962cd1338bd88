/*
 * A modal dialog edits one attachment path. The constructor builds the widgets and seeds the
 * entry. The Select button replaces the entry text with a chosen file, and the Variables button
 * opens a Variables dialog that inserts a variable name at the entry's cursor. Pressing OK copies
 * a non-empty entry into the field that AttachmentPath returns; an empty entry instead gets a
 * warning and regains focus. The caller reads AttachmentPath after the dialog responds, using the
 * response codes registered for the two action buttons in Build.
 */
using System;
using Gtk;

namespace DocumentBurster
{
	public class AddEditAttachments : Dialog
	{
		private Table attachmentPathLayout;
		private Button btnAttachmentPath;
		private Button btnAttachmentPathVariables;
		private Label lblAttachmentPath;
		private Entry txtAttachmentPath;
		private Button buttonCancel;
		private Button buttonOk;
		
		/// <summary>
		/// Set only when OK is pressed with non-empty text. It stays null until then, even though
		/// the constructor fills the entry.
		/// </summary>
		private string attachmentPath;
		/// <summary>
		/// Passed on to each Variables dialog so that it lists this many user-defined variables.
		/// </summary>
		private int numberOfUserVariables;
		
		public AddEditAttachments (string attachmentPath, int numberOfUserVariables)
		{
			// Build must run first because it creates txtAttachmentPath, which the next line
			// writes to.
			Build();
			// The incoming path seeds only the visible entry; the field behind AttachmentPath is
			// left unset here.
			txtAttachmentPath.Text = attachmentPath;
			this.numberOfUserVariables = numberOfUserVariables;
		}
		
		/// <summary>
		/// Null unless OK was pressed with a non-empty entry. For example, opening with "a.pdf" and
		/// then pressing Cancel leaves it null.
		/// </summary>
		public string AttachmentPath {
			get { return attachmentPath; }
		}
		
		/// <summary>
		/// Runs on the Pressed signal, separately from the Ok response that the same button emits
		/// as an action widget.
		/// </summary>
		protected void OnButtonOkPressed (object sender, EventArgs e)
		{
			// An empty entry is rejected with a warning and focus returns to the entry; the field
			// keeps whatever value it had before.
			if (txtAttachmentPath.Text.Length == 0) {
				Utils.ShowMessage (this, MessageType.Warning, ButtonsType.Ok, "Enter attachment path!");
				txtAttachmentPath.GrabFocus();
			}
			else
				attachmentPath = txtAttachmentPath.Text;
		}		
		
		protected void OnBtnAttachmentPathPressed (object sender, EventArgs e)
		{
			// Replaces the whole entry text with the chooser's result rather than inserting at the
			// cursor. The "*.*" filter admits every file name.
			txtAttachmentPath.Text = Utils.ChooseFile (null, new string[] {"*.*"}, "Select an attachment", false);
		}
		
		protected void OnBtnAttachmentPathVariablesPressed (object sender, EventArgs e)
		{
			// The Distribute screen lists the largest set of built-in variables, and the chosen
			// name is inserted into this same entry at its cursor.
			Variables variables = new Variables (Variables.VariablesScreen.VariablesDistribute, txtAttachmentPath, numberOfUserVariables);
			variables.Show ();
		}
		
		/// <summary>
		/// Builds the widget tree and shows the dialog, and only then connects the button handlers.
		/// </summary>
		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.AddEditAttachments";
			this.Title = Mono.Unix.Catalog.GetString ("Attachment");
			this.Icon = Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.22x22.attachments22.png");
			this.WindowPosition = WindowPosition.Center;
			this.Modal = true;
			
			Gtk.VBox dialogBox = this.VBox;
			dialogBox.Name = "attachmentPath_VBox";
			dialogBox.BorderWidth = 2;
			
			// One row and four columns: the Path label in column 0, the entry in 1, Select in 2
			// and Variables in 3.
			attachmentPathLayout = new Table (1, 4, false);
			attachmentPathLayout.Name = "attachmentPathLayout";
			attachmentPathLayout.RowSpacing = 6;
			attachmentPathLayout.ColumnSpacing = 6;
			
			btnAttachmentPath = new Button ();
			btnAttachmentPath.CanFocus = true;
			btnAttachmentPath.Name = "btnAttachmentPath";
			btnAttachmentPath.UseUnderline = true;
			Alignment selectAlignment = new Alignment (0.5f, 0.5f, 0f, 0f);
			HBox selectBox = new HBox ();
			selectBox.Spacing = 2;
			Gtk.Image selectImage = new Gtk.Image ();
			selectImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-directory", IconSize.SmallToolbar);
			selectBox.Add (selectImage);
			Label selectLabel = new Label ();
			selectLabel.LabelProp = Mono.Unix.Catalog.GetString ("Select");
			selectLabel.UseUnderline = true;
			selectBox.Add (selectLabel);
			selectAlignment.Add (selectBox);
			btnAttachmentPath.Add (selectAlignment);
			attachmentPathLayout.Add (btnAttachmentPath);
			Table.TableChild selectChild = (Table.TableChild) attachmentPathLayout [btnAttachmentPath];
			selectChild.LeftAttach = 2;
			selectChild.RightAttach = 3;
			selectChild.XOptions = AttachOptions.Fill;
			selectChild.YOptions = AttachOptions.Fill;
			
			btnAttachmentPathVariables = new Button ();
			btnAttachmentPathVariables.CanFocus = true;
			btnAttachmentPathVariables.Name = "btnAttachmentPathVariables";
			btnAttachmentPathVariables.UseUnderline = true;
			Alignment variablesAlignment = new Alignment (0.5f, 0.5f, 0f, 0f);
			HBox variablesBox = new HBox ();
			variablesBox.Spacing = 2;
			Gtk.Image variablesImage = new Gtk.Image ();
			variablesImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-zoom-100", IconSize.SmallToolbar);
			variablesBox.Add (variablesImage);
			Label variablesLabel = new Label ();
			variablesLabel.LabelProp = Mono.Unix.Catalog.GetString ("Variables");
			variablesLabel.UseUnderline = true;
			variablesBox.Add (variablesLabel);
			variablesAlignment.Add (variablesBox);
			btnAttachmentPathVariables.Add (variablesAlignment);
			attachmentPathLayout.Add (btnAttachmentPathVariables);
			Table.TableChild variablesChild = (Table.TableChild) attachmentPathLayout [btnAttachmentPathVariables];
			variablesChild.LeftAttach = 3;
			variablesChild.RightAttach = 4;
			variablesChild.XOptions = AttachOptions.Fill;
			variablesChild.YOptions = AttachOptions.Fill;
			
			lblAttachmentPath = new Label ();
			lblAttachmentPath.Name = "lblAttachmentPath";
			lblAttachmentPath.Xalign = 0f;
			lblAttachmentPath.LabelProp = Mono.Unix.Catalog.GetString ("Path");
			attachmentPathLayout.Add (lblAttachmentPath);
			// No attach values are set, so the label takes the default first cell, spanning column
			// 0 to 1.
			Table.TableChild labelChild = (Table.TableChild) attachmentPathLayout [lblAttachmentPath];
			labelChild.XOptions = AttachOptions.Fill;
			labelChild.YOptions = AttachOptions.Fill;
			
			txtAttachmentPath = new Entry ();
			txtAttachmentPath.CanFocus = true;
			txtAttachmentPath.Name = "txtAttachmentPath";
			txtAttachmentPath.IsEditable = true;
			txtAttachmentPath.InvisibleChar = '●';
			attachmentPathLayout.Add (txtAttachmentPath);
			Table.TableChild entryChild = (Table.TableChild) attachmentPathLayout [txtAttachmentPath];
			entryChild.LeftAttach = 1;
			entryChild.RightAttach = 2;
			// XOptions is left at its default, so the entry is the column that grows when the
			// dialog widens.
			entryChild.YOptions = AttachOptions.Fill;
			
			dialogBox.Add (attachmentPathLayout);
			Gtk.Box.BoxChild layoutChild = (Gtk.Box.BoxChild) dialogBox [attachmentPathLayout];
			layoutChild.Position = 0;
			// The table keeps its natural height instead of taking extra vertical space in the
			// dialog.
			layoutChild.Expand = false;
			layoutChild.Fill = false;
			
			Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "attachmentPath_ActionArea";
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
			// Cancel answers with Close rather than Cancel, so callers checking the response must
			// look for Close.
			this.AddActionWidget (buttonCancel, ResponseType.Close);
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
			// OK answers with Ok, and a Position of 1 places it after Cancel at the end of the
			// action area.
			this.AddActionWidget (buttonOk, ResponseType.Ok);
			Gtk.ButtonBox.ButtonBoxChild okChild = (Gtk.ButtonBox.ButtonBoxChild) actionArea [buttonOk];
			okChild.Position = 1;
			okChild.Expand = false;
			okChild.Fill = false;
			
			// ShowAll makes every child visible before the dialog itself is shown.
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 682;
			this.DefaultHeight = 108;
			this.Show ();
			
			// The handlers are attached to Pressed, so they run alongside the dialog's own
			// response handling.
			btnAttachmentPathVariables.Pressed += new EventHandler (OnBtnAttachmentPathVariablesPressed);
			btnAttachmentPath.Pressed += new EventHandler (OnBtnAttachmentPathPressed);
			buttonOk.Pressed += new EventHandler (OnButtonOkPressed);
		}
	}
}
