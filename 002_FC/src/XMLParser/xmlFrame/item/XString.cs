/*
 * A plain string value element that keeps the base parsing and output unchanged.
 */
namespace XMLParser.xmlFrame.item
{
    public class XString : XMLValueParser
    {

        public XString(AttributeName attribute):base(attribute)
        {
        }
    }
}
