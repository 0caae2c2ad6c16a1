/*
 * Holds an attribute value and turns its text into an int, yielding 0 whenever parsing fails.
 */
using System;

namespace XMLParser.xmlFrame.item
{
    class XInt : XMLValueParser
    {

        public XInt(AttributeName attribute)
            : base(attribute)
        {
        }

        public int ToInt()
        {
            int aInt = 0;
            Int32.TryParse(value, out aInt);
            return aInt;
        }
    }
}
