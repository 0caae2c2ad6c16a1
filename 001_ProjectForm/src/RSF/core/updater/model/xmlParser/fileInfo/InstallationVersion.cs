/*
 * Holds an installation's version number and its last compatible version number as two XInt
 * fields, each tagged with an RSFileInfo value. When reading, ParseNewElement hands the current
 * reader element to the field whose tag name matches. ToXml writes both fields inside an
 * InstallVersion element, version first. GetLastCompatibleVersionNo and GetLastVersionCompatible
 * read the same field.
 */
using RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem;
using RSF.core.updater.model.xmlParser.xmlFrame;
using System.Xml;

namespace RSF.core.updater.model.xmlParser.fileInfo {

    public class InstallationVersion : RSF.core.updater.model.xmlParser.xmlFrame.XmlElementParser {

        /// <summary>
        /// Element name passed to the base constructor and written by ToXml.
        /// </summary>
        public static readonly string ELEMENT_INSTALL_VERSION = "InstallVersion";

        private RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem.XInt version = new RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem.XInt(RSFileInfo.Version);
        private RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem.XInt versionCompatible = new RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem.XInt(RSFileInfo.LastCompatible);

        public InstallationVersion() :
            base(ELEMENT_INSTALL_VERSION) { }

        public int GetLastVersionNo() {
            return version.ToInt();
        }

        public int GetLastCompatibleVersionNo() {
            return versionCompatible.ToInt();
        }

        public void SetVersion(int version) {
            this.version.setValue(version.ToString());
        }

        public void SetLastVersionCompatible(int version) {
            versionCompatible.setValue(version.ToString());
        }

        public override void ParseNewElement(XmlTextReader reader) {
            // Names are compared in upper case, so the element's letter case does not matter; an
            // element that matches neither tag is ignored and leaves both fields unchanged.
            if (reader.Name.ToUpper().Equals(RSFileInfo.Version.ToString().ToUpper())) {
                version.parseXMLValue(reader);
            } else if (reader.Name.ToUpper().Equals(RSFileInfo.LastCompatible.ToString().ToUpper())) {
                versionCompatible.parseXMLValue(reader);
            }
        }

        public int GetLastVersionCompatible() {
            return versionCompatible.ToInt();
        }

        public override void ToXml(XmlTextWriter xmlWriter) {
            xmlWriter.WriteStartElement(ELEMENT_INSTALL_VERSION);
            version.ToXml(xmlWriter);
            versionCompatible.ToXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }
    }
}
