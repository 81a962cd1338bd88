/*
 * Reads and writes license details as XML through one XmlSerializer built for the nested
 * LicenseInfo type. The parameterless Save and Load use a fixed path relative to the working
 * directory, and Load replaces the licenseInfo object.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

// ====================================================
// Class LicenseDetails
// This class handles loading and saving of the license.xml file

namespace DocumentBurster {
    public class LicenseDetails {
        //
        // Constants
        //
        public const string LICENSE_FILE_PATH = "config/burst/internal/license.xml";

        // Declare serializer
        XmlSerializer serializer = new XmlSerializer(typeof(LicenseInfo));

        // Declare variables
        public LicenseInfo licenseInfo = new LicenseInfo();

        public void Save() {
            Save(LICENSE_FILE_PATH);
        }

        public void Load() {
            Load(LICENSE_FILE_PATH);
        }

		public void Save(String filePath)
        {	
			// StreamWriter creates the file or overwrites its contents, so the directory must
			// already exist.
			TextWriter writer = new StreamWriter(filePath);
            serializer.Serialize(writer, licenseInfo);
            writer.Close();
		}
		
     	public void Load(String filePath)
        {	
			// FileMode.Open throws if the file is missing, leaving licenseInfo unchanged.
			FileStream fs = new FileStream(filePath, FileMode.Open);
            // DTDs are rejected and no external resources are resolved while reading.
            XmlReader reader = new XmlTextReader(fs) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            licenseInfo = (LicenseInfo)serializer.Deserialize(reader);
            reader.Close();
		}

        /// <summary>
        /// Public fields serialize as child elements named after the fields, under a licenseinfo
        /// root.
        /// </summary>
        [XmlRoot("licenseinfo")]
        public class LicenseInfo {
            public License license = new License(); 

            public class License {
                public string key;
                public string product;
                public string status;
                public string customername;
                public string expires;
                public string latestversion;
                public string changelog;
            }
        }
    }
}
