/*
 * Wraps an XML attribute name so value parsers can be built from it; ToString gives the name back
 * exactly as it was passed in.
 */
using System;

namespace XMLParser.xmlFrame.item
{
    /// <summary>
    /// This class define what is the attribute name for the specific value.
    /// </summary>
    public class AttributeName
    {

        private String attributeName;

        public AttributeName(String attribute)
        {
            attributeName = attribute;
        }

        public override string ToString()
        {
            return attributeName;
        }
    }
}
