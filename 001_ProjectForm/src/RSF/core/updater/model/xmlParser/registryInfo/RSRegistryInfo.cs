/*
 * Models one registry instruction read from, or written to, update XML as a "Key" element with
 * KeyName, ValueName, Value, Action and Priority attributes. ParseNewElement is called with the
 * reader on an attribute or node and stores its value in the field whose name matches, ignoring
 * case. ToXml writes all five back inside a "Key" element. Only the first three have accessors;
 * Action and Priority are only parsed and written.
 */
using System;
using System.Xml;
using RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem;
using RSF.core.updater.model.xmlParser.xmlFrame;
using RSRGenerator.Model.xmlParser.xmlFrame.item;

namespace RSF.core.updater.model.xmlParser.registryInfo
{
   /// <summary>
   /// Contains the KeyName ValueName Value and Action to peform
   /// </summary>
   public class RSRegistryInfo : XmlElementParser
   {
      #region public static
      /// <summary>
      /// The same element name is passed to the base constructor and written by ToXml, so both
      /// directions use "Key".
      /// </summary>
      public static readonly String ELEMENT_NEW_REGKEY = "Key";

      public static readonly AttributeName KEYNAME = new AttributeName("KeyName");
      public static readonly AttributeName VALUENAME = new AttributeName("ValueName");
      public static readonly AttributeName VALUE = new AttributeName("Value");
      public static readonly AttributeName ACTION = new AttributeName("Action");
      public static readonly AttributeName PRIORITY = new AttributeName("Priority");
      #endregion

      #region private attributes
      private XString keyName = new XString(KEYNAME);
      private XString valueName = new XString(VALUENAME);
      private XString value = new XString(VALUE);
      private XAction action = new XAction(ACTION);
      private XString priority = new XString(PRIORITY);

      #endregion

      #region public constructors
      public RSRegistryInfo()
         : base(ELEMENT_NEW_REGKEY)
      {
      }
      #endregion
      #region public methods

      /// <summary>
      /// To use at the begining. This will decide when and how to parse the called Tag.
      /// </summary>
      /// <param name="reader">Read only access to the XML</param>
      public override void ParseNewElement(XmlTextReader reader)
      {
         // Both sides are upper-cased, so "keyname" and "KEYNAME" both match. A name that matches
         // none of the five is ignored.
         if (reader.Name.ToUpper().Equals(KEYNAME.ToString().ToUpper()))
         {
            this.keyName.parseXMLValue(reader);
         }
         else if (reader.Name.ToUpper().Equals(VALUENAME.ToString().ToUpper()))
         {
            this.valueName.parseXMLValue(reader);
         }
         else if (reader.Name.ToUpper().Equals(VALUE.ToString().ToUpper()))
         {
            this.value.parseXMLValue(reader);
         }
         else if (reader.Name.ToUpper().Equals(ACTION.ToString().ToUpper()))
         {
            this.action.parseXMLValue(reader);
         }
         else if (reader.Name.ToUpper().Equals(PRIORITY.ToString().ToUpper()))
         {
            this.priority.parseXMLValue(reader);
         }
      }

      /// <summary>
      /// Return this object as XML string representation
      /// </summary>
      /// <param name="xmlWriter">Write acces to the XML</param>
      public override void ToXml(XmlTextWriter xmlWriter)
      {
         // The attributes are always written in the order KeyName, ValueName, Value, Action,
         // Priority.
         xmlWriter.WriteStartElement(ELEMENT_NEW_REGKEY);
         this.keyName.ToXml(xmlWriter);
         this.valueName.ToXml(xmlWriter);
         this.value.ToXml(xmlWriter);
         this.action.ToXml(xmlWriter);
         this.priority.ToXml(xmlWriter);
         xmlWriter.WriteEndElement();
      }


      #endregion

      #region accessor methods
      public String KeyName
      {
         get { return keyName.ToString(); }
         set { keyName.setValue(value); }
      }
      public String ValueName
      {
         get { return valueName.ToString(); }
         set { valueName.setValue(value); }
      }
      public String Value
      {
         get { return value.ToString(); }
         // The setter's implicit parameter is named value and hides the field, so this.value is
         // needed here, while the getter has no such parameter and reads the field directly.
         set { this.value.setValue(value); }
      }

      #endregion

   }
}
