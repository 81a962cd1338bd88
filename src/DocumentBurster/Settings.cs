/*
 * Holds the application's settings as an object tree and moves it to and from XML with
 * XmlSerializer. A new Config starts with an empty DocumentBurster whose settings fields are null
 * or false; Load replaces that tree with the parsed file and Save writes the current tree back,
 * both defaulting to config/burst/settings.xml. Public field names become element names, so
 * renaming a field changes the XML it reads and writes.
 */
using System.Net.Mail;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace DocumentBurster
{
  // the config used throughout documentburster
  public class Config
    {
    /// <summary>
    /// One serializer per Config, covering every nested type reachable from DocumentBurster's
    /// fields.
    /// </summary>
    XmlSerializer serializer = new XmlSerializer(typeof(DocumentBurster));
    public DocumentBurster documentburster = new DocumentBurster();

    public void Save()
    {
      // A relative path, resolved against the process's current directory.
      Save("config/burst/settings.xml");
    }

    public void Load()
    {
      Load("config/burst/settings.xml");
    }

    public void Save(string filePath)
    {
      // StreamWriter creates the file or overwrites an existing one; the folder must already
      // exist.
      TextWriter textWriter = new StreamWriter (filePath);
      serializer.Serialize(textWriter, documentburster);
      textWriter.Close();
    }

    public void Load(string filePath)
    {
      // FileMode.Open throws when the file is missing, and documentburster is assigned only after
      // a successful parse, so a failed Load keeps the previous values.
      FileStream fileStream = new FileStream (filePath, FileMode.Open);
      XmlTextReader reader = new XmlTextReader(fileStream);
      // With no resolver, references to external DTDs or entities are not fetched while parsing.
      reader.XmlResolver = null;
      // Replaces the whole object graph, so any reference held to the previous documentburster or
      // its settings keeps the old values.
      // Closing the reader also closes the underlying file stream, even when Deserialize throws.
      try {
        documentburster = (DocumentBurster) serializer.Deserialize (reader);
      } finally {
        reader.Close();
      }
    }

    /// <summary>
    /// Without XmlRoot the root element would take the class name; with it the file must start with
    /// a documentburster element.
    /// </summary>
    [XmlRoot("documentburster")]
    public class DocumentBurster
    {
      /// <summary>
      /// On a fresh Config, Save writes a settings element where null fields are left out and bool
      /// fields appear as false.
      /// </summary>
      public Settings settings = new Settings();
      public class Settings
      {
        public string version;
        public string template;
        public string burstfilename;
        public string mergefilename;
        public string outputfolder;
        public string backupfolder;
        public string quarantinefolder;
        public string pollfolder;
        public bool sendfiles;
        public bool deletefiles;
        public bool quarantinefiles;
        public bool htmlemail;
        public string dateformat;
        public string encoding;
        public bool sort;
        public bool ignorebeads;
        public bool force;
        public EmailServer emailserver;
        public EmailSettings emailsettings;
        public UploadSettings uploadsettings;
        public SmsSettings smssettings;
        public QualityAssurance qualityassurance;
        public Attachments attachments;
        public Locale locale;
        public string numberofuservariables;
        public string concurrentdistributionthreads;
        public string delayeachdistributionby;
        public bool reusetokenswhennotfound;
        public Bursttokendelimiters bursttokendelimiters;
        public bool allowlocalemailaddresses;
        public bool failjobifanydistributionfails;
      }
    }
  }

  public class EmailSettings
  {
    public string to;
    public string cc;
    public string bcc;
    public string subject;
    public string text;
    public string html;
  }

  public class UploadSettings
  {
    public string ftpcommand;
    public string filesharecommand;
    public string ftpscommand;
    public string sftpcommand;
    public string httpcommand;
    public string portalcommand;
    public string wordpresscommand;
  }

  public class SmsSettings
  {
    public Twilio twilio;
    public string fromtelephonenumber;
    public string totelephonenumber;
    public string text;
  }

  public class Twilio
  {
    public string accountsid;
    public string authtoken;
  }

  public class QualityAssurance
  {
    public EmailServer emailserver;
  }

  public class Attachments
  {
    [XmlArrayItem("attachment", typeof(AttachmentItem))]
    public List<AttachmentItem> items;
    public Archive archive;
  }

  public class AttachmentItem
  {
    /// <summary>
    /// Written as attributes, as in an attachment element with path and order attributes; an order
    /// that is not an integer makes Deserialize throw.
    /// </summary>
    [XmlAttribute]
    public string path;
    [XmlAttribute]
    public int order;
  }

  public class Archive
  {
    public bool archiveattachments;
    public string archivefilename;
  }

  public class EmailServer
  {
    public string host;
    public string port;
    public string userid;
    public string userpassword;
    public bool usessl;
    public bool usetls;
    public bool debug;
    public string keyfile;
    public string rootcertfile;
    public string servercertfile;
    public string fromaddress;
    public string name;
  }

  public class Locale
  {
    public string language;
    public string country;
  }

  public class Bursttokendelimiters
  {
    public string start;
    public string end;
  }
}
