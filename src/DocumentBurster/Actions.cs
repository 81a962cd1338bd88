/*
 * Builds and runs one Gtk dialog that serves as the burst screen, the configuration screen or the
 * configuration-templates screen, depending on the ActionsScreen value passed in. The constructor
 * relies on Build() to create the widgets held in the fields below, and only then changes their
 * visibility, models and contents. While the dialog is alive, a GLib timer calls StatusUtils,
 * which was given the job list and the status bar, so job status keeps refreshing on the UI
 * thread. The burst screen gets a two-column merge list with a placeholder row, and its poll
 * buttons are set from whether a poll.pid file exists. Every screen other than the templates
 * screen gets its template combo box filled.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;
using Mono.Unix;
using Gtk;
using Gdk;
using GLib;
using System.Xml.Serialization;

namespace DocumentBurster {
	public partial class Actions : Gtk.Dialog {
			
		private const string CHECK_LICENSE_LABEL = "Check License";
		
		private const string GENERAL_SETTINGS_LABEL = "General";		
		
		private const string EMAIL_SETTINGS_LABEL = "Email";		
		private const string CLOUD_EMAIL_PROVIDERS = "Cloud Email Providers";
		
		private const string UPLOAD_SETTINGS_LABEL = "Upload";		
		private const string SMS_SETTINGS_LABEL = "SMS";
		private const string TWILIO_SETTINGS_LABEL = "Twilio";
		
		private const string DOCUMENTS2WEB_LABEL = "Documents2Web";
		private const string DOCUMENTBURSTER_PORTAL_LABEL = "DocumentBurster Portal";
		private const string WORDPRESS_LABEL = "WordPress";
		
		private const string FTP_SETTINGS_LABEL = "FTP";
		private const string FILESHARE_SETTINGS_LABEL = "File Share";
		private const string FTPS_SETTINGS_LABEL = "FTPS";
		private const string SFTP_SETTINGS_LABEL = "SFTP/SCP";
		private const string HTTP_SETTINGS_LABEL = "HTTP/WebDAV";

		private const string QUALITY_ASSURANCE_LABEL = "Quality Assurance";
		private const string EMAIL_TESTER_LABEL = "Email Tester";

		private const string ADVANCED_SETTINGS_LABEL = "Advanced";
		
		private const string CONFIGURATION_TEMPLATES_LABEL = "Configuration Templates";
				
		private const string BURST_LABEL = "Burst";
		private const string MERGE_LABEL = "Merge -> Burst";
		private const string POLL_FOLDER_LABEL = "Poll Folder -> Burst";
		
		private const string LOGGING_LABEL = "Logging, Tracing...";
		
		/// <summary>
		/// NO_FILES and NO_FILES_YET fill the single placeholder row of the merge list on the burst
		/// screen: NO_FILES in the Name column (model column 0) and NO_FILES_YET in the Path column
		/// (model column 1).
		/// </summary>
		private const string NO_FILES = "No files";
		private const string NO_FILES_YET = "No files selected ...";
		private const string NO_ATTACHMENTS = "No attachments";
		
		/// <summary>
		/// Window title set in the constructor when currentScreen is ActionsScreen.BurstScreen; the
		/// other screens keep whatever title Build() gave them.
		/// </summary>
		private const string BURST_SCREEN_TITLE = "Merge, Burst and Trace...";
		/// <summary>
		/// Prefix for embedded resource names, which use dots instead of path separators. A file
		/// name is appended directly, so RESOURCES_PATH + "burst22.png" gives
		/// "DocumentBurster.resources.22x22.burst22.png". The trailing dot is needed, because
		/// without it the prefix and the file name would run together.
		/// </summary>
		private const string RESOURCES_PATH = "DocumentBurster.resources.22x22.";
		
	    /// <summary>
	    /// Starts at 10 and is not changed by the constructor.
	    /// </summary>
	    private int numberOfUserVariables = 10;
		/// <summary>
		/// A new Config is created for each dialog instance when the field initialisers run, which
		/// happens before the constructor body and Build().
		/// </summary>
		private Config config = new Config() ;
		/// <summary>
		/// Nothing in the constructor sets this or currentTemplateFilePath, so both stay null until
		/// something else assigns them.
		/// </summary>
		private String currentTemplateName;
		private String currentTemplateFilePath;
		
		private String labelDeliver;	
		private String labelDelete;
		private String labelQuarantine;
		
		/// <summary>
		/// Each dialog gets its own LicenseDetails instance from the field initialiser.
		/// </summary>
		private LicenseDetails licenseDetails = new LicenseDetails();
		
		/// <summary>
		/// Assigned in the constructor after Build(), because it needs jobList and jobsStatus to
		/// exist. The status timer is registered only after this assignment, so ActionsFetchStatus
		/// never sees it as null on the first tick.
		/// </summary>
		private StatusUtils statusUtils ;
		/// <summary>
		/// Set once in the constructor from its argument. Three independent ifs test it to decide
		/// which screen-specific setup runs.
		/// </summary>
		private ActionsScreen currentScreen;
		
		/// <summary>
		/// These widget fields are not created in this file. Build() has to assign them before the
		/// constructor reads them, or lines such as buttonCancel.Visible or
		/// mergeReportsList.AppendColumn would throw a NullReferenceException.
		/// </summary>
		private Gtk.HBox horizontallayout;
		private Gtk.ScrolledWindow GtkScrolledWindow;
		private Gtk.VBox leftVerticalLayout;
		private Gtk.Label lblConfigurationTemplate;
		/// <summary>
		/// Hidden together with lblConfigurationTemplate on the templates screen. On every other
		/// screen it is filled by FillConfigurationTemplatesCombo.
		/// </summary>
		private Gtk.ComboBox cmbConfigurationTemplate;
		/// <summary>
		/// FillTree runs on this only when the constructor is building the configuration-templates
		/// screen.
		/// </summary>
		private Gtk.TreeView configTree;
		private Gtk.VBox rightVerticalLayout;
		private Gtk.HBox configtoplayout;
		private Gtk.Image imgConfig;
		private Gtk.Label lblConfigTop;
		private Gtk.Label lblSupport;
		private Gtk.Notebook configTab;
		private Gtk.Frame fraBurstReport;
		private Gtk.Alignment alignBurstReport;
		private Gtk.Table burstreportlayout;
		private Gtk.Button btnPDFPath;
		private Gtk.HBox burstreportpdflayout;
		private Gtk.Button btnBurstPDF;
		private Gtk.Button btnViewBurstedFiles;
		private Gtk.Image imgDeleteBurstedBurst;
		private Gtk.Image imgDeliverBurstedBurst;
		private Gtk.Image imgQuarantinedBurst;
		private Gtk.Label lblDeleteBurstedBurst;
		private Gtk.Label lblDeliverBurstBurst;
		private Gtk.Label lblPDFPath;
		private Gtk.Label lblQuarantinedBurst;
		private Gtk.Entry txtPDFPath;
		private Gtk.Label lblBurstReport;
		private Gtk.Label lblBurstPage;
		private Gtk.VBox mergeburstlayout;
		private Gtk.Frame fraMergeBurstReports;
		private Gtk.Alignment alignMergeBurstReports;
		private Gtk.Table mergelayout;
		private Gtk.VBox mergebuttonslayout;
		private Gtk.Button btnAdd;
		private Gtk.Button btnRemove;
		private Gtk.Button btnUp;
		private Gtk.Button btnDown;
		private Gtk.Button btnClear;
		private Gtk.ScrolledWindow scrolledMergeFiles;
		/// <summary>
		/// On the burst screen this NodeView gets two text columns, Name and Path. They are bound
		/// to model columns 0 and 1, and then the model holding one placeholder row is attached.
		/// </summary>
		private Gtk.NodeView mergeReportsList;
		private Gtk.Label lblMergeBurstReports;
		private Gtk.Frame fraDestination;
		private Gtk.Alignment alignMergeDestination;
		private Gtk.Table destinationlayout;
		private Gtk.CheckButton chkBurstOutputMerged;
		private Gtk.Image imgDeleteBurstedMerge;
		private Gtk.Image imgDeliverBurstedMerge;
		private Gtk.Image imgQuarantinedMerge;
		private Gtk.Label lblDeleteBurstedMerge;
		private Gtk.Label lblDeliverBurstMerge;
		private Gtk.Label lblMergedFileName;
		private Gtk.Label lblQuarantinedMerge;
		private Gtk.HBox runlayout;
		private Gtk.Button btnRun;
		private Gtk.Button btnViewBurstedFilesMerge;
		private Gtk.Entry txtMergedFileName;
		private Gtk.Label lblDestination;
		private Gtk.Label lblMergeBurstPage;
		private Gtk.Frame fraPollFolder;
		private Gtk.Alignment alignPoller;
		private Gtk.Table layoutPoller;
		private Gtk.Button btnBrowsePollFolder;
		private Gtk.Image imgDeleteBurstPoll;
		private Gtk.Image imgDeliverBurstPoll;
		private Gtk.Image imgQuarantinedPoll;
		private Gtk.Label lblDeleteBurstedPoll;
		private Gtk.Label lblDeliverBurstPoll;
		private Gtk.Label lblFolderPoll;
		private Gtk.Label lblQuarantinedPoll;
		private Gtk.HBox pollerButtonsLayout;
		private Gtk.Button btnStartPoll;
		private Gtk.Button btnEndPoll;
		private Gtk.Button btnViewGeneratedFiles;
		private Gtk.Entry txtPollFolderPath;
		private Gtk.Label lblPollFolder;
		private Gtk.Label lblPoll;
		private Gtk.Frame fraRunTest;
		private Gtk.Alignment alignRunTest;
		private Gtk.VBox runtestvlayout;
		private Gtk.Table runtestpdfexcellayout;
		private Gtk.Button btnRunTestPDFPath;
		private Gtk.Label lblRunTestPDFPath;
		private Gtk.Entry txtRunTestPDFPath;
		private Gtk.RadioButton btnRunTestLAllTokens;
		private Gtk.Table runtestlisttokenslayout;
		private Gtk.RadioButton btnRunTestListOfTokens;
		private Gtk.Entry txtRunTestListOfTokens;
		private Gtk.Label lblRunTestListOfTokens;
		private Gtk.Table runtestrandomlayout;
		private Gtk.RadioButton btnRunTestRandom;
		private Gtk.Label lblRandomTokens;
		private Gtk.Entry txtRunTestRandom;
		private Gtk.Table runtestrunlayout;
		private Gtk.Button btnRunTestRun;
		private Gtk.Image imgDeleteBurstedRunTest;
		private Gtk.Image imgDeliverBurstedRunTest;
		private Gtk.Image imgQuarantinedRunTest;
		private Gtk.Label lblDeleteBurstedRunTest;
		private Gtk.Label lblDeliverBurstRunTest;
		private Gtk.Label lblQuarantinedRunTest;
		private Gtk.HBox runtesthviewgeneratedlayout;
		private Gtk.Button btnViewBurstedFilesRunTest;
		private Gtk.Label lblQualityAssuranceRunTest;
		private Gtk.Label lblRunTest;
		private Gtk.Frame fraGeneralSettings;
		private Gtk.Alignment alignGeneralSettings;
		private Gtk.Table generalsettingslayout;
		private Gtk.Button btnBackupFolder;
		private Gtk.Button btnBackupFolderVariables;
		private Gtk.Button btnBurstFileNameVariables;
		private Gtk.Button btnConfigPollFolder;
		private Gtk.Button btnOutputFolder;
		private Gtk.Button btnOutputFolderVariables;
		private Gtk.Button btnQuarantineFolder;
		private Gtk.Button btnQuarantineFolderVariables;
		private Gtk.CheckButton chkDeleteBursted;
		private Gtk.CheckButton chkDeliverBurstReports;
		private Gtk.CheckButton chkQuarantined;
		private Gtk.Image imgDeleteBursted;
		private Gtk.Image imgDeliverBursted;
		private Gtk.Image imgQuarantined;
		private Gtk.Label lblBackupFolder;
		private Gtk.Label lblBurstFileName;
		private Gtk.Label lblConfigPollFolder;
		private Gtk.Label lblDefaultMergeFileName1;
		private Gtk.Label lblFilesFolderNamingConventions;
		private Gtk.Label lblOutputFolder;
		private Gtk.Label lblPollLocalFolders;
		private Gtk.Label lblQuarantineFolder;
		private Gtk.Label lblQuarantineLocalFolders;
		private Gtk.Entry txtBackupFolder;
		private Gtk.Entry txtBurstFileName;
		private Gtk.Entry txtDefaultMergeFileName;
		private Gtk.Entry txtFilesFolderNamingConventions;
		private Gtk.Entry txtFilesFolderNamingConventionsUrl;
		private Gtk.Entry txtOutputFolder;
		private Gtk.Entry txtPollFolder;
		private Gtk.Entry txtQuarantineFolder;
		private Gtk.Label lblGeneralSettings;
		private Gtk.Label lblGeneralSettingsPage;
		private Gtk.Frame fraEmailServer;
		private Gtk.Alignment alignEmailServerSettings;
		private Gtk.Table emailserversettingslayout;
		private Gtk.Button btnClearErrors1;
		private Gtk.Button btnPasswordVariables;
		private Gtk.Button btnPortVariables;
		private Gtk.Button btnSenderEmailAddressVariables;
		private Gtk.Button btnSenderHostVariables;
		private Gtk.Button btnSenderNameVariables;
		private Gtk.Button btnTestConnection;
		private Gtk.Button btnUsrNameVariables;
		private Gtk.CheckButton chkSSL;
		private Gtk.CheckButton chkTLS;
		private Gtk.Frame fraCloudEmailButtons;
		private Gtk.Alignment alignCloudEmailButtons;
		private Gtk.VBox vboxCloudEmailButtons;
		private Gtk.HSeparator sepCloudEmailButtons;
		private Gtk.HBox hboxCloudEmailButtons;
		private Gtk.Button btnLoadOffice365SMTP;
		private Gtk.Button btnLoadGoogleAppsSMTP;
		private Gtk.Button btnLoadMandrillSMTP;
		private Gtk.Button btnLoadSendGridSMTP;
		private Gtk.Label lblCloudEmailButtons;
		private Gtk.Label lblHost;
		private Gtk.Label lblPassword;
		private Gtk.Label lblPort;
		private Gtk.Label lblSenderEmailAddress;
		private Gtk.Label lblSenderName;
		private Gtk.Label lblTestConnection;
		private Gtk.Label lblUserName;
		private Gtk.Entry txtHost;
		private Gtk.TextView txtMicrosoftExchangeServerInfo;
		private Gtk.Entry txtPassword;
		private Gtk.Entry txtPort;
		private Gtk.Entry txtSenderEmailAddress;
		private Gtk.Entry txtSenderName;
		private Gtk.Entry txtUserName;
		private Gtk.VBox vboxMicrosoftExchange;
		private Gtk.Image imgMicrosoftExchangeServer;
		private Gtk.Label lblMicrosoftExchangeServerInfo;
		private Gtk.Label lblEmailServerSettings;
		private Gtk.Label lblEmailServerSettingsPage;
		private Gtk.Frame fraDefaultEmailMessage;
		private Gtk.Alignment alignDefaultEmailMessage;
		private Gtk.Table defaultemaillayout;
		private Gtk.Button btnBCCVariables;
		private Gtk.Button btnCCVariables;
		private Gtk.Button btnSubjectVariables;
		private Gtk.Button btnToVariables;
		private Gtk.Button btnZoomMessage;
		private Gtk.CheckButton chkHTML;
		private Gtk.Notebook emailMessageTab;
		private Gtk.ScrolledWindow scrollHTML;
		private Gtk.TextView txtHTMLMessage;
		private Gtk.Label lblHTMLMessagePage;
		private Gtk.ScrolledWindow scrollPlain;
		private Gtk.TextView txtMessage;
		private Gtk.Label lblPlainTextMessagePage;
		private Gtk.Label lblBCC;
		private Gtk.Label lblCC;
		private Gtk.Label lblSubject;
		private Gtk.Label lblText;
		private Gtk.Label lblTo;
		private Gtk.Entry txtBCC;
		private Gtk.Entry txtCC;
		private Gtk.Entry txtSubject;
		private Gtk.Entry txtTo;
		private Gtk.VBox verticalButtons;
		private Gtk.Button btnSaveTemplate;
		private Gtk.Button btnLoadTemplate;
		private Gtk.Button btnMessageVariables;
		private Gtk.Label lblDefaultEmailMessage;
		private Gtk.Label lblDefaultEmailMessagePage;
		private Gtk.VBox attachmentslayout;
		private Gtk.Frame fraSelectAttachments;
		private Gtk.Alignment alignSelectAttachments;
		private Gtk.Table attachmentsLayout;
		private Gtk.VBox attachmentsbuttonslayout;
		private Gtk.Button btnAddAttachment;
		private Gtk.Button btnRemoveAttachment;
		private Gtk.Button btnEditAttachment;
		private Gtk.Button btnUpAttachment;
		private Gtk.Button btnDownAttachment;
		private Gtk.Button btnClearAttachments;
		private Gtk.ScrolledWindow scrolledAttachmentFiles;
		private Gtk.NodeView attachmentsList;
		private Gtk.Label lblSelectAttachments;
		private Gtk.Frame fraZipAttachments;
		private Gtk.Alignment alignZipAttachments;
		private Gtk.Table archiveaatachmentslayout;
		private Gtk.Button btnArchiveFilleNameVariables;
		private Gtk.CheckButton chkArchiveAttachments;
		private Gtk.Image imgZip;
		private Gtk.Label lblArchiveFileName;
		private Gtk.Entry txtArchiveFileName;
		private Gtk.Label lblZipAttachments;
		private Gtk.Label lblAttachments;
		private Gtk.Frame fraCloudEmail;
		private Gtk.Alignment alignCloudEmail;
		private Gtk.ScrolledWindow GtkScrolledWindow1;
		private Gtk.Table layoutCloudEmail;
		private Gtk.Image imageMailGun;
		private Gtk.Image imgGoogleApps;
		private Gtk.Image imgMandrill;
		private Gtk.Image imgOffice365;
		private Gtk.Image imgSendGrid;
		private Gtk.Label lblGoogleAppsInfo;
		private Gtk.Label lblMailGunInfo;
		private Gtk.Label lblMandrillInfo;
		private Gtk.Label lblOffice365Info;
		private Gtk.Label lblSendGridInfo;
		private Gtk.HSeparator sepCloudEmailButtons1;
		private Gtk.HSeparator sepCloudEmailButtons2;
		private Gtk.HSeparator sepCloudEmailButtons3;
		private Gtk.HSeparator sepCloudEmailButtons4;
		private Gtk.TextView txtGoogleAppsInfo;
		private Gtk.TextView txtMailGunInfo;
		private Gtk.TextView txtMandrillInfo;
		private Gtk.TextView txtOffice365Info;
		private Gtk.TextView txtSendGridInfo;
		private Gtk.Label lblCloudEmail;
		private Gtk.Label lblCloudEmailProviders;
		private Gtk.Frame fraUpload;
		private Gtk.Alignment alignUpload;
		private Gtk.Table layoutFTP;
		private Gtk.Button btnUploadCommandVariables;
		private Gtk.Label lblHint;
		private Gtk.Label lblUploadCommand;
		private Gtk.Label lblUploadCommandExample;
		private Gtk.Label lblUploadCommandPattern;
		private Gtk.Label lblUploadCommandSynopsis;
		private Gtk.Entry txtUploadCommand;
		private Gtk.Entry txtUploadCommandExample;
		private Gtk.TextView txtUploadHint;
		private Gtk.Label lblUploadTitle;
		private Gtk.Label lblUpload;
		private Gtk.Frame fraFileShare;
		private Gtk.Alignment alignFileShare;
		private Gtk.Table layoutFileShare;
		private Gtk.Button btnFileShareVariables;
		private Gtk.HBox layoutFileShareFormat;
		private Gtk.Label lblFileShareCommandPattern;
		private Gtk.Label lblFileShareCommand;
		private Gtk.Label lblFileShareCommandSynopsis;
		private Gtk.Label lblFileShareExample;
		private Gtk.Label lblFileShareHint;
		private Gtk.Entry txtFileShareCommand;
		private Gtk.TextView txtFileShareHint;
		private Gtk.Entry txtUploadFileShareExample;
		private Gtk.Label lblFileShareTitle;
		private Gtk.Label lblFileShare;
		private Gtk.Frame fraFTPs;
		private Gtk.Alignment alignFTPs;
		private Gtk.Table layoutFTPs;
		private Gtk.Button btnFTPsVariables;
		private Gtk.HBox layoutFTPsFormat;
		private Gtk.Label lblFTPsCommandPattern;
		private Gtk.Label lblFTPsCommand;
		private Gtk.Label lblFTPsCommandSynopsis;
		private Gtk.Label lblFTPsExample;
		private Gtk.Label lblFTPsHint;
		private Gtk.Entry txtFTPsCommand;
		private Gtk.TextView txtFTPsHint;
		private Gtk.Entry txtUploadFTPsExample;
		private Gtk.Label lblFTPsTitle;
		private Gtk.Label lblFTPSUpload;
		private Gtk.Frame fraSFTP;
		private Gtk.Alignment alignSFTP;
		private Gtk.Table layoutSFTP;
		private Gtk.Button btnSFTPVariables;
		private Gtk.HBox layoutSFTPFormat;
		private Gtk.Label lblSFTPCommandPattern;
		private Gtk.Label lblSFTPCommand;
		private Gtk.Label lblSFTPCommandSynopsis;
		private Gtk.Label lblSFTPExample;
		private Gtk.Label lblSFTPHint;
		private Gtk.Entry txtSFTPCommand;
		private Gtk.Entry txtSFTPExample;
		private Gtk.TextView txtSFTPHint;
		private Gtk.Label lblSFTPTitle;
		private Gtk.Label lblSFTP;
		private Gtk.Frame fraHTTP;
		private Gtk.Alignment alignHTTP;
		private Gtk.Table layoutHTTP;
		private Gtk.Button btnHTTPVariables;
		private Gtk.HBox layoutHTTPFormat;
		private Gtk.Label lblHTTPCommandPattern;
		private Gtk.Label lblHTTPCommand;
		private Gtk.Label lblHTTPCommandSynopsis;
		private Gtk.Label lblHTTPExample;
		private Gtk.Label lblHTTPHint;
		private Gtk.Label lblHTTPSharePointExample;
		private Gtk.Entry txtHTTPCommand;
		private Gtk.Entry txtHTTPExample;
		private Gtk.TextView txtHTTPHint;
		private Gtk.Entry txtHTTPSharePointExample;
		private Gtk.Label lblHTTPTitle;
		private Gtk.Label lblHTTP;
		private Gtk.Frame fraTwilio;
		private Gtk.Alignment alignTwilioSettings;
		private Gtk.Table twiliosettingslayout;
		private Gtk.Button btnClearTwilioErrors;
		private Gtk.Button btnTestTwilio;
		private Gtk.Label lblTestConnection1;
		private Gtk.Label lblTwilioAuthToken;
		private Gtk.Label lblTwilioSID;
		private Gtk.Label lblTwilioURL;
		private Gtk.Entry txtTwilioAuthToken;
		private Gtk.Entry txtTwilioSID;
		private Gtk.Entry txtTwilioURL;
		private Gtk.Label lblTwilioSettings;
		private Gtk.Label lblTwilio;
		private Gtk.Frame fraSMSText;
		private Gtk.Alignment alignSMSText;
		private Gtk.Table smstextlayout;
		private Gtk.Button btnSMSFromNumberVariables;
		private Gtk.Button btnSMSToNumberVariables;
		private Gtk.ScrolledWindow GtkScrolledWindowSMSText;
		private Gtk.TextView txtSMSMessage;
		private Gtk.Label lblFromTelephoneNumber;
		private Gtk.Label lblSMSText;
		private Gtk.Label lblToTelephoneNumber;
		private Gtk.Entry txtFromTelephoneNumber;
		private Gtk.Entry txtToTelephoneNumber;
		private Gtk.VBox verticalButtonsSMSText;
		private Gtk.Button btnSMSTextVariables;
		private Gtk.Label lblSMSTextMessage;
		private Gtk.Label lblSMSMessage;
		private Gtk.Frame fraDocumentBursterPortal;
		private Gtk.Alignment alignDocumentBursterPortal;
		private Gtk.Table layoutDocumentBursterPortal;
		private Gtk.Button btnDocumentBursterPortalVariables;
		private Gtk.Label lblDocumentBursterPortalCommand;
		private Gtk.Label lblDocumentBursterPortalExampleCommand;
		private Gtk.Label lblDocumentBursterPortalPortal;
		private Gtk.Label lblDocumentBursterPortalTestDrive;
		private Gtk.Label lblDocumentBursterPortalUseCases;
		private Gtk.Entry txtDocumentBursterPortalCommand;
		private Gtk.Entry txtDocumentBursterPortalDemo;
		private Gtk.TextView txtDocumentBursterPortalExample;
		private Gtk.TextView txtDocumentBursterPortalHint;
		private Gtk.Entry txtDocumentBursterPortalManagedServices;
		private Gtk.Label lblDocumentBursterPortalTitle;
		private Gtk.Label lblDocuments2Web;
		private Gtk.Frame fraWordPress;
		private Gtk.Alignment alignWordPress;
		private Gtk.Table layoutWordPress;
		private Gtk.Button btnWordPressCommandVariables;
		private Gtk.Label lblWordPressCommand;
		private Gtk.Label lblWordPressExample;
		private Gtk.Label lblWordPressHint;
		private Gtk.TextView txtWordPress;
		private Gtk.Entry txtWordPressCommand;
		private Gtk.TextView txtWordPressExample;
		private Gtk.Label lblWordPressTitle;
		private Gtk.Label lblWordPress;
		private Gtk.Frame fraTestEmailServer;
		private Gtk.Alignment alignTestEmailServerSettings;
		private Gtk.Table testemailserversettingslayout;
		private Gtk.Button btnStartTestEmailServer;
		private Gtk.Button btnTestEmailServerClearErrors;
		private Gtk.Button btnTestServerSenderEmailAddressVariables;
		private Gtk.Button btnTestServerSenderNameVariables;
		private Gtk.Button btnTestServerTestConnection;
		private Gtk.CheckButton chkTestEmailServerCopyFromEmailAddress;
		private Gtk.CheckButton chkTestEmailServerCopyFromName;
		private Gtk.CheckButton chkTestServerSSL;
		private Gtk.CheckButton chkTestServerTLS;
		private Gtk.Label lblTestServerChangeMe1;
		private Gtk.Label lblTestServerChangeMe2;
		private Gtk.Label lblTestServerHost;
		private Gtk.Label lblTestServerPassword;
		private Gtk.Label lblTestServerPort;
		private Gtk.Label lblTestServerSenderEmailAddress;
		private Gtk.Label lblTestServerSenderName;
		private Gtk.Label lblTestServerTestConnection;
		private Gtk.Label lblTestServerUserName;
		private Gtk.TextView txtTestServerHelp;
		private Gtk.Entry txtTestServerHost;
		private Gtk.Entry txtTestServerPassword;
		private Gtk.Entry txtTestServerPort;
		private Gtk.Entry txtTestServerSenderEmailAddress;
		private Gtk.Entry txtTestServerSenderName;
		private Gtk.Entry txtTestServerUserName;
		private Gtk.Label lblTestEmailServerSettings;
		private Gtk.Label lblQualityAssurance;
		private Gtk.Frame fraAdvancedSettings;
		private Gtk.Alignment alignAdvancedSettings;
		private Gtk.Table advancedsettingslayout;
		private Gtk.CheckButton chkAllowLocalAdresses;
		private Gtk.CheckButton chkReuseToken;
		private Gtk.Image imgAllowLocalEmailAddresses;
		private Gtk.Image imgReuseToken;
		private Gtk.Label lblEndDelimiterBurstToken;
		private Gtk.Label lblNumberOfDistributionThreads;
		private Gtk.Label lblNumberUserVariables;
		private Gtk.Label lblSeconds;
		private Gtk.Label lblSleepTime;
		private Gtk.Label lblStartDelimiterBurstToken;
		private Gtk.Entry txtEndDelimiterBurstToken;
		private Gtk.Entry txtNumberDistributionThreads;
		private Gtk.Entry txtNumberUserVariables;
		private Gtk.Entry txtSleepTime;
		private Gtk.Entry txtStartDelimiterBurstToken;
		private Gtk.Label lblAdvancedSettings;
		private Gtk.Label lblAdvanced;
		private Gtk.Frame fraConfigurationTemplates;
		private Gtk.Alignment alignConfigurationTemplates;
		private Gtk.Table configurationTemplatesLayout;
		private Gtk.VBox configurationtemplatesbuttonslayout;
		private Gtk.Button btnAddConfigurationTemplate;
		private Gtk.Button btnEditConfigurationTemplate;
		private Gtk.Button btnRemoveConfigurationTemplate;
		private Gtk.ScrolledWindow scrolledConfigurationTemplates;
		/// <summary>
		/// Filled by FillConfigurationTemplatesList, which the constructor calls only for the
		/// configuration-templates screen.
		/// </summary>
		private Gtk.NodeView configurationTemplatesList;
		private Gtk.Label lblConfigurationTemplates;
		private Gtk.Label lblConfigurationTemplatesTab;
		private Gtk.Frame fraErrorHandling;
		private Gtk.Alignment alignErrorHandling;
		private Gtk.VBox vErrorHandling;
		private Gtk.HBox hErrorHandling1;
		private Gtk.Label lblAnyFails;
		private Gtk.HBox hErrorHandling2;
		private Gtk.RadioButton rbIfFailsHalt;
		private Gtk.RadioButton rbIfFailsContinue;
		private Gtk.Label lblErrorHandlingFrame;
		private Gtk.Label lblErrorHandling;
		private Gtk.Frame fraLogging;
		private Gtk.Alignment alignLogging;
		private Gtk.VBox logginglayout;
		private Gtk.Table loggingtoplayout;
		private Gtk.Button btnClearAllLogFiles;
		private Gtk.Button btnClearErrorLogFile;
		private Gtk.Button btnClearInfoLogFile;
		private Gtk.Button btnClearQuarantinedFiles;
		private Gtk.Button btnClearWarnLogFile;
		private Gtk.Button btnViewAllLogs;
		private Gtk.Button btnViewErrorLogFile;
		private Gtk.Button btnViewInfoLogFile;
		private Gtk.Button btnViewQuarantined;
		private Gtk.Button btnViewWarnLogFile;
		private Gtk.Frame fraJobs;
		private Gtk.Alignment alignjobs;
		private Gtk.ScrolledWindow scrolledJobs;
		/// <summary>
		/// Handed with jobsStatus to the StatusUtils constructor, and that object is polled by the
		/// 750 ms timer.
		/// </summary>
		private Gtk.NodeView jobList;
		private Gtk.Label lblJobs;
		private Gtk.Label lblLogging;
		private Gtk.Label lblLoggingPage;
		private Gtk.Frame fraLicense;
		private Gtk.Alignment alignLicense;
		private Gtk.Table layoutLicense;
		private Gtk.Button btnLicense;
		private Gtk.HBox hstatus;
		private Gtk.Button btnLicenseDemo;
		private Gtk.Button btnLicenseActive;
		private Gtk.Button btnLicenseInvalid;
		private Gtk.Button btnLicenseExpired;
		private Gtk.Label lblCustomerName;
		private Gtk.Label txtCustomerName;
		private Gtk.Label lblChangeLog;
		private Gtk.Label lblDownload;
		private Gtk.Label lblKey;
		private Gtk.Label lblRenew;
		private Gtk.Label lblStatus;
		private Gtk.Label lblVersion;
		private Gtk.ScrolledWindow scrolledChangeLog;
		private Gtk.TextView changeLog;
		private Gtk.Entry txtDownload;
		private Gtk.Entry txtKey;
		private Gtk.Entry txtRenewLink;
		private Gtk.Label txtVersion;
		private Gtk.Label lblLicenseDetails;
		private Gtk.Label lblLicense;
		private Gtk.HBox hstatusjobsbox;
		private Gtk.Statusbar jobsStatus;
		/// <summary>
		/// The constructor shows buttonCancel and buttonOk by default. The burst screen hides both
		/// and shows buttonOkBurst instead, so exactly one of these button sets is visible.
		/// </summary>
		private Gtk.Button buttonCancel;
		private Gtk.Button buttonOk;
		private Gtk.Button buttonOkBurst;

		/// <summary>
		/// The order of steps matters. Build() creates the widgets first. Then the default button
		/// visibility is set, StatusUtils is created and the status timer is started.
		/// Screen-specific setup comes last. Because the screen tests are separate ifs rather than
		/// an else-if chain, a burst or config screen also reaches the else branch at the end and
		/// gets the template combo filled.
		/// </summary>
		public Actions(ActionsScreen screen) : base () {
					
			// Must come first, because each later line dereferences widget fields that Build() is
			// expected to populate.
			Build();
			
			// Stored before any branch reads currentScreen.
			currentScreen = screen;
			// Defaults for every screen. The burst branch below overrides all three.
			buttonCancel.Visible = true;
			buttonOk.Visible = true;
			buttonOkBurst.Visible = false;
				
			// jobList and jobsStatus are passed in, so status updates go to this dialog's own
			// widgets.
			statusUtils = new StatusUtils(jobList, jobsStatus);	
			// ActionsFetchStatus runs about every 750 ms on the GLib main loop, so it shares the
			// UI thread with the widgets it updates. The timer keeps firing for as long as the
			// handler returns true, and is removed with the dialog, whose status bar it updates.
			uint statusTimer = GLib.Timeout.Add (750, new GLib.TimeoutHandler (ActionsFetchStatus));
			// The anonymous delegate captures the local statusTimer id, so the same source id
			// returned by GLib.Timeout.Add is the one removed on destroy.
			this.Destroyed += delegate { GLib.Source.Remove (statusTimer); };
			
			// Enum Equals compares the underlying values, so this is true exactly when screen was
			// ActionsScreen.BurstScreen.
			if (currentScreen.Equals(ActionsScreen.BurstScreen)) {
			
				this.Title = BURST_SCREEN_TITLE;
				// Loads the icon through the resource prefix. If no embedded resource has that
				// exact dotted name, the load fails at construction time.
				this.Icon = Gdk.Pixbuf.LoadFromResource(RESOURCES_PATH + "burst22.png");
				// Replaces the default pair of dialog buttons with the single burst-specific
				// button set up above.
				buttonCancel.Visible = false;
				buttonOk.Visible = false;
				buttonOkBurst.Visible = true;
			
				// AppendColumn(title, renderer, "text", 0) binds the renderer's text property to
				// model column 0. The store created below must therefore have at least two string
				// columns, for indexes 0 and 1.
				mergeReportsList.AppendColumn(
						"Name",
						new Gtk.CellRendererText(),
						"text", 
						0
				);

				mergeReportsList.AppendColumn(
						"Path",
						new Gtk.CellRendererText(),
						"text", 
						1
				);
				
				// Two string columns that match the indexes 0 and 1 bound above. A mismatch in
				// count or type would leave cells empty or fail when they render.
				ListStore store = new Gtk.ListStore (typeof (string), typeof (string));
				// A single placeholder row, Name "No files" and Path "No files selected ...", so
				// the list is not blank before any merge files are chosen.
				store.AppendValues(NO_FILES, NO_FILES_YET);
				// Attaching the model after the columns exist means the first draw already shows
				// both bound columns.
				mergeReportsList.Model = store;

				// The path is built from the process's current working directory, not the
				// executable's folder. With working directory /opt/app, it checks
				// /opt/app/temp/poll.pid. The argument is the negation of File.Exists, so
				// SetPollButtonsStatus receives true when the file is absent and false when it is
				// present.
				SetPollButtonsStatus(!System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "/temp/poll.pid" ));
			}
				
			// Runs for the configuration screen. The burst screen never enters this branch, but
			// both still reach the combo-filling else below.
			if (currentScreen.Equals(ActionsScreen.ConfigScreen)) {
				ShowEmailMessageTabs ();
			}
		
			// The templates screen does not use the template selector, so the selector's label and
			// combo are hidden. The tree and the template list are filled instead.
			if ( currentScreen.Equals (ActionsScreen.ConfigurationTemplatesScreen) ) {
				this.Icon = Gdk.Pixbuf.LoadFromResource(RESOURCES_PATH + "templates22.png");
				lblConfigurationTemplate.Hide();
				cmbConfigurationTemplate.Hide();
				// FillTree is called before FillConfigurationTemplatesList. Both run only on this
				// screen.
				FillTree();
				FillConfigurationTemplatesList();
			} else {
				// Reached for every screen value except ConfigurationTemplatesScreen, including
				// BurstScreen and ConfigScreen.
				FillConfigurationTemplatesCombo();
			}								

		}
		
		/// <summary>
		/// Timer callback on the GLib main loop. Each tick hands the work to
		/// statusUtils.FetchStatus and then keeps the timer source registered, so refreshing stops
		/// only when the Destroyed handler removes the source.
		/// </summary>
		private bool ActionsFetchStatus() {
			statusUtils.FetchStatus();
			// A constant true keeps the 750 ms timer alive for the dialog's whole lifetime, and it
			// is never turned off from inside the callback.
			return true;
		}
		
	}
}
