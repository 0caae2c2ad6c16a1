/*
 * Parses and writes the InstallVersion element. The element holds the installed version number and
 * the oldest version still compatible, each stored as an integer child element named after an
 * RSFileInfo attribute.
 */
using System;
using XMLParser.xmlFrame;
using System.Xml;
using XMLParser.xmlFrame.item;

namespace XMLParser.fileInfo
{
    public class InstallationVersion : XmlElementParser
    {
        public static readonly string ELEMENT_INSTALL_VERSION = "InstallVersion";

        private XInt version = new XInt(RSFileInfo.Version);
        private XInt versionCompatible = new XInt(RSFileInfo.LastCompatible);

        public InstallationVersion():base(InstallationVersion.ELEMENT_INSTALL_VERSION){
        }

        public int GetLastVersionNo(){
            return version.ToInt();
        }
        public int GetLastCompatibleVersionNo(){
            return versionCompatible.ToInt();
        }

       public void SetVersion(int version){
            this.version.setValue(version.ToString());
        }
        public void SetLastVersionCompatible(int version){
            this.versionCompatible.setValue(version.ToString());
        }

        /// <summary>
        /// Called for each child start tag. Child names are matched against the RSFileInfo.Version
        /// and LastCompatible names without regard to case, and any other child is ignored.
        /// </summary>
        public override void ParseNewElement(XmlTextReader reader){
            if(reader.Name.ToUpper().Equals(RSFileInfo.Version.ToString().ToUpper())){
                version.parseXMLValue(reader);
            }else if(reader.Name.ToUpper().Equals(RSFileInfo.LastCompatible.ToString().ToUpper())){
                versionCompatible.parseXMLValue(reader);
            }
        }



        public int GetLastVersionCompatible() {
            return versionCompatible.ToInt();
        }

        /// <summary>
        /// Writes the version before the compatible version, which is the layout that
        /// ParseNewElement reads.
        /// </summary>
        public override void ToXml(XmlTextWriter xmlWriter){
            xmlWriter.WriteStartElement(ELEMENT_INSTALL_VERSION);
            version.ToXml(xmlWriter);
            versionCompatible.ToXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }
    }
}
