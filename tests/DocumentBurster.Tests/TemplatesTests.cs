/*
 * Tests open Actions > Configuration Templates, fill the template-name dialog through OnDialog,
 * and read the list's rows as name, path, config element, source and state. A pending change shows
 * as a name ending in (*) with the state edited or deleted. OK writes the files and relists them
 * as loaded.
 */
using System.IO;
using System.Linq;
using Gtk;
using Xunit;

namespace DocumentBurster.Tests
{
	/// <summary>
	/// Actions > Configuration Templates: the changes are listed first and applied by OK.
	/// </summary>
	public class TemplatesTests : ProgramFolder
	{
		/// <summary>
		/// Paths are compared in the form the list shows them, with a leading ./.
		/// </summary>
		const string SETTINGS = "./config/burst/settings.xml";

		[Fact]
		public void AddCopiesATemplateThatTheOtherScreensList ()
		{
			// A distinctive recipient shows that a new template is a copy of settings.xml.
			EditSettings ("<to></to>", "<to>boss@example.test</to>");
			Actions actions = Open ("ConfigurationTemplatesAction");
			NodeView list = Get<NodeView> (actions, "configurationTemplatesList");
			Assert.Equal (new[] { "Settings", SETTINGS }, Rows (list).Single ().Take (2));
			OnDialog = dialog => {
				Get<Entry> (dialog, "txtConfigurationTemplateName").Text = "Invoices";
				Click (dialog, "buttonOk");
			};
			Click (actions, "btnAddConfigurationTemplate");
			// The name Invoices gives the lowercase file invoices.xml, and the source column holds
			// the settings file it was copied from.
			Assert.Equal (new[] { "Invoices(*)", "./config/burst/invoices.xml", "<config>./config/burst/invoices.xml</config>", SETTINGS, "edited" }, Rows (list)[1]);
			Click (actions, "buttonOk");
			Assert.Equal ("Configuration saved.", Messages.Last ());
			Config invoices = new Config ();
			invoices.Load ("config/burst/invoices.xml");
			Assert.Equal (new[] { "Invoices", "boss@example.test" }, new[] { invoices.documentburster.settings.template, invoices.documentburster.settings.emailsettings.to });
			Assert.Contains (new[] { "Invoices", "./config/burst/invoices.xml", "<config>./config/burst/invoices.xml</config>", "", "loaded" }, Rows (list));
			actions.Destroy ();
			// Other screens read the saved templates, so the new one appears in the burst screen's
			// combo.
			actions = Open ("MergeBurstAndTraceAction");
			Assert.Contains (new[] { "Invoices", "./config/burst/invoices.xml" }, Rows (Get<ComboBox> (actions, "cmbConfigurationTemplate").Model));
		}

		[Fact]
		public void EditKeepsValuesRemoveDeletesAndSettingsStays ()
		{
			Write ("config/burst/old.xml", File.ReadAllText ("config/burst/settings.xml").Replace ("<template></template>", "<template>Old</template>").Replace ("<to></to>", "<to>old@example.test</to>"));
			Actions actions = Open ("ConfigurationTemplatesAction");
			NodeView list = Get<NodeView> (actions, "configurationTemplatesList");
			Click (actions, "btnEditConfigurationTemplate");
			Assert.Equal ("Select a configuration template to edit!", Messages.Last ());
			// The list's order is not assumed. With two rows, the settings row is the other index,
			// 1 - old.
			int old = Rows (list).FindIndex (row => row[0] == "Old"), settings = 1 - old;
			string shown = null;
			OnDialog = dialog => {
				Entry name = Get<Entry> (dialog, "txtConfigurationTemplateName");
				shown = name.Text;
				name.Text = "Monthly";
				Click (dialog, "buttonOk");
			};
			list.Selection.SelectPath (new TreePath (old.ToString ()));
			Click (actions, "btnEditConfigurationTemplate");
			Click (actions, "btnEditConfigurationTemplate");
			// The second edit opens prefilled with the pending name Monthly, without (*), rather
			// than the saved Old.
			Assert.Equal ("Monthly", shown);
			// Column 2 is skipped. An edit leaves the source column empty.
			Assert.Equal (new[] { "Monthly(*)", "./config/burst/old.xml", "", "edited" }, Rows (list)[old].Where ((value, column) => column != 2));
			list.Selection.SelectPath (new TreePath (settings.ToString ()));
			Click (actions, "btnRemoveConfigurationTemplate");
			Assert.Equal ("Configuration file 'settings.xml' cannot be deleted!", Messages.Last ());
			Click (actions, "buttonOk");
			Config config = new Config ();
			config.Load ("config/burst/old.xml");
			// Saving changes only the template name, and the recipient is kept.
			Assert.Equal (new[] { "Monthly", "old@example.test" }, new[] { config.documentburster.settings.template, config.documentburster.settings.emailsettings.to });
			list.Selection.SelectPath (new TreePath (old.ToString ()));
			Click (actions, "btnRemoveConfigurationTemplate");
			Assert.Equal ("Are you sure you want to delete 'Monthly - ./config/burst/old.xml' configuration template?", Messages.Last ());
			// The default Yes only marks the row. The file stays until OK is clicked.
			Assert.Equal ("deleted", Rows (list)[old][4]);
			Click (actions, "buttonOk");
			Assert.False (File.Exists ("config/burst/old.xml"));
			Assert.Equal ("Settings", Rows (list).Single ()[0]);
		}
	}
}
