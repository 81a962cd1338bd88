/*
 * Declares two enums nested in the Actions dialog. ActionsScreen values are what MainWindow passes
 * to the Actions constructor to choose the screen that opens. Context numbers burst, merge, poll,
 * configuration, logging and license areas from 0 upward.
 */
using Gtk;

namespace DocumentBurster
{       
	public partial class Actions : Gtk.Dialog
	{
		
		public enum ActionsScreen
		{
			/// <summary>
			/// The values start at 1, not 0.
			/// </summary>
			ConfigScreen = 1,
			BurstScreen = 2,
			ConfigurationTemplatesScreen = 3
		}
		
		enum Context
		{
			Burst = 0,
			Merge = 1,
			Poll = 2,
			RunTestQualityAssurance = 3,
			ConfigGeneral = 4,
			ConfigEmail = 5,
			ConfigEmailMessage = 6,
			ConfigAttachments = 7,
			ExchangeVsCloudEmail = 8,
			ConfigFTP = 9,
			ConfigFileShare = 10,
			ConfigFTPS = 11,
			ConfigSFTP = 12,
			ConfigHTTP = 13,
			ConfigTwilio = 14,
			ConfigSMSMessage = 15,
			ConfigDocumentBursterPortal = 16,
			ConfigWordPress = 17,
			ConfigQualityAssurance = 18,
			ConfigAdvanced = 19,
			ConfigTemplates = 20,
			ConfigErrorHandling = 21,
			Logging = 22,
			License = 23
		}
	}
}
