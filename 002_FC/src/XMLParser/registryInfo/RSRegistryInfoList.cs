/*
 * The Registry element: a list of Key entries read from and written to XML.
 */
using System;
using System.Xml;
using XMLParser.xmlFrame;

namespace XMLParser.registryInfo {
	public class RSRegistryInfoList : XmlElementParserList<RSRegistryInfo> {
		public static readonly string ELEMENT_REGISTRY = "Registry";

		public RSRegistryInfoList():base(ELEMENT_REGISTRY) {
		}
		
		// + parse ---------------------------------------------------------------
		public override void ParseNewElement(XmlTextReader reader) {
			// Only Key children, in any letter case, become entries; each reads its own attributes
			// before it is appended in document order.
			if (reader.Name.ToUpper().Equals(RSRegistryInfo.ELEMENT_NEW_REGKEY.ToUpper())) {
				RSRegistryInfo aSubElement = new RSRegistryInfo();
				aSubElement.ParseElement(reader);
				this.Add(aSubElement);
			}
		}

		// + toXML -----------------------------------------------------------
		public override void ToXml(XmlTextWriter xmlWriter) {
			// Entries are written back in list order inside one Registry element.
			xmlWriter.WriteStartElement(ELEMENT_REGISTRY);
			
			foreach (RSRegistryInfo aRegistry in this)
				aRegistry.ToXml(xmlWriter);

			xmlWriter.WriteEndElement();
		}
	}
}
