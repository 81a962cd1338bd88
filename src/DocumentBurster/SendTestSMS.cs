/*
 * Asks for the sender and recipient numbers of a test SMS in a modal dialog built in code. Build
 * lays out a two-row table of captioned entries above Cancel and OK, then hooks OnButtonOkPressed
 * to OK's Pressed signal. That handler copies both entries into the private fields behind the
 * read-only properties only when neither entry is empty. Otherwise it warns and focuses the empty
 * entry, and the properties keep their earlier values.
 */
using System;
using Gtk;

namespace DocumentBurster
{
	/// <summary>
	/// A modal dialog asking for the two telephone numbers of a test SMS. The results are read
	/// from FromTelephoneNumber and ToTelephoneNumber.
	/// </summary>
	public class SendTestSMS : Dialog
	{
		private Table numbersLayout;
		private Entry txtFromTelephoneNumber;
		private Entry txtToTelephoneNumber;
		private Button buttonOk;

		private string fromTelephoneNumber;
		private string toTelephoneNumber;

		public SendTestSMS ()
		{
			Build ();
		}

		/// <summary>
		/// Both stay null until OK is pressed with both numbers given.
		/// </summary>
		public string FromTelephoneNumber {
			get { return fromTelephoneNumber; }
		}

		public string ToTelephoneNumber {
			get { return toTelephoneNumber; }
		}

		/// <summary>
		/// Pressed fires as the button goes down, before the click that makes the dialog respond
		/// Ok, so the numbers are stored before a caller reacts to that response. Only empty text
		/// is refused: a run of spaces passes.
		/// </summary>
		protected void OnButtonOkPressed (object sender, EventArgs e)
		{
			if (txtFromTelephoneNumber.Text.Length == 0) {
				Utils.ShowMessage (this, MessageType.Warning, ButtonsType.Ok, "Enter from telephone number!");
				txtFromTelephoneNumber.GrabFocus ();
			} else if (txtToTelephoneNumber.Text.Length == 0) {
				Utils.ShowMessage (this, MessageType.Warning, ButtonsType.Ok, "Enter to telephone number!");
				txtToTelephoneNumber.GrabFocus ();
			} else {
				fromTelephoneNumber = txtFromTelephoneNumber.Text;
				toTelephoneNumber = txtToTelephoneNumber.Text;
			}
		}

		/// <summary>
		/// Puts the caption in column 0 and a new entry in column 1 of the given row. Only the
		/// entry expands, so any extra width goes to it. The entry's name is the one ConfigureTests
		/// uses to find it in this dialog.
		/// </summary>
		private Entry AddRow (string caption, string name, uint row)
		{
			Label label = new Label (Mono.Unix.Catalog.GetString (caption));
			label.Xalign = 0f;
			numbersLayout.Attach (label, 0, 1, row, row + 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			Entry entry = new Entry ();
			entry.CanFocus = true;
			entry.Name = name;
			numbersLayout.Attach (entry, 1, 2, row, row + 1, AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			return entry;
		}

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.SendTestSMS";
			this.Title = Mono.Unix.Catalog.GetString ("Send Test SMS");
			this.Icon = Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.22x22.sms22.png");
			this.WindowPosition = WindowPosition.Center;
			this.Modal = true;

			Gtk.VBox dialogBox = this.VBox;
			dialogBox.Name = "sendTestSMS_VBox";
			dialogBox.BorderWidth = 2;

			numbersLayout = new Table (2, 2, false);
			numbersLayout.Name = "numbersLayout";
			numbersLayout.RowSpacing = 6;
			numbersLayout.ColumnSpacing = 6;
			txtFromTelephoneNumber = AddRow ("From Telephone Number", "txtFromTelephoneNumber", 0);
			txtToTelephoneNumber = AddRow ("To Telephone Number", "txtToTelephoneNumber", 1);
			dialogBox.PackStart (numbersLayout, false, false, 0);

			Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "sendTestSMS_ActionArea";
			actionArea.Spacing = 10;
			actionArea.BorderWidth = 5;
			actionArea.LayoutStyle = ButtonBoxStyle.End;
			this.AddButton (Stock.Cancel, ResponseType.Cancel);
			buttonOk = (Button) this.AddButton (Stock.Ok, ResponseType.Ok);

			// The children are shown before the dialog itself, so the table and buttons appear
			// together with it.
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 420;
			this.DefaultHeight = 110;
			this.Show ();

			buttonOk.Pressed += new EventHandler (OnButtonOkPressed);
		}
	}
}
