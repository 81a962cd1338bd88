using System;
using Gtk;

namespace DocumentBurster
{
	/// <summary>
	/// A larger editor for the email message: the HTML page, shown only for HTML email, and the
	/// plain text page. The texts and the page shown are read back after OK.
	/// </summary>
	public class ZoomMessage : Dialog
	{
		private Notebook messageTab;
		private TextView txtHTMLMessage;
		private TextView txtMessage;
		private Button btnMessageVariables;
		private Button buttonOk;

		private string htmlMessage;
		private string textMessage;
		private int numberOfUserVariables;

		/// <summary>
		/// The page shown when OK was pressed: 0 is HTML, 1 is plain text, as on the Actions
		/// dialog's message tab.
		/// </summary>
		public int currentPage;

		public ZoomMessage (bool html, string htmlMessage, string textMessage, int currentPage, int numberOfUserVariables)
		{
			Build ();
			txtHTMLMessage.Buffer.Text = htmlMessage;
			txtMessage.Buffer.Text = textMessage;
			this.numberOfUserVariables = numberOfUserVariables;
			// A hidden page can't be selected, so without HTML the plain text page stays shown.
			if (!html)
				messageTab.GetNthPage (0).Hide ();
			messageTab.CurrentPage = currentPage;
			this.currentPage = messageTab.CurrentPage;
		}

		/// <summary>
		/// Null until OK is pressed.
		/// </summary>
		public string HtmlMessage {
			get { return htmlMessage; }
		}

		public string TextMessage {
			get { return textMessage; }
		}

		protected void OnButtonOkPressed (object sender, EventArgs e)
		{
			htmlMessage = txtHTMLMessage.Buffer.Text;
			textMessage = txtMessage.Buffer.Text;
			currentPage = messageTab.CurrentPage;
		}

		protected void OnBtnMessageVariablesPressed (object sender, EventArgs e)
		{
			Variables variables = new Variables (Variables.VariablesScreen.VariablesDistribute, null, numberOfUserVariables);
			if (messageTab.CurrentPage == 1)
				variables.SetTextView (txtMessage);
			else
				variables.SetTextView (txtHTMLMessage);
			variables.Show ();
		}

		private static void CreatePage (Notebook tab, TextView view, string name, string title)
		{
			view.CanFocus = true;
			view.Name = name;
			view.WrapMode = WrapMode.Word;
			ScrolledWindow scrolled = new ScrolledWindow ();
			scrolled.ShadowType = ShadowType.In;
			scrolled.Add (view);
			tab.AppendPage (scrolled, new Label (Mono.Unix.Catalog.GetString (title)));
		}

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.ZoomMessage";
			this.Title = Mono.Unix.Catalog.GetString ("Message");
			this.Icon = Stetic.IconLoader.LoadIcon (this, "gtk-zoom-in", IconSize.Menu);
			this.WindowPosition = WindowPosition.Center;
			this.Modal = true;

			Gtk.VBox dialogBox = this.VBox;
			dialogBox.Name = "zoomMessage_VBox";
			dialogBox.BorderWidth = 2;

			// The notebook on the left, the Variables button on its right.
			HBox messageLayout = new HBox ();
			messageLayout.Spacing = 6;
			messageTab = new Notebook ();
			messageTab.CanFocus = true;
			messageTab.Name = "messageTab";
			CreatePage (messageTab, txtHTMLMessage = new TextView (), "txtHTMLMessage", "HTML");
			CreatePage (messageTab, txtMessage = new TextView (), "txtMessage", "Text");
			messageLayout.PackStart (messageTab, true, true, 0);

			btnMessageVariables = new Button ();
			btnMessageVariables.CanFocus = true;
			btnMessageVariables.Name = "btnMessageVariables";
			btnMessageVariables.Label = Mono.Unix.Catalog.GetString ("Variables");
			btnMessageVariables.Image = new Gtk.Image (Stetic.IconLoader.LoadIcon (this, "gtk-zoom-100", IconSize.Menu));
			VBox buttonsLayout = new VBox ();
			buttonsLayout.PackStart (btnMessageVariables, false, false, 0);
			messageLayout.PackStart (buttonsLayout, false, false, 0);
			dialogBox.PackStart (messageLayout, true, true, 0);

			Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "zoomMessage_ActionArea";
			actionArea.Spacing = 10;
			actionArea.BorderWidth = 5;
			actionArea.LayoutStyle = ButtonBoxStyle.End;
			this.AddButton (Stock.Cancel, ResponseType.Cancel);
			buttonOk = (Button) this.AddButton (Stock.Ok, ResponseType.Ok);

			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 800;
			this.DefaultHeight = 600;
			this.Show ();

			btnMessageVariables.Pressed += new EventHandler (OnBtnMessageVariablesPressed);
			buttonOk.Pressed += new EventHandler (OnButtonOkPressed);
		}
	}
}
