/*
 * One Key element of the registry list: a key name, value name, value, action and priority, each
 * kept in a typed attribute holder. The holders are filled from the reader's attributes and
 * written back out as one element.
 */
using System;
using XMLParser.xmlFrame;
using XMLParser.xmlFrame.item;

namespace XMLParser.registryInfo {
	public class RSRegistryInfo : XmlElementParser {
		public static readonly String ELEMENT_NEW_REGKEY = "Key";

		public static readonly AttributeName KEYNAME = new AttributeName("KeyName");
		public static readonly AttributeName VALUENAME = new AttributeName("ValueName");
		public static readonly AttributeName VALUE = new AttributeName("Value");
		public static readonly AttributeName ACTION = new AttributeName("Action");
		public static readonly AttributeName PRIORITY = new AttributeName("Priority");

		/// <summary>
		/// Each holder is paired with one of the attribute names above, and ParseNewElement
		/// compares reader names against those.
		/// </summary>
		private XString keyName = new XString(KEYNAME);
		private XString valueName = new XString(VALUENAME);
		private XString value = new XString(VALUE);
		private XAction action = new XAction(ACTION);
		private XInt priority = new XInt(PRIORITY);
		
		public RSRegistryInfo()
		: base(ELEMENT_NEW_REGKEY) {
		}

		// + parse ---------------------------------------------------------------
		public override void ParseNewElement(global::System.Xml.XmlTextReader reader) {
			// Attribute names match regardless of letter case, e.g. "keyname" fills keyName; names
			// not listed are ignored.
			if (reader.Name.ToUpper().Equals(KEYNAME.ToString().ToUpper()))
				keyName.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(VALUENAME.ToString().ToUpper()))
				valueName.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(VALUE.ToString().ToUpper()))
				value.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(ACTION.ToString().ToUpper()))
				action.parseXMLValue(reader);
			else if (reader.Name.ToUpper().Equals(PRIORITY.ToString().ToUpper()))
				priority.parseXMLValue(reader);
		}

		// + toXML ---------------------------------------------------------------

		public override void ToXml(global::System.Xml.XmlTextWriter xmlWriter) {
		    // Attributes are written in a fixed order, keyName through priority, inside one Key
		    // element.
		    xmlWriter.WriteStartElement(ELEMENT_NEW_REGKEY);
			
			this.keyName.ToXml(xmlWriter);
			this.valueName.ToXml(xmlWriter);
			this.value.ToXml(xmlWriter);
			this.action.ToXml(xmlWriter);
			this.priority.ToXml(xmlWriter);
			
		    xmlWriter.WriteEndElement();
		}

		// + Getters/Setters ---------------------------------------------------------

		public String KeyName {
			get {return this.keyName.ToString();}
			set {this.keyName.setValue(value);}
		}
		
		public String ValueName {
			get {return this.valueName.ToString();}
			set {this.valueName.setValue(value);}
		}

		public String Value {
			get {return this.value.ToString();}
			set {this.value.setValue(value);}
		}
		
	}
}
