/*
 * The Files element: a list of File entries plus one installation-version element, read from and
 * written back to XML.
 */
using System;
using System.Xml;
using XMLParser.xmlFrame;

namespace XMLParser.fileInfo {
	public class RSFileInfoList : XmlElementParserList<RSFileInfo> {
		public static readonly string ELEMENT_NEW_FILES = "Files";

		private InstallationVersion theInstallationVersion =
			new InstallationVersion();

		public RSFileInfoList():base(ELEMENT_NEW_FILES) {
		}
		
		// + parse ---------------------------------------------------------------
		public override void ParseNewElement(XmlTextReader reader) {
			// Matching ignores letter case; a repeated version element is parsed into the same
			// object rather than creating another, and other children are skipped.
			if (reader.Name.ToUpper().Equals(RSFileInfo.ELEMENT_NEW_FILEINFO.ToUpper())) {
				RSFileInfo aSubElement = new RSFileInfo();
				aSubElement.ParseElement(reader);
				this.Add(aSubElement);
			} else if(reader.Name.ToUpper().Equals(
					InstallationVersion.ELEMENT_INSTALL_VERSION.ToUpper())) {
				this.theInstallationVersion.ParseElement(reader);
			}
		}
		
		public InstallationVersion GetInstallationVersion() {
			return this.theInstallationVersion;
		}

		// + toXML -----------------------------------------------------------
		public override void ToXml(XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement(ELEMENT_NEW_FILES);
			
			// The version element is always written first, even when none was read, followed by
			// the files in list order.
			this.theInstallationVersion.ToXml(xmlWriter);
			foreach (RSFileInfo aFile in this)
				aFile.ToXml(xmlWriter);
							
			xmlWriter.WriteEndElement();
		}
	}
}
