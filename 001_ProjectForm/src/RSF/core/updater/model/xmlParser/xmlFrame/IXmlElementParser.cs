/*
 * Contract for types that read their part of an XML document from an XmlTextReader.
 */
using System.Xml;

namespace RSF.core.updater.model.xmlParser.xmlFrame {

    public interface IXmlElementParser {

        void ParseElement(XmlTextReader reader);

        void ParseNewElement(XmlTextReader reader);

        void ParseEndElement(XmlTextReader reader);
    }
}
