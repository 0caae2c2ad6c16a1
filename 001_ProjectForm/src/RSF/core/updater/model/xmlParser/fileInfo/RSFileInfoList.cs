/*
 * Reads and writes the "Files" element. Each child whose name matches RSFileInfo's element name,
 * ignoring case, becomes a new entry in this list, and a child matching InstallationVersion's
 * element name fills the single version object held here. Other children are skipped. Writing
 * emits the version first and then every entry, inside one Files element.
 */
namespace RSF.core.updater.model.xmlParser.fileInfo
{
    using System.Xml;
    using RSF.core.updater.model.xmlParser.xmlFrame;

    public class RSFileInfoList : XmlElementParserList<RSFileInfo>
    {
        public static readonly string ELEMENT_NEW_FILES = "Files";

        private InstallationVersion theInstallationVersion = new InstallationVersion();

        public RSFileInfoList()
            : base(ELEMENT_NEW_FILES)
        {
        }

        public override void ParseNewElement(XmlTextReader reader)
        {
            if (reader.Name.ToUpper().Equals(RSFileInfo.ELEMENT_NEW_FILEINFO.ToUpper()))
            {
                RSFileInfo rsFileInfo = new RSFileInfo();
                rsFileInfo.ParseElement(reader);
                this.Add(rsFileInfo);
            }
            else if (reader.Name.ToUpper().Equals(InstallationVersion.ELEMENT_INSTALL_VERSION.ToUpper()))
            {
                // Repeated version elements all parse into the same object.
                theInstallationVersion.ParseElement(reader);
            }
        }

        public InstallationVersion GetInstallationVersion()
        {
            return theInstallationVersion;
        }

        public override void ToXml(XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(ELEMENT_NEW_FILES);
            theInstallationVersion.ToXml(xmlWriter);
            foreach (RSFileInfo rsNewFileInfo in this)
            {
                rsNewFileInfo.ToXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }
    }
}
