/*
 * Reads an XML attribute as a boolean; only "true", in any letter case, gives true.
 */
using System;

namespace XMLParser.xmlFrame.item {
	class XBool:XMLValueParser {
		
		
		public XBool(AttributeName attribute):base(attribute) {
		}
		
		// + Convert ------------------------------

		public bool ToBool() {
			return this.value.ToLower().Equals("true");
		}
		
	}
}
