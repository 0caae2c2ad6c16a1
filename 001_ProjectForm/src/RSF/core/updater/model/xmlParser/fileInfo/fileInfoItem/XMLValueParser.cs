/*
 * Abstract base for reading and writing one named XML value. parseXMLValue consumes reader nodes
 * up to the next end tag, passing text through setValue, which subclasses may override. ToXml
 * writes the value back as an element named after the attribute. XString adds no behaviour of its
 * own.
 */
using RSRGenerator.Model.xmlParser.xmlFrame.item;
using System.Xml;

namespace RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem
{
    public abstract class XMLValueParser
    {
        private AttributeName attribute;
        /// <summary>
        /// Starts empty, so ToString returns "" until setValue is called.
        /// </summary>
        protected string f = "";

        public XMLValueParser(AttributeName attribute)
        {
            this.attribute = attribute;
        }

        public void parseXMLValue(XmlTextReader reader)
        {
            // A self-closing element holds no value, so nothing is read for it.
            bool keepReading = reader.IsEmptyElement;
            // Every Text node before the first end tag goes through setValue, so with several text
            // nodes only the last one is kept. The loop also stops when the reader runs out of
            // input.
            while (!keepReading && reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Text:
                        setValue(reader.Value);
                        break;
                    case XmlNodeType.EndElement:
                        keepReading = true;
                        break;
                    default:
                        break;
                }
            }
        }

        public virtual void setValue(string value)
        {
            f = value;
        }

        public AttributeName getAttribute()
        {
            return attribute;
        }

        public override string ToString()
        {
            return f;
        }

        public void ToXml(XmlTextWriter xmlWriter)
        {
            // The element name is the attribute's ToString, and the text is this object's
            // ToString, so a subclass overriding ToString changes what is written.
            xmlWriter.WriteStartElement(attribute.ToString());
            xmlWriter.WriteString(ToString());

            if (ToString().Length == 0)
            {
                xmlWriter.WriteRaw("");
            }

            xmlWriter.WriteEndElement();
        }
    }
}

namespace RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem
{
    public class XString : XMLValueParser
    {
        public XString(AttributeName attribute)
            : base(attribute)
        {

        }
    }
}
