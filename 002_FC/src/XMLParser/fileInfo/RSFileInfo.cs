/*
 * One File element of an update file list: where a file goes relative to the install folder, its
 * version, the action to take, its modification date, where to download it, whether it is
 * compressed and under which archive name, plus a priority. Its fields are typed attribute
 * holders. They are filled either from XML attributes by ParseNewElement or by the full
 * constructor, and ToXml writes them back as a single File element.
 */
using System;
using XMLParser.xmlFrame;
using XMLParser.xmlFrame.item;

namespace XMLParser.fileInfo {
	public class RSFileInfo : XmlElementParser {
		public static readonly string ELEMENT_NEW_FILEINFO = "File";
		
		/// <summary>
		/// These initializers use the static attribute names declared further down; reading a
		/// static field first runs the class's static initialization, so those names are already
		/// set when an instance is built.
		/// </summary>
		private XString fileName = new XString(Filename);
		private XString relativeInstallPath =
			new XString(RelativeInstallPath);
		private XInt version = new XInt(Version);
		private XAction action = new XAction(Action);
		private XString modifDate = new XString(ModificationDate);
		private XInt priority = new XInt(Priority);
		private XString fileDownloadPath = new XString(DownloadPath);
		private XString compressFileName = new XString(CompressFileName);
		private XBool isCompressed = new XBool(Compressed);
		
		public static AttributeName Action = new AttributeName("Action");
		public static AttributeName CompressFileName =
			new AttributeName("CompressFileName");
		public static AttributeName DownloadPath = new AttributeName("DownloadPath");
		public static AttributeName Filename = new AttributeName("Filename");
		public static AttributeName Compressed = new AttributeName("IsCompressed");
		public static AttributeName LastCompatible = new AttributeName("LastCompatible");
		public static AttributeName ModificationDate = new AttributeName("ModificationDate");
		public static AttributeName Priority = new AttributeName("Priority");
		public static AttributeName RelativeInstallPath = new AttributeName("RelativeInstallPath");
		public static AttributeName Version = new AttributeName("Version");

		public RSFileInfo():base(ELEMENT_NEW_FILEINFO) {
		}
		
		/// <summary>
		/// Builds an entry without XML; priority is not set here, and the number and the flag are
		/// stored as text, e.g. true becomes "True", which ToBool reads back as true because it
		/// ignores case.
		/// </summary>
		public RSFileInfo(
			String aFilename, 
			String aRelativeInstallPath,
			int aVersion,
			XMLParser.xmlFrame.item.Action anAction,
			String aModifDate,
			String aFileDownloadPath,
			bool isCompressed,
			string compressFileName)
		:this() {
			this.fileName.setValue(aFilename);
			this.relativeInstallPath.setValue(aRelativeInstallPath);
			this.version.setValue(aVersion.ToString());
			this.action.setValue(anAction);
			this.modifDate.setValue(aModifDate);
			this.fileDownloadPath.setValue(aFileDownloadPath);
			this.isCompressed.setValue(isCompressed.ToString());
			this.compressFileName.setValue(compressFileName);
		}
		
		// + getter + setter ----------------------------
		
		public string GetFileName() {
			return this.fileName.ToString();
		}
		
		/// <summary>
		/// An empty path stays empty, so a file at the install root gets no separator; otherwise a
		/// trailing backslash is added when missing, e.g. "data" becomes "data\" and "data\" stays
		/// unchanged.
		/// </summary>
		public string GetRelativeInstallPath() {
			
			if (this.relativeInstallPath.ToString().Length == 0) {
				return this.relativeInstallPath.ToString();
			}
			
			// Add a "\" if not exist
			return (this.relativeInstallPath.ToString()
				           .Substring(this.relativeInstallPath.ToString().Length -1)
				           .Equals("\\")
			       )? 
				this.relativeInstallPath.ToString():
				this.relativeInstallPath.ToString() + "\\";
		}
		
		public int GetVersion() {
			return this.version.ToInt();
		}
		
		/// <summary>
		/// Stored as text, e.g. 3 is kept as "3".
		/// </summary>
		public void SetVersion(int version) {
			this.version.setValue(version.ToString());
		}
		
		public XMLParser.xmlFrame.item.Action GetAction() {
			return this.action.ToAction();
		}
		
		public int GetPriority() {
			return this.priority.ToInt();
		}
		
		public void SetAction(XMLParser.xmlFrame.item.Action anAction) {
			this.action.setValue(anAction);
		}
		
		public string GetModificationDate() {
			return this.modifDate.ToString();
		}
		
		public void SetModificationDate(string date) {
			this.modifDate.setValue(date);
		}
		
		public string GetfileDownloadPath() {
			return this.fileDownloadPath.ToString();
		}
		
		/// <summary>
		/// True only when the attribute reads "true" in any letter case.
		/// </summary>
		public bool IsCompressed() {
			return this.isCompressed.ToBool();
		}
		
		public string GetCompressFileName() {
			return this.compressFileName.ToString();
		}
		
		public void SetCompressFileName(string compressFilename) {
			this.compressFileName.setValue(compressFilename);
		}

		// + parse ---------------------------------------------------------------
		public override void ParseNewElement(global::System.Xml.XmlTextReader reader) {
			// Attribute names match regardless of letter case, e.g. "FILENAME" fills fileName; any
			// name not listed here is skipped.
			if (reader.Name.ToUpper().Equals(Filename.ToString().ToUpper()))
				fileName.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(RelativeInstallPath.ToString().ToUpper()))
				relativeInstallPath.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(Version.ToString().ToUpper()))
				version.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(Action.ToString().ToUpper()))
				action.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(ModificationDate.ToString().ToUpper()))
				modifDate.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(DownloadPath.ToString().ToUpper()))
				fileDownloadPath.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(Compressed.ToString().ToUpper()))
				isCompressed.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(CompressFileName.ToString().ToUpper()))
				compressFileName.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(Priority.ToString().ToUpper()))
				priority.parseXMLValue(reader);
		}

		// + toXML ---------------------------------------------------------------
		public override void ToXml(global::System.Xml.XmlTextWriter xmlWriter) {
		    // Writes the attributes in a fixed order with priority last; parsing matches by name,
		    // so reading them back does not depend on that order.
		    xmlWriter.WriteStartElement(ELEMENT_NEW_FILEINFO);
			
			this.fileName.ToXml(xmlWriter);
			this.relativeInstallPath.ToXml(xmlWriter);
			this.version.ToXml(xmlWriter);
			this.action.ToXml(xmlWriter);
			this.modifDate.ToXml(xmlWriter);
			this.fileDownloadPath.ToXml(xmlWriter);
			this.isCompressed.ToXml(xmlWriter);
			this.compressFileName.ToXml(xmlWriter);
			this.priority.ToXml(xmlWriter);
			
		    xmlWriter.WriteEndElement();
		}
	}
}
