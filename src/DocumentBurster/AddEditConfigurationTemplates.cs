using System;
using System.Collections.Generic;
using Gtk;

namespace DocumentBurster
{
	/// <summary>
	/// A modal dialog for a configuration template's name and the template whose values it
	/// takes. The results are read from ConfigurationTemplateName and CopyValuesFrom.
	/// </summary>
	public class AddEditConfigurationTemplates : Dialog
	{
		private Table templateLayout;
		private Label lblConfigurationTemplateName;
		private Entry txtConfigurationTemplateName;
		private Label lblCopyValuesFrom;
		private ComboBox cmbCopyValuesFrom;
		private Button buttonOk;

		private string templatePath;
		private string configurationTemplateName;
		private string copyValuesFrom;

		/// <summary>
		/// mode is "new" or "edit". The combo offers the templates of ./config/burst/ and starts
		/// on the edited template itself, else on settings.xml, as the Actions combo does.
		/// </summary>
		public AddEditConfigurationTemplates (string mode, string templateName, string templatePath)
		{
			Build ();
			this.templatePath = templatePath;

			if (mode.Equals ("edit") && templateName.EndsWith ("(*)"))
				templateName = templateName.Substring (0, templateName.Length - 3);
			txtConfigurationTemplateName.Text = templateName;

			ListStore store = new ListStore (typeof (string), typeof (string));
			int editedIndex = -1;
			int settingsIndex = 0;
			List<string> confTemplates = Actions.getConfigurationTemplates ();
			for (int i = 0; i < confTemplates.Count; i++) {
				string[] confValues = confTemplates[i].Split ('*');
				store.AppendValues (confValues[0], confValues[1]);
				if (confValues[1].Equals (templatePath))
					editedIndex = i;
				else if (confValues[1].ToLower ().Contains ("settings.xml"))
					settingsIndex = i;
			}
			cmbCopyValuesFrom.Model = store;
			cmbCopyValuesFrom.Active = editedIndex >= 0 ? editedIndex : settingsIndex;
		}

		/// <summary>
		/// Stays null until OK is pressed with a non-empty name.
		/// </summary>
		public string ConfigurationTemplateName {
			get { return configurationTemplateName; }
		}

		/// <summary>
		/// The chosen template's file path, or "" when the edited template keeps its own values.
		/// </summary>
		public string CopyValuesFrom {
			get { return copyValuesFrom; }
		}

		protected void OnButtonOkPressed (object sender, EventArgs e)
		{
			if (txtConfigurationTemplateName.Text.Length == 0) {
				Utils.ShowMessage (this, MessageType.Warning, ButtonsType.Ok, "Enter configuration template name!");
				txtConfigurationTemplateName.GrabFocus ();
				return;
			}

			TreeIter iter;
			copyValuesFrom = "";
			// Copying a file over itself would delete it first, so its own file copies nothing.
			if (cmbCopyValuesFrom.GetActiveIter (out iter)) {
				string chosen = cmbCopyValuesFrom.Model.GetValue (iter, 1).ToString ();
				if (!chosen.Equals (templatePath))
					copyValuesFrom = chosen;
			}
			configurationTemplateName = txtConfigurationTemplateName.Text;
		}

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "DocumentBurster.AddEditConfigurationTemplates";
			this.Title = Mono.Unix.Catalog.GetString ("Configuration Template");
			this.Icon = Gdk.Pixbuf.LoadFromResource ("DocumentBurster.resources.22x22.templates22.png");
			this.WindowPosition = WindowPosition.Center;
			this.Modal = true;

			Gtk.VBox dialogBox = this.VBox;
			dialogBox.Name = "configurationTemplate_VBox";
			dialogBox.BorderWidth = 2;

			// Two rows: the name, then the template to copy the values from.
			templateLayout = new Table (2, 2, false);
			templateLayout.Name = "templateLayout";
			templateLayout.RowSpacing = 6;
			templateLayout.ColumnSpacing = 6;

			lblConfigurationTemplateName = new Label (Mono.Unix.Catalog.GetString ("Name"));
			lblConfigurationTemplateName.Xalign = 0f;
			templateLayout.Attach (lblConfigurationTemplateName, 0, 1, 0, 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			txtConfigurationTemplateName = new Entry ();
			txtConfigurationTemplateName.CanFocus = true;
			txtConfigurationTemplateName.Name = "txtConfigurationTemplateName";
			templateLayout.Attach (txtConfigurationTemplateName, 1, 2, 0, 1, AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Fill, 0, 0);

			lblCopyValuesFrom = new Label (Mono.Unix.Catalog.GetString ("Copy Values From"));
			lblCopyValuesFrom.Xalign = 0f;
			templateLayout.Attach (lblCopyValuesFrom, 0, 1, 1, 2, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			// NewText renders column 0, the template name; column 1 holds its path.
			cmbCopyValuesFrom = ComboBox.NewText ();
			cmbCopyValuesFrom.Name = "cmbCopyValuesFrom";
			templateLayout.Attach (cmbCopyValuesFrom, 1, 2, 1, 2, AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Fill, 0, 0);

			dialogBox.PackStart (templateLayout, false, false, 0);

			Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "configurationTemplate_ActionArea";
			actionArea.Spacing = 10;
			actionArea.BorderWidth = 5;
			actionArea.LayoutStyle = ButtonBoxStyle.End;
			this.AddButton (Stock.Cancel, ResponseType.Cancel);
			buttonOk = (Button) this.AddButton (Stock.Ok, ResponseType.Ok);

			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 500;
			this.DefaultHeight = 120;
			this.Show ();

			buttonOk.Pressed += new EventHandler (OnButtonOkPressed);
		}
	}
}
