/*
 * ToBool returns true only when f, lower-cased, equals "true", so "True" and "TRUE" count and
 * anything else is false.
 */
using System;
using RSRGenerator.Model.xmlParser.xmlFrame.item;

namespace RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem
{
	internal class XBool : XMLValueParser
	{
      public XBool(AttributeName attribute) : base(attribute) {
      }

      public bool ToBool()
      {
         return f.ToLower().Equals("true");
      }

   }
}
