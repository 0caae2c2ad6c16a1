/*
 * Describes one downloadable file entry of an update list as a "File" XML element. Each value has
 * its own typed holder field (string, int, bool or action), built from one of the shared static
 * attribute names, so the same name object drives both reading and writing. ParseNewElement
 * matches the reader's current name against these attribute names and hands the reader to the
 * matching holder. ToXml writes all the holders back in a fixed order inside one element. The
 * getters and setters convert between the holders and plain .NET types, and int and bool values
 * are stored as their text form.
 */
namespace RSF.core.updater.model.xmlParser.fileInfo {
    using RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem;
    using RSF.core.updater.model.xmlParser.xmlFrame;
    using RSRGenerator.Model.xmlParser.xmlFrame.item;
    using System.Xml;
    
    
    public class RSFileInfo : XmlElementParser {
        
        /// <summary>
        /// Element name passed to the base constructor and also written as the start tag by ToXml,
        /// so entries written here carry the same name they are parsed under.
        /// </summary>
        public static readonly string ELEMENT_NEW_FILEINFO = "File";
        
        /// <summary>
        /// Shared attribute names: each private holder below is built from one of these, and
        /// ParseNewElement compares the reader's name against their ToString text.
        /// </summary>
        public static AttributeName Action = new AttributeName("Action");
        
        public static AttributeName CompressFileName = new AttributeName("CompressFileName");
        
        public static AttributeName DownloadPath = new AttributeName("DownloadPath");
        
        public static AttributeName Filename = new AttributeName("Filename");
        
        public static AttributeName Compressed = new AttributeName("IsCompressed");
        
        public static AttributeName LastCompatible = new AttributeName("LastCompatible");
        
        public static AttributeName ModificationDate = new AttributeName("ModificationDate");
        
        public static AttributeName Priority = new AttributeName("Priority");
        
        public static AttributeName RelativeInstallPath = new AttributeName("RelativeInstallPath");
        
        public static AttributeName Version = new AttributeName("Version");
        
        private XAction action = new XAction(RSFileInfo.Action);
        
        private XString compressFileName = new XString(RSFileInfo.CompressFileName);
        
        private XString fileDownloadPath = new XString(RSFileInfo.DownloadPath);
        
        private XString fileName = new XString(RSFileInfo.Filename);
        
        private XBool isCompressed = new XBool(RSFileInfo.Compressed);
        
        private XString modifDate = new XString(RSFileInfo.ModificationDate);
        
        /// <summary>
        /// Priority is parsed and written, but neither constructor nor any setter assigns it, so
        /// its value comes only from parsed XML.
        /// </summary>
        private XInt priority = new XInt(RSFileInfo.Priority);
        
        private XString relativeInstallPath = new XString(RSFileInfo.RelativeInstallPath);
        
        private XInt version = new XInt(RSFileInfo.Version);
        
        /// <summary>
        /// Only names the element; the holders get their values later from parsing, the second
        /// constructor or the setters.
        /// </summary>
        public RSFileInfo() : 
                base(RSFileInfo.ELEMENT_NEW_FILEINFO) {
        }
        
        /// <summary>
        /// Fills every holder except priority; the int and bool arguments go in through their
        /// ToString text, so a version of 3 is stored as "3" and read back by ToInt.
        /// </summary>
        public RSFileInfo(string aFilename, string aRelativeInstallPath, int aVersion, Action anAction, string aModifDate, string aFileDownloadPath, bool isCompressed, string compressFileName) : 
                this() {
            this.fileName.setValue(aFilename);
            this.relativeInstallPath.setValue(aRelativeInstallPath);
            this.version.setValue(aVersion.ToString());
            this.action.setValue(anAction);
            this.modifDate.setValue(aModifDate);
            this.fileDownloadPath.setValue(aFileDownloadPath);
            this.isCompressed.setValue(isCompressed.ToString());
            this.compressFileName.setValue(compressFileName);
        }
        
        public string GetFileName() {
            return this.fileName.ToString();
        }
        
        public string GetRelativeInstallPath() {
            // An empty path is returned unchanged, so it never becomes a lone backslash.
            if ((this.relativeInstallPath.ToString().Length == 0)) {
                return this.relativeInstallPath.ToString();
            }
            // Checks only the last character: "bin" gives "bin\" while "bin\" comes back as is, so
            // a file name can be appended directly to the result.
            if (this.relativeInstallPath.ToString().Substring((this.relativeInstallPath.ToString().Length - 1)).Equals("\\")) {
                return this.relativeInstallPath.ToString();
            }
            else {
                return (this.relativeInstallPath.ToString() + "\\");
            }
        }
        
        public int GetVersion() {
            return this.version.ToInt();
        }
        
        public void SetVersion(int version) {
            this.version.setValue(version.ToString());
        }
        
        public Action GetAction() {
            return this.action.ToAction();
        }
        
        public int GetPriority() {
            return this.priority.ToInt();
        }
        
        public void SetAction(Action anAction) {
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
        
        public bool IsCompressed() {
            return this.isCompressed.ToBool();
        }
        
        public string GetCompressFileName() {
            return this.compressFileName.ToString();
        }
        
        public void SetCompressFileName(string compressFilename) {
            this.compressFileName.setValue(compressFilename);
        }
        
        public override void ParseNewElement(XmlTextReader reader) {
            // Matching ignores case by upper-casing both sides, so "filename" and "FILENAME" both
            // fill fileName; the first match returns, and a name that matches no holder,
            // LastCompatible included, is silently ignored.
            if (reader.Name.ToUpper().Equals(RSFileInfo.Filename.ToString().ToUpper())) {
                this.fileName.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.RelativeInstallPath.ToString().ToUpper())) {
                this.relativeInstallPath.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.Version.ToString().ToUpper())) {
                this.version.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.Action.ToString().ToUpper())) {
                this.action.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.ModificationDate.ToString().ToUpper())) {
                this.modifDate.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.DownloadPath.ToString().ToUpper())) {
                this.fileDownloadPath.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.Compressed.ToString().ToUpper())) {
                this.isCompressed.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.CompressFileName.ToString().ToUpper())) {
                this.compressFileName.parseXMLValue(reader);
                return;
            }
            if (reader.Name.ToUpper().Equals(RSFileInfo.Priority.ToString().ToUpper())) {
                this.priority.parseXMLValue(reader);
                return;
            }
        }
        
        public override void ToXml(XmlTextWriter xmlWriter) {
            // Everything the holders write between the start and end calls belongs to this File
            // element; the two calls must stay paired or later entries would nest inside this one.
            xmlWriter.WriteStartElement(RSFileInfo.ELEMENT_NEW_FILEINFO);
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
