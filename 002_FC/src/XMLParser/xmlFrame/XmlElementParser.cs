/*
 * Base for parsers of one XML element that contains child elements. ParseElement walks the reader
 * and hands each child start tag to ParseNewElement. It stops at the end tag whose name matches
 * the element name, compared without regard to case, and reads nothing for a self-closing element.
 */
using System;
using System.Xml;


namespace XMLParser.xmlFrame
{
    public abstract class XmlElementParser : IXmlElementParser
    {

        /// <summary>
        /// Never reset, so each instance parses one element only; a second call to ParseElement
        /// returns at once.
        /// </summary>
        private bool stopParsing = false;

        private String ElementName = "";

        public XmlElementParser(String ElementName)
        {
            this.ElementName = ElementName;
        }

        public abstract void ParseNewElement(XmlTextReader reader);//parser for the node inside the element

        public void ParseElement(XmlTextReader reader){ //parser for the element
            if (reader.IsEmptyElement) //a self-closing element has no end tag to wait for
                stopParsing = true;
            while (!stopParsing && reader.Read()){
                switch (reader.NodeType){         
                    case XmlNodeType.Element:
                        ParseNewElement(reader);
                        break;
                    case XmlNodeType.EndElement:
                        ParseEndElement(reader);
                        break;     
                }
            }
        }

        public void ParseEndElement(XmlTextReader reader){
            if(reader.Name.ToUpper().Equals(ElementName.ToUpper())){
                stopParsing = true;
            }
        }
     

        public abstract void ToXml(XmlTextWriter xmlWriter);
        
    }
}
