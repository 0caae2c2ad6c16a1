/*
 * Holds one text value for a named XML element: it reads the value from an XmlTextReader placed on
 * the element's start tag and writes it back as a single element named after the attribute's
 * string form. Subclasses such as XString keep this storage as it is, while those holding other
 * data types override ToString and setValue to convert.
 */
namespace XMLParser.xmlFrame.item
{
    public abstract class XMLValueParser
    {
        private AttributeName attribute;

        protected string value = "";



        public XMLValueParser(AttributeName attribute)
        {
            this.attribute = attribute;
        }

        /// <summary>
        /// Text nodes replace the stored value, and reading stops at the first end tag it meets,
        /// with the reader left on that tag. A self-closing element holds no value and nothing is
        /// read.
        /// </summary>
        public void parseXMLValue(System.Xml.XmlTextReader reader)
        {
            bool stopReading = reader.IsEmptyElement;
            while (!stopReading && reader.Read())
            {
                switch (reader.NodeType)
                {
                    case System.Xml.XmlNodeType.Text:
                        setValue(reader.Value);
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        stopReading = true;
                        break;

                }
            }
        }
        public virtual void setValue(string value)
        {
            this.value = value;
        }
        public AttributeName getAttribute()
        {
            return attribute;
        }

        public override string ToString()    //this methode must be overrided on the item wich contain different datatype
        {
            return value;
        }

        public void ToXml(System.Xml.XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(attribute.ToString());
            xmlWriter.WriteString(ToString());
            if (ToString().Length == 0)
            {
                // An empty raw write closes the start tag, so an empty value is written as a start
                // and end tag pair instead of a self-closing element.
                xmlWriter.WriteRaw("");
            }
            xmlWriter.WriteEndElement();
        }
    }
}
